/*
 * Builds one standard waveform from typed parameters. The constructor picks the type and
 * instrument, and setting the function combo runs InitFunction, which makes a fresh validator,
 * shows the function's rows and fills them from that validator. Each edit then feeds the fields
 * into the validator and shows what it derives in the read-only boxes. OK repeats that pass with
 * error marks, runs the full checks, makes the samples and writes them into the document's last
 * series, sending them on when asked. The validator is the state that the fields, the Tourbillon
 * control and the public properties all share.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// Standard waveform dialog: the shape (types 0 to 11 in MainForm.NewWaveformHandler's order:
	/// sine, square, triangle, pulse, noise, DC, exponential rise, exponential decay, sinc, sweep,
	/// multi tone, Lorentz) and its parameters for the selected instrument, checked by that
	/// instrument's validator (AWGAFGValidateUtil, or TourbillonValidateUtil for the AFG3000/MDO
	/// table, whose periodic shapes take their horizontal settings in UserControl_Tourbillon), made
	/// by StdWfmMgr into the last waveform of the document (the one MainForm.New added through
	/// NewDocument_EX), which MainForm then loads and shows. OK closes only when every check
	/// passes; Cancel leaves the document untouched and MainForm removes it.
	/// </summary>
	public class StdWaveform : System.Windows.Forms.Form
	{
		/// <summary>
		/// Type numbers index m_aFunctions and the function combo, which is filled from it in the
		/// same order. IsPeriodic relies on SINE through PULSE being 0 to 3.
		/// </summary>
		private const int SINE = 0;
		private const int SQUARE = 1;
		private const int TRIANGLE = 2;
		private const int PULSE = 3;
		private const int NOISE = 4;
		private const int DC = 5;
		private const int EXPRISE = 6;
		private const int EXPDECAY = 7;
		private const int SINC = 8;
		private const int SWEEP = 9;
		private const int MULTITONE = 10;
		private const int LORENTZ = 11;
		/// <summary>
		/// Function names in type order, as the validators compare them.
		/// </summary>
		private static readonly string[] m_aFunctions = { "Sine", "Square", "Triangle", "Pulse", "Noise", "DC",
			"Exponential Rise", "Exponential Decay", "Sinc", "Sweep", "Multi Tone", "Lorentz" };

		/// <summary>
		/// The form Take uses for every validator setter: it gets the trimmed field text and
		/// returns false, with a message, when it refuses the value.
		/// </summary>
		private delegate bool SetValue(string p_sText, out string p_sErrMessage);

		/// <summary>
		/// Passed by ref to the waveform properties dialog, so after that call the field holds
		/// whatever the dialog leaves there.
		/// </summary>
		public CalibMDIDoc m_objDoc;
		/// <summary>
		/// Replaced by InitFunction on every change of function, mode or instrument, so it holds
		/// only the current function's values.
		/// </summary>
		public ValidateUtil m_objValidateUtil;
		public System.Windows.Forms.ErrorProvider errorProvider1;
		public System.Windows.Forms.Label label_Point_count;
		public System.Windows.Forms.Panel panel_padding;

		private MainForm m_objMainForm;
		/// <summary>
		/// Fixed at construction: it enables the Send box and stops the properties dialog from
		/// changing the instrument.
		/// </summary>
		private bool m_bConnected;
		private string m_sInstrName;
		/// <summary>
		/// True when the AFG3000/MDO table gives the instrument a positive StepOne_SR (see
		/// SetInstrument).
		/// </summary>
		private bool m_bTourbillon;
		/// <summary>
		/// The AFG3000 table's periodic shapes take their horizontal settings in
		/// UserControl_Tourbillon.
		/// </summary>
		private bool m_bTourbillonCtl;
		/// <summary>
		/// An out-of-range type from the caller becomes SINE in the constructor; after that it
		/// comes from the combo's index.
		/// </summary>
		private int m_nWaveType;
		/// <summary>
		/// Guard against re-entry. While it is true, TextChanged from code that fills fields does
		/// not run UpdateDerivedValues, whose own writes to the read-only boxes would otherwise
		/// call it again.
		/// </summary>
		private bool m_bUpdating;

		private System.Windows.Forms.Label label_Function;
		private System.Windows.Forms.ComboBox comboBox_Function;
		private System.Windows.Forms.Label label_InstrCaption;
		private System.Windows.Forms.Label label_Instrument;
		private System.Windows.Forms.Button btn_Properties;
		private System.Windows.Forms.GroupBox groupBox_Vertical;
		private System.Windows.Forms.GroupBox groupBox_Horizontal;
		private System.Windows.Forms.RadioButton rb_Basic;
		private System.Windows.Forms.RadioButton rb_Advanced;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_Horizontal;
		private UserControl_Tourbillon userControl_Tourbillon1;
		private System.Windows.Forms.CheckBox checkBox_Padding;
		private System.Windows.Forms.CheckBox checkBox_Send;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.Button btn_Help;
		private System.Windows.Forms.TextBox textBox_Amplitude;
		private System.Windows.Forms.TextBox textBox_Offset;
		private System.Windows.Forms.TextBox textBox_Frequency;
		private System.Windows.Forms.TextBox textBox_SamplingRate;
		private System.Windows.Forms.TextBox textBox_PointsPerCycle;
		private System.Windows.Forms.TextBox textBox_TotalPoints;
		private System.Windows.Forms.TextBox textBox_Cycles;
		private System.Windows.Forms.TextBox textBox_Phase;
		private System.Windows.Forms.TextBox textBox_DutyCycle;
		private System.Windows.Forms.TextBox textBox_Delay;
		private System.Windows.Forms.TextBox textBox_PulseWidth;
		private System.Windows.Forms.TextBox textBox_RiseTime;
		private System.Windows.Forms.TextBox textBox_FallTime;
		private System.Windows.Forms.TextBox textBox_ZeroCrossings;
		private System.Windows.Forms.TextBox textBox_DampFactor;
		private System.Windows.Forms.TextBox textBox_TimeDelay;
		private System.Windows.Forms.TextBox textBox_HalfWidth;
		private System.Windows.Forms.TextBox textBox_StartFreq;
		private System.Windows.Forms.TextBox textBox_EndFreq;
		private System.Windows.Forms.TextBox textBox_Duration;
		private System.Windows.Forms.TextBox textBox_ToneSpacing;
		private System.Windows.Forms.ComboBox comboBox_NoiseType;

		/// <summary>
		/// The instrument is the connected one, else the one chosen in the waveform properties
		/// (MainForm.InstrName), else the first model (ID 0, as MainForm's own default).
		/// </summary>
		public StdWaveform(CalibMDIDoc p_objDoc, int p_nWaveType, MainForm p_objMainForm, string p_sInstrName, bool p_bConnected)
		{
			// Creates every control before the constructor touches checkBox_Send and before
			// SetInstrument writes label_Instrument.
			InitializeComponent();
			m_objDoc = p_objDoc;
			m_objMainForm = p_objMainForm;
			m_bConnected = p_bConnected;
			checkBox_Send.Enabled = p_bConnected;
			// For example, a type of 12 or -1 becomes SINE (0).
			m_nWaveType = (p_nWaveType >= SINE && p_nWaveType <= LORENTZ) ? p_nWaveType : SINE;
			// A name passed in is used only when an instrument is connected; otherwise
			// MainForm.InstrName is taken even if a name was given.
			SetInstrument(p_bConnected && !string.IsNullOrEmpty(p_sInstrName) ? p_sInstrName : p_objMainForm.InstrName);
			// The combo starts with no selection, so this raises SelectedIndexChanged, which runs
			// InitFunction; the validator exists only after this line.
			comboBox_Function.SelectedIndex = m_nWaveType;
		}

		#region Values read by UserControl_Tourbillon
		/// <summary>
		/// Each getter asks the current validator, so it returns the last value a setter accepted,
		/// or the new validator's own value after InitFunction.
		/// </summary>
		public double Cycles { get { return m_objValidateUtil.GetCycleValue(); } }
		public double DutyCycle { get { return m_objValidateUtil.GetDutyCycle(); } }
		public double Frequency { get { return m_objValidateUtil.GetFreqencyValue(); } }
		public double Phase { get { return m_objValidateUtil.GetPhaseValue(); } }
		public double Totalpoints { get { return m_objValidateUtil.GetTotalNumOfPoints(); } }
		public long PulseWidth { get { return m_objValidateUtil.GetPulseWidth(); } }

		/// <summary>
		/// For the AFG3000 table the rate follows the point count (step one up to
		/// Utils.LOW_FREQ.MAX_SAMPLING_RATE points, as MainForm.GetAFG3KSampling_Rate); the other
		/// instruments keep the validator's rate.
		/// </summary>
		public double SamplingRate
		{
			get
			{
				// Instruments outside the AFG3000 table return the validator's rate unchanged.
				if (!m_bTourbillon)
					return m_objValidateUtil.GetSamplingRate();
				// The rate depends only on the point count. With N standing for MAX_SAMPLING_RATE,
				// a record of N points gets StepOne_SR and one of N + 1 points gets StepTwo_SR.
				if (m_objValidateUtil.GetTotalNumOfPoints() <= (int)Utils.LOW_FREQ.MAX_SAMPLING_RATE)
					return m_objValidateUtil.m_objTourbillonInstSpec.StepOne_SR;
				return m_objValidateUtil.m_objTourbillonInstSpec.StepTwo_SR;
			}
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// InitFunction takes the Tourbillon control off the form whenever the function does
			// not use it, and then base.Dispose no longer reaches it through Controls. It is
			// disposed here by hand.
			if (disposing)
				userControl_Tourbillon1.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// AddRow places the rows in the flow panel in call order, which is the order the fields
		/// appear on screen. Rows that are hidden take no space there, so each function's fields
		/// close up. userControl_Tourbillon1 sits where the Horizontal group sits but is not added
		/// to the form here; InitFunction adds it.
		/// </summary>
		private void InitializeComponent()
		{
			Color objBack = Color.FromArgb(((System.Byte)(216)), ((System.Byte)(230)), ((System.Byte)(253)));
			Color objButton = Color.FromArgb(((System.Byte)(165)), ((System.Byte)(187)), ((System.Byte)(225)));
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.label_Function = new System.Windows.Forms.Label();
			this.comboBox_Function = new System.Windows.Forms.ComboBox();
			this.label_InstrCaption = new System.Windows.Forms.Label();
			this.label_Instrument = new System.Windows.Forms.Label();
			this.btn_Properties = new System.Windows.Forms.Button();
			this.groupBox_Vertical = new System.Windows.Forms.GroupBox();
			this.groupBox_Horizontal = new System.Windows.Forms.GroupBox();
			this.rb_Basic = new System.Windows.Forms.RadioButton();
			this.rb_Advanced = new System.Windows.Forms.RadioButton();
			this.flowLayoutPanel_Horizontal = new System.Windows.Forms.FlowLayoutPanel();
			this.userControl_Tourbillon1 = new UserControl_Tourbillon();
			this.label_Point_count = new System.Windows.Forms.Label();
			this.panel_padding = new System.Windows.Forms.Panel();
			this.checkBox_Padding = new System.Windows.Forms.CheckBox();
			this.checkBox_Send = new System.Windows.Forms.CheckBox();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.btn_Help = new System.Windows.Forms.Button();
			this.comboBox_NoiseType = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// label_Function
			// 
			this.label_Function.Location = new System.Drawing.Point(16, 19);
			this.label_Function.Name = "label_Function";
			this.label_Function.Size = new System.Drawing.Size(80, 16);
			this.label_Function.Text = "Function";
			// 
			// comboBox_Function
			// 
			this.comboBox_Function.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Function.Items.AddRange(m_aFunctions);
			this.comboBox_Function.Location = new System.Drawing.Point(104, 16);
			this.comboBox_Function.Name = "comboBox_Function";
			this.comboBox_Function.Size = new System.Drawing.Size(152, 21);
			this.comboBox_Function.TabIndex = 0;
			this.comboBox_Function.SelectedIndexChanged += new System.EventHandler(this.comboBox_Function_SelectedIndexChanged);
			// 
			// label_InstrCaption
			// 
			this.label_InstrCaption.Location = new System.Drawing.Point(16, 48);
			this.label_InstrCaption.Name = "label_InstrCaption";
			this.label_InstrCaption.Size = new System.Drawing.Size(80, 16);
			this.label_InstrCaption.Text = "Instrument";
			// 
			// label_Instrument
			// 
			this.label_Instrument.Location = new System.Drawing.Point(104, 48);
			this.label_Instrument.Name = "label_Instrument";
			this.label_Instrument.Size = new System.Drawing.Size(120, 16);
			// 
			// btn_Properties
			// 
			this.btn_Properties.BackColor = objButton;
			this.btn_Properties.CausesValidation = false;
			this.btn_Properties.Location = new System.Drawing.Point(240, 44);
			this.btn_Properties.Name = "btn_Properties";
			this.btn_Properties.Size = new System.Drawing.Size(88, 23);
			this.btn_Properties.TabIndex = 1;
			this.btn_Properties.Text = "&Properties...";
			this.btn_Properties.Click += new System.EventHandler(this.btn_Properties_Click);
			// 
			// groupBox_Vertical
			// 
			this.groupBox_Vertical.Location = new System.Drawing.Point(16, 76);
			this.groupBox_Vertical.Name = "groupBox_Vertical";
			this.groupBox_Vertical.Size = new System.Drawing.Size(313, 76);
			this.groupBox_Vertical.TabIndex = 2;
			this.groupBox_Vertical.TabStop = false;
			this.groupBox_Vertical.Text = "Vertical";
			this.textBox_Amplitude = AddRow(this.groupBox_Vertical, 20, "Amplitude", "Amplitude", "Vpp");
			this.textBox_Offset = AddRow(this.groupBox_Vertical, 46, "Offset", "Offset", "V");
			// 
			// groupBox_Horizontal
			// 
			this.groupBox_Horizontal.Controls.Add(this.rb_Basic);
			this.groupBox_Horizontal.Controls.Add(this.rb_Advanced);
			this.groupBox_Horizontal.Controls.Add(this.flowLayoutPanel_Horizontal);
			this.groupBox_Horizontal.Location = new System.Drawing.Point(16, 160);
			this.groupBox_Horizontal.Name = "groupBox_Horizontal";
			this.groupBox_Horizontal.Size = new System.Drawing.Size(313, 292);
			this.groupBox_Horizontal.TabIndex = 3;
			this.groupBox_Horizontal.TabStop = false;
			this.groupBox_Horizontal.Text = "Horizontal";
			// 
			// rb_Basic
			// 
			this.rb_Basic.Checked = true;
			this.rb_Basic.Location = new System.Drawing.Point(16, 18);
			this.rb_Basic.Name = "rb_Basic";
			this.rb_Basic.Size = new System.Drawing.Size(80, 20);
			this.rb_Basic.Text = "Basic";
			this.rb_Basic.CheckedChanged += new System.EventHandler(this.rb_Mode_CheckedChanged);
			// 
			// rb_Advanced
			// 
			this.rb_Advanced.Location = new System.Drawing.Point(152, 18);
			this.rb_Advanced.Name = "rb_Advanced";
			this.rb_Advanced.Size = new System.Drawing.Size(96, 20);
			this.rb_Advanced.Text = "Advanced";
			// 
			// flowLayoutPanel_Horizontal
			// 
			this.flowLayoutPanel_Horizontal.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.flowLayoutPanel_Horizontal.WrapContents = false;
			this.flowLayoutPanel_Horizontal.Location = new System.Drawing.Point(0, 42);
			this.flowLayoutPanel_Horizontal.Name = "flowLayoutPanel_Horizontal";
			this.flowLayoutPanel_Horizontal.Size = new System.Drawing.Size(310, 246);
			this.textBox_Frequency = AddRow(this.flowLayoutPanel_Horizontal, 0, "Frequency", "Frequency", "Hz");
			this.textBox_SamplingRate = AddRow(this.flowLayoutPanel_Horizontal, 0, "SamplingRate", "Sampling Rate", "S/s");
			this.textBox_PointsPerCycle = AddRow(this.flowLayoutPanel_Horizontal, 0, "PointsPerCycle", "Points per Cycle", "");
			this.textBox_TotalPoints = AddRow(this.flowLayoutPanel_Horizontal, 0, "TotalPoints", "Total Number of Points", "");
			this.textBox_Cycles = AddRow(this.flowLayoutPanel_Horizontal, 0, "Cycles", "Cycles", "");
			this.textBox_Phase = AddRow(this.flowLayoutPanel_Horizontal, 0, "Phase", "Phase", "degrees");
			this.textBox_DutyCycle = AddRow(this.flowLayoutPanel_Horizontal, 0, "DutyCycle", "Duty Cycle", "%");
			this.textBox_Delay = AddRow(this.flowLayoutPanel_Horizontal, 0, "Delay", "Delay", "Pts");
			this.textBox_PulseWidth = AddRow(this.flowLayoutPanel_Horizontal, 0, "PulseWidth", "Pulse Width(50%)", "Pts");
			this.textBox_RiseTime = AddRow(this.flowLayoutPanel_Horizontal, 0, "RiseTime", "Rise Time", "Pts");
			this.textBox_FallTime = AddRow(this.flowLayoutPanel_Horizontal, 0, "FallTime", "Fall Time", "Pts");
			this.textBox_ZeroCrossings = AddRow(this.flowLayoutPanel_Horizontal, 0, "ZeroCrossings", "Zero Crossings", "");
			this.textBox_DampFactor = AddRow(this.flowLayoutPanel_Horizontal, 0, "DampFactor", "Damp Factor", "");
			this.textBox_TimeDelay = AddRow(this.flowLayoutPanel_Horizontal, 0, "TimeDelay", "Delay", "s");
			this.textBox_HalfWidth = AddRow(this.flowLayoutPanel_Horizontal, 0, "HalfWidth", "Half Width", "s");
			this.textBox_StartFreq = AddRow(this.flowLayoutPanel_Horizontal, 0, "StartFreq", "Start Frequency", "Hz");
			this.textBox_EndFreq = AddRow(this.flowLayoutPanel_Horizontal, 0, "EndFreq", "End Frequency", "Hz");
			this.textBox_Duration = AddRow(this.flowLayoutPanel_Horizontal, 0, "Duration", "Duration", "s");
			this.textBox_ToneSpacing = AddRow(this.flowLayoutPanel_Horizontal, 0, "ToneSpacing", "Tone Spacing", "Hz");
			// 
			// comboBox_NoiseType
			// 
			this.comboBox_NoiseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_NoiseType.Items.AddRange(new object[] { "Uniform", "Gaussian" });
			this.comboBox_NoiseType.SelectedIndex = 0;
			AddRow(this.flowLayoutPanel_Horizontal, 0, "NoiseType", "Noise Type", "", this.comboBox_NoiseType);
			// 
			// userControl_Tourbillon1
			// 
			this.userControl_Tourbillon1.Location = new System.Drawing.Point(16, 160);
			this.userControl_Tourbillon1.Name = "userControl_Tourbillon1";
			this.userControl_Tourbillon1.Size = new System.Drawing.Size(313, 216);
			this.userControl_Tourbillon1.TabIndex = 4;
			// 
			// label_Point_count
			// 
			this.label_Point_count.Location = new System.Drawing.Point(16, 460);
			this.label_Point_count.Name = "label_Point_count";
			this.label_Point_count.Size = new System.Drawing.Size(280, 16);
			// 
			// panel_padding
			// 
			this.panel_padding.Controls.Add(this.checkBox_Padding);
			this.panel_padding.Location = new System.Drawing.Point(16, 480);
			this.panel_padding.Name = "panel_padding";
			this.panel_padding.Size = new System.Drawing.Size(313, 24);
			this.panel_padding.Visible = false;
			// 
			// checkBox_Padding
			// 
			this.checkBox_Padding.Checked = true;
			this.checkBox_Padding.Location = new System.Drawing.Point(0, 2);
			this.checkBox_Padding.Name = "checkBox_Padding";
			this.checkBox_Padding.Size = new System.Drawing.Size(313, 20);
			this.checkBox_Padding.Text = "Pad with zeros up to the instrument's minimum points";
			// 
			// checkBox_Send
			// 
			this.checkBox_Send.Location = new System.Drawing.Point(16, 508);
			this.checkBox_Send.Name = "checkBox_Send";
			this.checkBox_Send.Size = new System.Drawing.Size(280, 20);
			this.checkBox_Send.TabIndex = 5;
			this.checkBox_Send.Text = "Send to the connected instrument";
			// 
			// btn_OK
			// 
			this.btn_OK.BackColor = objButton;
			this.btn_OK.Location = new System.Drawing.Point(64, 540);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(80, 23);
			this.btn_OK.TabIndex = 6;
			this.btn_OK.Text = "&OK";
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.BackColor = objButton;
			this.btn_Cancel.CausesValidation = false;
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(152, 540);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(80, 23);
			this.btn_Cancel.TabIndex = 7;
			this.btn_Cancel.Text = "&Cancel";
			// 
			// btn_Help
			// 
			this.btn_Help.BackColor = objButton;
			this.btn_Help.CausesValidation = false;
			this.btn_Help.Location = new System.Drawing.Point(240, 540);
			this.btn_Help.Name = "btn_Help";
			this.btn_Help.Size = new System.Drawing.Size(80, 23);
			this.btn_Help.TabIndex = 8;
			this.btn_Help.Text = "&Help";
			this.btn_Help.Click += new System.EventHandler(this.btn_Help_Click);
			// 
			// StdWaveform
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.BackColor = objBack;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(346, 576);
			this.Controls.Add(this.label_Function);
			this.Controls.Add(this.comboBox_Function);
			this.Controls.Add(this.label_InstrCaption);
			this.Controls.Add(this.label_Instrument);
			this.Controls.Add(this.btn_Properties);
			this.Controls.Add(this.groupBox_Vertical);
			this.Controls.Add(this.groupBox_Horizontal);
			this.Controls.Add(this.label_Point_count);
			this.Controls.Add(this.panel_padding);
			this.Controls.Add(this.checkBox_Send);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_Help);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StdWaveform";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Standard Waveform";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// One labelled field with its unit, placed at p_nTop in a group, or next in the flow panel.
		/// </summary>
		private TextBox AddRow(Control p_objParent, int p_nTop, string p_sName, string p_sLabel, string p_sUnit)
		{
			TextBox objBox = new TextBox();
			objBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// Every value box gets the same two handlers. The key handler tells boxes apart by
			// reference, so a new box needs a branch there or it gets the frequency filter.
			objBox.TextChanged += new System.EventHandler(this.textBox_Value_TextChanged);
			objBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Value_KeyPress);
			AddRow(p_objParent, p_nTop, p_sName, p_sLabel, p_sUnit, objBox);
			return objBox;
		}

		/// <summary>
		/// The field's parent is its row panel. ShowRow and IsShown rely on this: they hide the
		/// whole row and keep its shown flag in the panel's Tag. In the flow panel, the Location
		/// from p_nTop is ignored and rows stack 26 pixels apart because their margin is 0.
		/// </summary>
		private void AddRow(Control p_objParent, int p_nTop, string p_sName, string p_sLabel, string p_sUnit, Control p_objField)
		{
			Panel objRow = new Panel();
			Label objLabel = new Label();
			Label objUnit = new Label();
			objRow.Name = "panel_" + p_sName;
			objRow.Location = new System.Drawing.Point(0, p_nTop);
			objRow.Margin = new System.Windows.Forms.Padding(0);
			objRow.Size = new System.Drawing.Size(310, 26);
			objLabel.Location = new System.Drawing.Point(16, 4);
			objLabel.Size = new System.Drawing.Size(128, 16);
			objLabel.Text = p_sLabel;
			p_objField.Location = new System.Drawing.Point(152, 1);
			p_objField.Name = (p_objField is TextBox ? "textBox_" : "comboBox_") + p_sName;
			p_objField.Size = new System.Drawing.Size(100, 20);
			objUnit.Location = new System.Drawing.Point(256, 4);
			objUnit.Size = new System.Drawing.Size(50, 16);
			objUnit.Text = p_sUnit;
			objRow.Controls.Add(objLabel);
			objRow.Controls.Add(p_objField);
			objRow.Controls.Add(objUnit);
			p_objParent.Controls.Add(objRow);
		}

		/// <summary>
		/// Sine, square, triangle and pulse, types 0 to 3.
		/// </summary>
		private bool IsPeriodic
		{
			get { return m_nWaveType <= PULSE; }
		}

		/// <summary>
		/// Takes an instrument name; a name in neither table of InstrumentSpec gives way to the
		/// first model. Then the validator and the fields start again from its defaults.
		/// </summary>
		private void SetInstrument(string p_sInstrName)
		{
			InstrumentSpec objSpec = new InstrumentSpec();
			// A spec left at (0, 0) by the lookup marks an instrument that is not in the
			// AFG3000/MDO table.
			TourbillonInstSpec objTourbillon = new TourbillonInstSpec(0, 0);
			if (p_sInstrName != null)
				objSpec.GetInstSpecForTourbillon(ref objTourbillon, p_sInstrName);
			m_bTourbillon = objTourbillon.StepOne_SR > 0;
			// Only names outside the AFG3000 table are checked against the other table. A null
			// first entry means the name is not there either, and the model with ID 0 takes its
			// place.
			if (!m_bTourbillon && (p_sInstrName == null || objSpec.GetInstSpec(p_sInstrName)[0] == null))
				p_sInstrName = new Utils().GetFullInstrumentNameFromID(0);
			// The validator is not rebuilt here. Callers run InitFunction afterwards; the
			// constructor does so through the combo's index change.
			m_sInstrName = p_sInstrName;
			label_Instrument.Text = m_sInstrName;
		}

		/// <summary>
		/// A new validator for the function and instrument, its defaults in the fields, and the
		/// fields of the function shown: the AFG3000 table's periodic shapes in
		/// UserControl_Tourbillon, everything else in the Horizontal group.
		/// </summary>
		private void InitFunction()
		{
			// m_nWaveType must be in 0..11 here because it indexes m_aFunctions.
			string sFunction = m_aFunctions[m_nWaveType];
			if (m_bTourbillon)
				m_objValidateUtil = new TourbillonValidateUtil(sFunction, m_sInstrName);
			else
				m_objValidateUtil = new AWGAFGValidateUtil(sFunction, m_sInstrName, m_objMainForm.option6Available);
			// Each new validator is given the radio state, so the Basic/Advanced choice carries
			// over across changes of function and instrument.
			m_objValidateUtil.m_bBasicMode = rb_Basic.Checked;
			// Example: a square on an AFG3000-table instrument uses the control, and a noise on
			// the same instrument uses the Horizontal group.
			m_bTourbillonCtl = m_bTourbillon && IsPeriodic;
			// Error marks and the padding offer of the previous function do not carry over to the
			// new one.
			errorProvider1.Clear();
			panel_padding.Visible = false;

			// In Advanced mode the rate and points per cycle are typed and the frequency is
			// derived; in Basic mode it is the other way round. Only periodic shapes outside the
			// Tourbillon table show the radio buttons, so only they can be in Advanced mode.
			bool bAdvanced = !m_bTourbillon && IsPeriodic && !rb_Basic.Checked;
			bool bPhase = IsPeriodic || m_nWaveType == EXPRISE || m_nWaveType == EXPDECAY || m_nWaveType == SINC || m_nWaveType == LORENTZ;
			ShowRow(textBox_Amplitude, m_nWaveType != DC);
			ShowRow(textBox_Offset, true);
			ShowRow(textBox_Frequency, IsPeriodic);
			textBox_Frequency.ReadOnly = bAdvanced;
			ShowRow(textBox_SamplingRate, true);
			// Cases: a sine in Basic mode has a read-only rate; a noise on an AWG has an editable
			// rate; every Tourbillon instrument has a read-only rate, because SamplingRate derives
			// it from the points.
			textBox_SamplingRate.ReadOnly = m_bTourbillon || (IsPeriodic && !bAdvanced);
			ShowRow(textBox_PointsPerCycle, IsPeriodic);
			textBox_PointsPerCycle.ReadOnly = !bAdvanced;
			// Shown for noise through sinc (types 4 to 8) and for every Tourbillon function; for
			// the Tourbillon periodic shapes the whole group is hidden anyway.
			ShowRow(textBox_TotalPoints, m_bTourbillon || (m_nWaveType >= NOISE && m_nWaveType <= SINC));
			ShowRow(textBox_Cycles, bPhase);
			ShowRow(textBox_Phase, bPhase);
			ShowRow(textBox_DutyCycle, m_nWaveType == SQUARE);
			ShowRow(textBox_Delay, m_nWaveType == PULSE);
			ShowRow(textBox_PulseWidth, m_nWaveType == PULSE);
			ShowRow(textBox_RiseTime, m_nWaveType == SQUARE || m_nWaveType == PULSE);
			ShowRow(textBox_FallTime, m_nWaveType == SQUARE || m_nWaveType == PULSE);
			ShowRow(textBox_ZeroCrossings, m_nWaveType == SINC);
			ShowRow(textBox_DampFactor, m_nWaveType == EXPRISE || m_nWaveType == EXPDECAY);
			ShowRow(textBox_TimeDelay, m_nWaveType == LORENTZ);
			ShowRow(textBox_HalfWidth, m_nWaveType == LORENTZ);
			ShowRow(textBox_StartFreq, m_nWaveType == SWEEP || m_nWaveType == MULTITONE);
			ShowRow(textBox_EndFreq, m_nWaveType == SWEEP || m_nWaveType == MULTITONE);
			ShowRow(textBox_Duration, m_nWaveType == SWEEP);
			ShowRow(textBox_ToneSpacing, m_nWaveType == MULTITONE);
			ShowRow(comboBox_NoiseType, m_nWaveType == NOISE);
			rb_Basic.Visible = rb_Advanced.Visible = !m_bTourbillon && IsPeriodic;
			// Without the radio buttons, the rows move up to 18 to take their place.
			flowLayoutPanel_Horizontal.Top = !m_bTourbillon && IsPeriodic ? 42 : 18;
			groupBox_Horizontal.Visible = !m_bTourbillonCtl;
			// The control validates its fields whenever the form validates its children, so it
			// is on the form only while it is in use.
			if (m_bTourbillonCtl)
				this.Controls.Add(userControl_Tourbillon1);
			else
				this.Controls.Remove(userControl_Tourbillon1);

			// Each fill below raises TextChanged. With the flag set, UpdateDerivedValues returns
			// at once and does not feed half-filled fields back into the validator.
			m_bUpdating = true;
			ValidateUtil objV = m_objValidateUtil;
			textBox_Amplitude.Text = objV.GetAmplitudeValue().ToString();
			textBox_Offset.Text = objV.GetOffsetValue().ToString();
			textBox_Frequency.Text = objV.FormatValue(objV.GetFreqencyValue());
			textBox_TotalPoints.Text = objV.GetTotalNumOfPoints().ToString();
			textBox_Cycles.Text = objV.GetCycleValue().ToString();
			textBox_PointsPerCycle.Text = objV.GetPointsPerCycle().ToString();
			// Goes through the SamplingRate property so that Tourbillon instruments show the
			// stepped rate and not the validator's own rate.
			textBox_SamplingRate.Text = objV.FormatValue(SamplingRate);
			textBox_Phase.Text = objV.GetPhaseValue().ToString();
			textBox_DutyCycle.Text = objV.GetDutyCycle().ToString();
			textBox_Delay.Text = objV.GetDelay().ToString();
			textBox_PulseWidth.Text = objV.GetPulseWidth().ToString();
			textBox_RiseTime.Text = objV.GetRiseTime().ToString();
			textBox_FallTime.Text = objV.GetFallTime().ToString();
			textBox_ZeroCrossings.Text = objV.GetNumberOfZeroCrossings().ToString();
			textBox_DampFactor.Text = objV.GetDampFactor().ToString();
			textBox_TimeDelay.Text = objV.FormatValue(objV.GetTimeDelay());
			textBox_HalfWidth.Text = objV.FormatValue(objV.GetHalfWidth());
			textBox_StartFreq.Text = objV.FormatValue(objV.GetStartFrquency());
			textBox_EndFreq.Text = objV.FormatValue(objV.GetEndFrquency());
			textBox_Duration.Text = objV.FormatValue(objV.GetDuration());
			textBox_ToneSpacing.Text = objV.FormatValue(objV.GetToneSpacing());
			m_bUpdating = false;
			if (m_bTourbillonCtl)
			{
				// The control reads its starting values through this form's public properties, so
				// it must come after the validator is made.
				userControl_Tourbillon1.SetParent(this, m_aFunctions[m_nWaveType]);
				userControl_Tourbillon1.GetValues();
			}
			// One pass after the guard is cleared brings the derived boxes and the point count in
			// line with the values just filled in.
			UpdateDerivedValues();
		}

		private void ShowRow(Control p_objField, bool p_bShow)
		{
			// Tag keeps the wanted state, because Visible reads false for every row until the form
			// itself is shown.
			p_objField.Parent.Visible = p_bShow;
			p_objField.Parent.Tag = p_bShow;
		}

		/// <summary>
		/// Whether the function has the field (read from the row, as Visible is false until the
		/// dialog shows).
		/// </summary>
		private bool IsShown(Control p_objField)
		{
			// While the Tourbillon control stands in, flow panel rows count as hidden whatever
			// their Tag says. Amplitude and Offset sit in the Vertical group and still count as
			// shown.
			return (bool)p_objField.Parent.Tag && (p_objField.Parent.Parent != flowLayoutPanel_Horizontal || !m_bTourbillonCtl);
		}

		/// <summary>
		/// Hands the shown, editable fields to the validator in the order its checks need (points
		/// before what is measured against them, cycles before points per cycle, the rate before
		/// what it scales), then lets it work out the frequency mode's rate and points per cycle.
		/// Stops at the first field it refuses, marking it when p_bShowErrors.
		/// </summary>
		private bool TakeValues(bool p_bShowErrors)
		{
			ValidateUtil objV = m_objValidateUtil;
			if (!Take(textBox_Amplitude, objV.SetAmplitudeValue, p_bShowErrors) || !Take(textBox_Offset, objV.SetOffsetValue, p_bShowErrors))
				return false;
			// With the control in use, only the vertical values pass through here; the horizontal
			// values are in the control's own fields.
			if (m_bTourbillonCtl)
				return true;
			string sErr;
			if (!Take(textBox_TotalPoints, objV.SetTotalNumOfPoints, p_bShowErrors))
				return false;
			// For a Tourbillon instrument the rate is set from the point count just taken. The
			// rate box is read-only for these instruments, so the Take on the next line skips it.
			if (m_bTourbillon)
				objV.SetSamplingRateValue(SamplingRate.ToString("R"), out sErr);
			if (!Take(textBox_SamplingRate, objV.SetSamplingRateValue, p_bShowErrors)
				|| !Take(textBox_Cycles, objV.SetCycleValue, p_bShowErrors) || !Take(textBox_PointsPerCycle, objV.SetPointPerCycleValue, p_bShowErrors))
				return false;
			if (IsPeriodic)
			{
				// The advanced mode's frequency is the rate over the points per cycle.
				if (!rb_Basic.Checked)
					objV.SetFrequencyValue((objV.GetSamplingRate() / objV.GetPointsPerCycle()).ToString("R"), out sErr);
				else if (!Take(textBox_Frequency, objV.SetFrequencyValue, p_bShowErrors))
					return false;
				// Runs in both modes, so a derived frequency out of range is marked on the
				// frequency box even where that box is read-only.
				if (!objV.IsFrequencyValid(out sErr))
				{
					if (p_bShowErrors)
						ShowError(textBox_Frequency, sErr);
					return false;
				}
			}
			// The && chain stops at the first refusal, so later fields keep their earlier values
			// in the validator.
			return Take(textBox_Phase, objV.SetPhaseValue, p_bShowErrors) && Take(textBox_DutyCycle, objV.SetDutyCycleValue, p_bShowErrors)
				&& Take(textBox_Delay, objV.SetDelayValue, p_bShowErrors) && Take(textBox_PulseWidth, objV.SetPulseWidthValue, p_bShowErrors)
				&& Take(textBox_RiseTime, objV.SetRiseTime, p_bShowErrors) && Take(textBox_FallTime, objV.SetFallTime, p_bShowErrors)
				&& Take(textBox_ZeroCrossings, objV.SetNumOfZeroCrossingValue, p_bShowErrors) && Take(textBox_DampFactor, objV.SetDampFactorValue, p_bShowErrors)
				&& Take(textBox_TimeDelay, objV.SetTimeDelayValue, p_bShowErrors) && Take(textBox_HalfWidth, objV.SetHalfPulseWidthValue, p_bShowErrors)
				&& Take(textBox_StartFreq, objV.SetStartFrequencyValue, p_bShowErrors) && Take(textBox_EndFreq, objV.SetEndFrequencyValue, p_bShowErrors)
				&& Take(textBox_Duration, objV.SetDurationValue, p_bShowErrors) && Take(textBox_ToneSpacing, objV.SetToneSpacingValue, p_bShowErrors);
		}

		private bool Take(TextBox p_objBox, SetValue p_fnSet, bool p_bShowErrors)
		{
			// Hidden and read-only boxes count as accepted, so derived values are never read back
			// into the validator.
			if (!IsShown(p_objBox) || p_objBox.ReadOnly)
				return true;
			string sErr;
			if (p_fnSet(p_objBox.Text.Trim(), out sErr))
				return true;
			if (p_bShowErrors)
				ShowError(p_objBox, sErr);
			return false;
		}

		/// <summary>
		/// Marks the field only on failure and returns the result unchanged, so checks can be
		/// chained with ||.
		/// </summary>
		private bool Check(Control p_objField, bool p_bValid, string p_sErr)
		{
			if (!p_bValid)
				ShowError(p_objField, p_sErr);
			return p_bValid;
		}

		private void ShowError(Control p_objField, string p_sErr)
		{
			// A new padding places the icon beside the field again: the icon was made while the
			// fields were filled, before the dialog was scaled, and Mono scaled its place a second
			// time, off the right of the field's row.
			errorProvider1.SetIconPadding(p_objField, 2);
			errorProvider1.SetError(p_objField, p_sErr);
			// Moves focus to the field, so the user lands on the failing value.
			p_objField.Focus();
		}

		/// <summary>
		/// Shows in the read-only fields what the validator works out from the others (the rate
		/// and points per cycle of the basic frequency mode, the frequency of the advanced one, the
		/// AFG3000 rate) and the total points.
		/// </summary>
		private void UpdateDerivedValues()
		{
			// Returns at once when called through its own writes below, or before InitFunction has
			// made a validator.
			if (m_bUpdating || m_objValidateUtil == null)
				return;
			m_bUpdating = true;
			// If TakeValues(false) refuses a field, the derived boxes keep their last text, but
			// the point count label still updates from whatever the validator holds.
			if (!m_bTourbillonCtl && TakeValues(false))
			{
				// ShowDerived writes only to read-only boxes, so the same three calls serve both
				// modes: in Basic mode the rate and points per cycle change, in Advanced mode the
				// frequency does.
				ShowDerived(textBox_SamplingRate, m_objValidateUtil.FormatValue(SamplingRate));
				ShowDerived(textBox_PointsPerCycle, m_objValidateUtil.GetPointsPerCycle().ToString());
				ShowDerived(textBox_Frequency, m_objValidateUtil.FormatValue(m_objValidateUtil.GetFreqencyValue()));
			}
			label_Point_count.Text = "Total Points         : " + m_objValidateUtil.FormatValue(m_objValidateUtil.GetTotalNumOfPoints());
			m_bUpdating = false;
		}

		private void ShowDerived(TextBox p_objBox, string p_sText)
		{
			if (p_objBox.ReadOnly)
				p_objBox.Text = p_sText;
		}

		private void textBox_Value_TextChanged(object sender, System.EventArgs e)
		{
			// Any edit clears that box's error mark; the mark comes back only when OK fails again.
			errorProvider1.SetError((Control)sender, "");
			UpdateDerivedValues();
		}

		/// <summary>
		/// The validator's key filter for the kind of value the field takes.
		/// </summary>
		private void textBox_Value_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			TextBox objBox = (TextBox)sender;
			// The caret position and, for some filters, the current text go along with the key, so
			// the filter can judge the key where it lands.
			int nCaret = objBox.SelectionStart;
			if (objBox == textBox_Amplitude)
				m_objValidateUtil.IsValidKeyPressforAmp(e, nCaret, objBox.Text);
			else if (objBox == textBox_Offset)
				m_objValidateUtil.IsValidKeyPressforOffset(e, nCaret, objBox.Text);
			else if (objBox == textBox_TotalPoints)
				m_objValidateUtil.IsValidKeyPressForPoints(e, nCaret, objBox.Text);
			else if (objBox == textBox_Phase)
				m_objValidateUtil.IsValidKeyPressforPhase(e, nCaret);
			else if (objBox == textBox_DutyCycle)
				m_objValidateUtil.IsValidKeyPressforDutyCycle(e, nCaret);
			else if (objBox == textBox_DampFactor)
				m_objValidateUtil.IsValidKeyPressforDampFactor(e, nCaret);
			else if (objBox == textBox_Cycles || objBox == textBox_Delay || objBox == textBox_PulseWidth || objBox == textBox_RiseTime
				|| objBox == textBox_FallTime || objBox == textBox_ZeroCrossings)
				m_objValidateUtil.IsValidKeyPress(e, nCaret);
			else
				m_objValidateUtil.IsValidKeyPressforFreq(e, nCaret, objBox.Text);
		}

		private void comboBox_Function_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The new function starts from the new validator's values, and numbers typed for the
			// last function are dropped.
			m_nWaveType = comboBox_Function.SelectedIndex;
			InitFunction();
		}

		private void rb_Mode_CheckedChanged(object sender, System.EventArgs e)
		{
			// Wired only to rb_Basic, whose check state changes whether Basic or Advanced is
			// picked, so each switch runs InitFunction once and resets the fields.
			InitFunction();
		}

		/// <summary>
		/// Opens the waveform properties for this dialog's document; an instrument chosen there
		/// (MainForm.InstrName) is taken up unless one is connected.
		/// </summary>
		private void btn_Properties_Click(object sender, System.EventArgs e)
		{
			// The name is read before the dialog and compared after it, so the fields reset only
			// when the instrument really changed.
			string sInstrName = m_objMainForm.InstrName;
			m_objMainForm.InvokeWaveformProperties_Ex((ushort)WfmPropPages.WAVEFORM, true, ref m_objDoc, this);
			if (!m_bConnected && m_objMainForm.InstrName != sInstrName)
			{
				SetInstrument(m_objMainForm.InstrName);
				InitFunction();
			}
		}

		private void btn_Help_Click(object sender, System.EventArgs e)
		{
			Help.ShowHelp(this, "ArbExpress.chm");
		}

		/// <summary>
		/// Checks what the validator holds against the instrument and the function; the first
		/// failure is marked on its field and the dialog stays open.
		/// </summary>
		private bool IsWaveformValid()
		{
			ValidateUtil objV = m_objValidateUtil;
			string sErr, sData;
			if (m_bTourbillonCtl)
			{
				// ValidateChildren reaches the control's own fields, because in this case the
				// control is on the form.
				if (!ValidateChildren() || !userControl_Tourbillon1.IsPointsPerCycleValid())
					return false;
				// A frequency failure is marked on the whole control, since the fields it comes
				// from belong to the control.
				if (!Check(userControl_Tourbillon1, objV.IsFrequencyValid(out sErr), sErr))
					return false;
			}
			if (!Check(textBox_Amplitude, objV.IsAmplitudeValid(out sErr), sErr) || !Check(textBox_Offset, objV.IsOffsetValid(out sErr), sErr))
				return false;
			if (!m_bTourbillonCtl)
			{
				if (IsShown(textBox_Cycles) && !Check(textBox_Cycles, objV.IsPointsPerCycleValid(out sErr), sErr))
					return false;
				if (IsShown(textBox_Phase) && !Check(textBox_Phase, objV.IsPhaseValid(textBox_Phase.Text, out sErr), sErr))
					return false;
				// The rate is checked only where the user typed it.
				if (!textBox_SamplingRate.ReadOnly && !Check(textBox_SamplingRate, objV.IsSamplingRateValid(out sErr), sErr))
					return false;
			}
			// -1 matches no case, so the Tourbillon periodic shapes skip these function checks;
			// the control's fields were checked above.
			switch (m_bTourbillonCtl ? -1 : m_nWaveType)
			{
				case SQUARE:
					if (!Check(textBox_DutyCycle, objV.IsParametersValidForSquare(out sErr), sErr))
						return false;
					break;
				case PULSE:
					if (!Check(textBox_Delay, objV.IsDelayValid(textBox_Delay.Text, out sErr), sErr)
						|| (IsShown(textBox_RiseTime) && !Check(textBox_RiseTime, objV.IsRiseFallTimeValid(textBox_RiseTime.Text, out sErr), sErr))
						|| (IsShown(textBox_RiseTime) && !Check(textBox_Delay, objV.IsParametersValidForPulse(out sErr), sErr)))
						return false;
					break;
				case SINC:
					if (!Check(textBox_ZeroCrossings, objV.IsNumberOfZeroCrossingsValid(textBox_ZeroCrossings.Text, out sErr), sErr))
						return false;
					break;
				case SWEEP:
					// A sweep checks start, end and duration in that order; a multi tone checks
					// its end frequency and its spacing.
					if (!Check(textBox_StartFreq, objV.IsStartFrquencyValid(textBox_StartFreq.Text, out sErr), sErr)
						|| !Check(textBox_EndFreq, objV.IsEndFrquencyValid(textBox_EndFreq.Text, out sErr), sErr)
						|| !Check(textBox_Duration, objV.IsDurationValid(out sErr), sErr))
						return false;
					break;
				case MULTITONE:
					if (!Check(textBox_EndFreq, objV.IsEndFrquencyValid(textBox_EndFreq.Text, out sErr), sErr)
						|| !Check(textBox_ToneSpacing, objV.IsToneSpacingValid(out sErr), sErr))
						return false;
					break;
				case LORENTZ:
					if (!Check(textBox_HalfWidth, objV.IsHalfWidthValid(out sErr), sErr))
						return false;
					break;
			}
			if (!objV.IsNumberOfPointsValid(out sErr, out sData))
			{
				// Too few points may be padded: the first OK shows the choice, the next one goes on.
				if (sData == "less" && panel_padding.Visible)
					return true;
				// Any other failure hides the padding offer again. Example: too few points gives
				// "less" on the first OK, which shows the panel and fails; a second OK with the
				// panel still shown returns true.
				panel_padding.Visible = sData == "less";
				ShowError(label_Point_count, sErr);
				return false;
			}
			return true;
		}

		/// <summary>
		/// The samples of the function over p_nPoints points, in a record of p_nSize points (the
		/// rest is padding), made by StdWfmMgr from the INFO_* structures.
		/// </summary>
		private double[] MakeWaveform(int p_nPoints, int p_nSize, double p_dbSR)
		{
			ValidateUtil objV = m_objValidateUtil;
			StdWfmMgr objMgr = new StdWfmMgr();
			// A new array is all zeros, and the makers are given the range 0 to p_nPoints - 1. For
			// example, 600 points in a 1000-point record leave 400 zeros at the end.
			double[] dbData = new double[p_nSize];
			double dbCycles = objV.GetCycleValue();
			double dbPhase = objV.GetPhaseValue();
			INFO_WFM objIW = new INFO_WFM();
			// Amplitude, offset, the filled range and the full record size reach every maker
			// through this shared INFO_WFM.
			m_objDoc.CreateINFO_WFM(0, objV.GetAmplitudeValue(), objV.GetOffsetValue(), 0, p_nPoints - 1, p_nSize, ref objIW);
			switch (m_nWaveType)
			{
				case SINE:
					INFO_SINE objSine = new INFO_SINE();
					m_objDoc.CreateSineInfo(dbCycles, dbPhase, ref objSine);
					objMgr.MakeSineWaveform(dbData, ref objSine, ref objIW);
					break;
				case SQUARE:
					INFO_SQUARE objSquare = new INFO_SQUARE();
					m_objDoc.CreateSquareInfo(dbCycles, dbPhase, objV.GetDutyCycle(), objV.GetRiseTime(), objV.GetFallTime(), 0, 0, ref objSquare);
					objMgr.MakeSquareWaveform(ref objIW, ref objSquare, dbData);
					break;
				case TRIANGLE:
					INFO_TRI objTri = new INFO_TRI();
					m_objDoc.CreateTriInfo(dbCycles, dbPhase, ref objTri);
					objMgr.MakeTriangleWaveform(ref objIW, ref objTri, dbData);
					break;
				case PULSE:
					INFO_PULSE objPulse = new INFO_PULSE();
					m_objDoc.CreatePulseInfo(dbCycles, dbPhase, (long)objV.GetDelay(), objV.GetPulseWidth(), 0, objV.GetRiseTime(), objV.GetFallTime(), 0, 0, ref objPulse);
					objMgr.MakePulseWaveform(ref objIW, ref objPulse, dbData);
					break;
				case NOISE:
					INFO_NOISE objNoise = new INFO_NOISE();
					// The noise type is the combo's index: 0 Uniform, 1 Gaussian.
					m_objDoc.CreateNoiseInfo(comboBox_NoiseType.SelectedIndex, ref objNoise);
					objMgr.MakeNoiseWaveform(ref objIW, ref objNoise, dbData);
					break;
				case DC:
					// A DC level is the offset alone.
					objMgr.MathScalar(0, dbData, objV.GetOffsetValue(), 0, p_nPoints - 1);
					break;
				case EXPRISE:
				case EXPDECAY:
					// Rise and decay share one parameter structure; only the maker that is called
					// differs.
					INFO_EXPRISE objExp = new INFO_EXPRISE();
					objExp.dblCycle = dbCycles;
					objExp.dblPhase = dbPhase;
					objExp.dblDampFactor = objV.GetDampFactor();
					if (m_nWaveType == EXPRISE)
						objMgr.MakeExpRiseWaveform(ref objIW, ref objExp, dbData);
					else
						objMgr.MakeExpDecayWaveform(ref objIW, ref objExp, dbData);
					break;
				case SINC:
					INFO_SINC objSinc = new INFO_SINC();
					objSinc.dblCycle = dbCycles;
					objSinc.dblPhase = dbPhase;
					objSinc.lZeroCrossings = objV.GetNumberOfZeroCrossings();
					objMgr.MakeSincWaveform(ref objIW, ref objSinc, dbData);
					break;
				case SWEEP:
					INFO_SWEEP objSweep = new INFO_SWEEP();
					objSweep.dblStartFreq = objV.GetStartFrquency();
					objSweep.dblStopFreq = objV.GetEndFrquency();
					objSweep.dblDuration = objV.GetDuration();
					// Sweep, multi tone and Lorentz take the rate, since their parameters are in
					// Hz or seconds rather than in points. p_dbSR is a copy, so anything a maker
					// writes to it stays in this method.
					objMgr.MakeSweepWaveform(dbData, ref p_dbSR, ref objSweep, ref objIW);
					break;
				case MULTITONE:
					INFO_MULTITONE objTone = new INFO_MULTITONE();
					objTone.dblStartFreq = objV.GetStartFrquency();
					objTone.dblEndFreq = objV.GetEndFrquency();
					objTone.dblToneSpacing = objV.GetToneSpacing();
					objMgr.MakeMultiToneWaveform(dbData, ref p_dbSR, ref objTone, ref objIW);
					break;
				case LORENTZ:
					INFO_LORENTZ objLorentz = new INFO_LORENTZ();
					objLorentz.dblCycle = dbCycles;
					objLorentz.dblPhase = dbPhase;
					objLorentz.dblTimeDelay = objV.GetTimeDelay();
					objLorentz.dblHalfWidth = objV.GetHalfWidth();
					objMgr.MakeLorentzWaveform(ref objIW, ref p_dbSR, ref objLorentz, dbData);
					break;
			}
			return dbData;
		}

		/// <summary>
		/// Makes the waveform into the document's last series (with its rate, amplitude, offset
		/// and instrument), sends it when asked, and closes with OK.
		/// </summary>
		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Old marks are cleared first, so only the failure from this attempt shows.
				errorProvider1.Clear();
				// TakeValues must come first, because IsWaveformValid checks what the validator
				// holds, not what the boxes show.
				if (!TakeValues(true) || !IsWaveformValid())
					return;
				ValidateUtil objV = m_objValidateUtil;
				int nPoints = (int)objV.GetTotalNumOfPoints();
				int nSize = nPoints;
				// A record is padded only when the user kept the offer IsWaveformValid made, on an
				// instrument outside the Tourbillon table, with fewer points than MinPTS. For
				// example, with a minimum of 1000, 600 points give a 1000-point record and a pad
				// factor of 400.
				if (panel_padding.Visible && checkBox_Padding.Checked && !m_bTourbillon && nPoints < objV.m_objArbInstSpec.MinPTS)
				{
					nSize = (int)objV.m_objArbInstSpec.MinPTS;
					objV.SetPaddFactor(nSize - nPoints);
				}
				// Read once, so that making the samples, the series and the document all use the
				// same rate.
				double dbSR = SamplingRate;
				double[] dbData = MakeWaveform(nPoints, nSize, dbSR);

				WaveformSeries objSeries = (WaveformSeries)m_objDoc.WfmSeriesList[m_objDoc.WfmSeriesList.Count - 1];
				// The series takes the full record, padding included, and the later size calls use
				// nSize as well.
				objSeries.SetWaveformData(dbData, new int[nSize], new int[nSize]);
				objSeries.CreateWFM2Struct(dbSR, nSize, 0);
				objSeries.SetSamplingRate(dbSR);
				objSeries.Amplitude = objV.GetAmplitudeValue();
				objSeries.Offset = objV.GetOffsetValue();
				try
				{
					// If the name gives no usable ID, the empty catch leaves the series'
					// InstrumentID as it was.
					objSeries.InstrumentID = Convert.ToInt32(new Utils().GetIDFromInstrument(m_sInstrName));
				}
				catch
				{
				}
				m_objDoc.SetWaveformSize(nSize);
				m_objDoc.SetWaveformSamplingRate(dbSR);
				// Sending needs both the checked box and a connection.
				if (checkBox_Send.Checked && m_bConnected)
					SendToInstrument(objSeries);
				// Set only when every step above succeeds. A throw is only traced, and the dialog
				// stays open.
				this.DialogResult = DialogResult.OK;
			}
			catch (Exception objExc)
			{
				System.Diagnostics.Trace.WriteLine("Exception in StdWaveform OK: " + objExc.Message);
			}
		}

		/// <summary>
		/// Saves the waveform in the file type of the instrument (.tfw for the AFG3000 table, .csv
		/// for an MDO) with its frequency and phase, and sends it to channel 1 of the connected
		/// instrument through MainForm.SendWaveform.
		/// </summary>
		private void SendToInstrument(WaveformSeries p_objSeries)
		{
			if (m_bTourbillon)
				p_objSeries.SetFilePath(Path.ChangeExtension(p_objSeries.m_sFilePath, m_sInstrName.StartsWith("MDO") ? "csv" : "tfw"));
			// The second argument is true only for the AWG2021 and the AWG2005; Frequency and
			// Phase come from the validator.
			m_objDoc.SaveDocument_StdWfm(m_objDoc.WfmSeriesList.Count - 1, m_sInstrName == "AWG2021" || m_sInstrName == "AWG2005", Frequency, Phase);
			// Set before SendWaveform runs; nothing in this dialog clears it.
			m_objMainForm.FromStdwfmdlg = true;
			m_objMainForm.SendWaveform(p_objSeries.m_sFilePath, p_objSeries.Amplitude, p_objSeries.Offset);
		}
	}
}
