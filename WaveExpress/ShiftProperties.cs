/*
 * A modal Windows Forms dialog that edits a point count and an amplitude for shifting or rotating
 * a waveform, with radio buttons choosing direction and segment. On Load it fetches both values as
 * strings from MainForm, and OK hands the raw text back to MainForm. Key presses are filtered
 * through ValidateUtil before characters reach the two boxes. Each box's Validating handler parses
 * engineering suffixes into m_nPoints or m_nAmplitude and rewrites the text through
 * EquValidateUtil, falling back to "10" or "0.5". The radio buttons are public fields, readable
 * from outside the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;


namespace WaveExpress
{
	public class ShiftProperties : System.Windows.Forms.Form
	{
		/// <summary>
		/// Typed keys are refused once the text outside the selection is longer than this, so
		/// typing stops at six characters; backspace, Ctrl-X and Ctrl-V are decided before this
		/// check.
		/// </summary>
		private const int MAX_INPUT_LENGTH = 5;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btn_Ok;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.Button btn_Help;
		private System.Windows.Forms.TextBox textBox_Points;
		private System.Windows.Forms.TextBox textBox_Voltage;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		/// <summary>
		/// Holds the parsed amplitude written by SetAmplitudeValue; Load resets it to 0, so it
		/// stays 0 until the amplitude box has been validated.
		/// </summary>
		double m_nAmplitude = 0.0;
		/// <summary>
		/// Holds the parsed point count written by SetPoints; Load resets it to 0 until the points
		/// box has been validated.
		/// </summary>
		long m_nPoints = 1;
		string m_sErrorMsg;
		/// <summary>
		/// Last character of the text box, refreshed by both IsValidKeyPress methods before they
		/// decide on a key.
		/// </summary>
		char m_cPrev = '0';
		MainForm m_objMainForm=null;

	   #region Public Properites
		/// <summary>
		/// Reads and writes m_nPoints directly, so its value depends on whether textBox_Points has
		/// run its Validating handler.
		/// </summary>
		public long ShiftPoints
		{
			set {m_nPoints = value;}
			get {return m_nPoints;}
		}
		public double ShiftVoltage
		{
			set {m_nAmplitude = value;}
			get {return m_nAmplitude;}
		}
		#endregion
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		/// <summary>
		/// VerticalUp/VerticalDown share groupBox2 and the rotate/shift buttons share groupBox3, so
		/// each group checks independently; VerticalSegment and HorizontalSegment sit directly on
		/// the form and form a third group.
		/// </summary>
		public System.Windows.Forms.RadioButton VerticalDown;
		public System.Windows.Forms.RadioButton VerticalUp;
		public System.Windows.Forms.RadioButton RotateLeft;
		public System.Windows.Forms.RadioButton RotateRight;
		public System.Windows.Forms.RadioButton ShiftLeft;
		public System.Windows.Forms.RadioButton ShiftRight;
		public System.Windows.Forms.RadioButton VerticalSegment;
		public System.Windows.Forms.RadioButton HorizontalSegment;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Only the MainForm constructor creates the two helpers; with the parameterless
		/// constructor they and m_objMainForm stay null.
		/// </summary>
		private ValidateUtil m_objValidateUtil;
		private EquValidateUtil m_objFormatUtil;

		public ShiftProperties()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public ShiftProperties(MainForm p_objMainForm)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_objFormatUtil = new EquValidateUtil();
			m_objValidateUtil = new ValidateUtil();
			m_objMainForm = p_objMainForm; 
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btn_Ok = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.btn_Help = new System.Windows.Forms.Button();
			this.textBox_Points = new System.Windows.Forms.TextBox();
			this.textBox_Voltage = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.VerticalDown = new System.Windows.Forms.RadioButton();
			this.VerticalUp = new System.Windows.Forms.RadioButton();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.ShiftLeft = new System.Windows.Forms.RadioButton();
			this.ShiftRight = new System.Windows.Forms.RadioButton();
			this.RotateLeft = new System.Windows.Forms.RadioButton();
			this.RotateRight = new System.Windows.Forms.RadioButton();
			this.VerticalSegment = new System.Windows.Forms.RadioButton();
			this.HorizontalSegment = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// btn_Ok
			// 
			this.btn_Ok.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(187)), ((System.Byte)(225)));
			this.btn_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_Ok.Location = new System.Drawing.Point(16, 304);
			this.btn_Ok.Name = "btn_Ok";
			this.btn_Ok.Size = new System.Drawing.Size(80, 23);
			this.btn_Ok.TabIndex = 4;
			this.btn_Ok.Text = "&OK";
			this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(187)), ((System.Byte)(225)));
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(104, 304);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(80, 23);
			this.btn_Cancel.TabIndex = 5;
			this.btn_Cancel.Text = "&Cancel";
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// btn_Help
			// 
			this.btn_Help.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(187)), ((System.Byte)(225)));
			this.btn_Help.Location = new System.Drawing.Point(192, 304);
			this.btn_Help.Name = "btn_Help";
			this.btn_Help.Size = new System.Drawing.Size(83, 23);
			this.btn_Help.TabIndex = 6;
			this.btn_Help.Text = "&Help";
			this.btn_Help.Click += new System.EventHandler(this.btn_Help_Click);
			// 
			// textBox_Points
			// 
			this.textBox_Points.Location = new System.Drawing.Point(104, 40);
			this.textBox_Points.Name = "textBox_Points";
			this.textBox_Points.Size = new System.Drawing.Size(88, 20);
			this.textBox_Points.TabIndex = 0;
			this.textBox_Points.Text = "10";
			this.textBox_Points.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBox_Points.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Points_KeyPress);
			this.textBox_Points.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_Points_Validating);
			this.textBox_Points.Validated += new System.EventHandler(this.textBox_Points_Validated);
			this.textBox_Points.TextChanged += new System.EventHandler(this.textBox_Points_TextChanged);
			// 
			// textBox_Voltage
			// 
			this.textBox_Voltage.Location = new System.Drawing.Point(104, 72);
			this.textBox_Voltage.Name = "textBox_Voltage";
			this.textBox_Voltage.Size = new System.Drawing.Size(88, 20);
			this.textBox_Voltage.TabIndex = 1;
			this.textBox_Voltage.Text = "0.5";
			this.textBox_Voltage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBox_Voltage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Voltage_KeyPress);
			this.textBox_Voltage.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_Voltage_Validating);
			this.textBox_Voltage.Validated += new System.EventHandler(this.textBox_Voltage_Validated);
			this.textBox_Voltage.TextChanged += new System.EventHandler(this.textBox_Voltage_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(32, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 23);
			this.label1.TabIndex = 5;
			this.label1.Text = "Points";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(32, 72);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 23);
			this.label2.TabIndex = 6;
			this.label2.Text = "Amplitude";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Location = new System.Drawing.Point(16, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(256, 88);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Resolution";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(184, 60);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 16);
			this.label3.TabIndex = 0;
			this.label3.Text = "V";
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.VerticalDown);
			this.groupBox2.Controls.Add(this.VerticalUp);
			this.groupBox2.Location = new System.Drawing.Point(32, 136);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(240, 48);
			this.groupBox2.TabIndex = 7;
			this.groupBox2.TabStop = false;
			// 
			// VerticalDown
			// 
			this.VerticalDown.Location = new System.Drawing.Point(120, 16);
			this.VerticalDown.Name = "VerticalDown";
			this.VerticalDown.Size = new System.Drawing.Size(88, 24);
			this.VerticalDown.TabIndex = 1;
			this.VerticalDown.Text = "Shift Down";
			// 
			// VerticalUp
			// 
			this.VerticalUp.Checked = true;
			this.VerticalUp.Location = new System.Drawing.Point(8, 16);
			this.VerticalUp.Name = "VerticalUp";
			this.VerticalUp.Size = new System.Drawing.Size(88, 24);
			this.VerticalUp.TabIndex = 0;
			this.VerticalUp.TabStop = true;
			this.VerticalUp.Text = "Shift Up";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.ShiftLeft);
			this.groupBox3.Controls.Add(this.ShiftRight);
			this.groupBox3.Controls.Add(this.RotateLeft);
			this.groupBox3.Controls.Add(this.RotateRight);
			this.groupBox3.Location = new System.Drawing.Point(32, 216);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(240, 72);
			this.groupBox3.TabIndex = 8;
			this.groupBox3.TabStop = false;
			// 
			// ShiftLeft
			// 
			this.ShiftLeft.Location = new System.Drawing.Point(120, 40);
			this.ShiftLeft.Name = "ShiftLeft";
			this.ShiftLeft.TabIndex = 3;
			this.ShiftLeft.Text = "Shift Left";
			// 
			// ShiftRight
			// 
			this.ShiftRight.Location = new System.Drawing.Point(120, 16);
			this.ShiftRight.Name = "ShiftRight";
			this.ShiftRight.TabIndex = 2;
			this.ShiftRight.Text = "Shift Right";
			// 
			// RotateLeft
			// 
			this.RotateLeft.Location = new System.Drawing.Point(8, 40);
			this.RotateLeft.Name = "RotateLeft";
			this.RotateLeft.TabIndex = 1;
			this.RotateLeft.Text = "Rotate Left";
			// 
			// RotateRight
			// 
			this.RotateRight.Checked = true;
			this.RotateRight.Location = new System.Drawing.Point(8, 16);
			this.RotateRight.Name = "RotateRight";
			this.RotateRight.TabIndex = 0;
			this.RotateRight.TabStop = true;
			this.RotateRight.Text = "Rotate Right";
			// 
			// VerticalSegment
			// 
			this.VerticalSegment.Location = new System.Drawing.Point(16, 112);
			this.VerticalSegment.Name = "VerticalSegment";
			this.VerticalSegment.Size = new System.Drawing.Size(120, 24);
			this.VerticalSegment.TabIndex = 2;
			this.VerticalSegment.Text = "Vertical Segment";
			// 
			// HorizontalSegment
			// 
			this.HorizontalSegment.Checked = true;
			this.HorizontalSegment.Location = new System.Drawing.Point(16, 192);
			this.HorizontalSegment.Name = "HorizontalSegment";
			this.HorizontalSegment.Size = new System.Drawing.Size(128, 24);
			this.HorizontalSegment.TabIndex = 3;
			this.HorizontalSegment.TabStop = true;
			this.HorizontalSegment.Text = "Horizontal Segment";
			// 
			// ShiftProperties
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(230)), ((System.Byte)(253)));
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(290, 338);
			this.Controls.Add(this.HorizontalSegment);
			this.Controls.Add(this.VerticalSegment);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox_Voltage);
			this.Controls.Add(this.textBox_Points);
			this.Controls.Add(this.btn_Help);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_Ok);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ShiftProperties";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Shift/Rotate";
			this.Load += new System.EventHandler(this.ShiftProperties_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Both stored values are zeroed first; if MainForm throws, the empty catch leaves the
		/// designer defaults "10" and "0.5" in the boxes.
		/// </summary>
		private void ShiftProperties_Load(object sender, System.EventArgs e)
		{
			string p_sPoints=string.Empty;
			string p_sVoltage=string.Empty;
			m_nPoints=0;
			m_nAmplitude=0;
			try
			{
				// MainForm fills both strings by reference, and they are placed in the boxes
				// unformatted.
				m_objMainForm.GetWaveformShiftProperties(ref p_sPoints,ref p_sVoltage);
				textBox_Points.Text=p_sPoints;
				textBox_Voltage.Text=p_sVoltage;
			}
			catch
			{

			}
		}

		private void btn_Ok_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Passes the box text, not m_nPoints or m_nAmplitude; the button's DialogResult.OK
				// closes the dialog even when this call throws.
				m_objMainForm.SetWaveformShiftProperties(textBox_Points.Text,textBox_Voltage.Text);
			}
			catch
			{

			}
		}

		/// <summary>
		/// Nothing to do here: DialogResult.Cancel on the button and the form's CancelButton (Esc)
		/// close the dialog.
		/// </summary>
		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{

		}

		private void btn_Help_Click(object sender, System.EventArgs e)
		{

			// Opens the named topic of the compiled help file, using the clicked button as parent.
			Help.ShowHelp((Control)sender,"ArbExpress.chm","/Dialog_Box/Shift_Properties_Dialog_Box.htm");

		}

		private void textBox_Points_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{

			int p_nCaretPos = 0;
			string p_sTextValue = "";
			string p_sTextValueNew = "";
			string p_sOriginal = "";

			try
			{
				p_sOriginal = textBox_Points.Text;
				if(textBox_Points.SelectionStart < 0)
				{
					textBox_Points.SelectionStart = 0;
				}
				// Text the key would actually edit: the selection is removed because a typed key
				// replaces it. Example: "1500" with "50" selected from index 1 gives "10" and
				// caret 1.
				p_sTextValue = p_sOriginal.Remove(textBox_Points.SelectionStart, textBox_Points.SelectedText.Length);
				p_nCaretPos = textBox_Points.SelectionStart;

				// Backspace (8) is always accepted; Ctrl-X (24) passes unchecked.
				if (e.KeyChar == 8)
				{
					e.Handled = false;
					return;
				}

				//Check for CTRL-X or CTRL-V
				if ( (e.KeyChar == 24)  || (e.KeyChar == 22) )
				{
					if (e.KeyChar == 24)
					{
						e.Handled = false;
						return;
					}
					else if (e.KeyChar == 22)
					{
						// For Ctrl-V the remaining text, not the clipboard, is checked; the second
						// argument is 0 here and 1 in the amplitude handler.
						if (!m_objValidateUtil.ValidateInputString(p_sTextValue,0))
						{
							e.Handled = true;
							return;
						}
					
						e.Handled = false;
						return;
					}
				}

				if (p_sTextValue.Length > MAX_INPUT_LENGTH)
				{
					e.Handled = true;
					return;
				}

				// A true result from ValidateInput means the key is refused.
				if (m_objValidateUtil.ValidateInput(e.KeyChar,p_nCaretPos,p_sTextValue) == true)
				{
					e.Handled = true;
				}
				else
				{
					p_sTextValueNew = e.KeyChar.ToString();
					p_sOriginal = p_sTextValue.Insert(p_nCaretPos,p_sTextValueNew);
					e.Handled = false;
				}
			}
			catch
			{

			}
		}

		private void textBox_Points_TextChanged(object sender, System.EventArgs e)
		{
			// Any edit clears the error icon on this box.
			errorProvider1.SetError(textBox_Points,"");
		}

		/// <summary>
		/// Never sets e.Cancel, so focus always leaves the box; bad or empty text is replaced by
		/// "10" instead.
		/// </summary>
		private void textBox_Points_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string p_sIntValue = "";
		
			try
			{
				p_sIntValue = (string)textBox_Points.Text;
				if(p_sIntValue ==string.Empty)
				{
					p_sIntValue="10";
				}

				// On failure "10" is applied again so m_nPoints ends at 10 rather than at a
				// rejected value.
				if ( SetPoints (p_sIntValue,out m_sErrorMsg) == false)
				{
					p_sIntValue = "10";
					SetPoints (p_sIntValue,out m_sErrorMsg);
				}
				// Reformats the string p_sIntValue, not m_nPoints, through the shared helpers.
				textBox_Points.Text = m_objFormatUtil.FormatValue(m_objValidateUtil.GetValueFromString(p_sIntValue));

			}
			catch
			{

			}
		}

		private void textBox_Points_Validated(object sender, System.EventArgs e)
		{
			errorProvider1.SetError(textBox_Points,"");
		}

		private void textBox_Voltage_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{

			int p_nCaretPos = 0;
			string p_sTextValue = "";
			string p_sOriginal = "";

			try
			{
				p_sOriginal = textBox_Voltage.Text;
				if(textBox_Voltage.SelectionStart < 0)
				{
					textBox_Voltage.SelectionStart = 0;
				}
				p_sTextValue = p_sOriginal.Remove(textBox_Voltage.SelectionStart, textBox_Voltage.SelectedText.Length);
				p_nCaretPos = textBox_Voltage.SelectionStart;

				if(e.KeyChar == 8)
				{
					e.Handled = false;
					return;
				}

				//Check for CTRL-X or CTRL-V
				if ( (e.KeyChar == 24)  || (e.KeyChar == 22) )
				{
					if (e.KeyChar == 24)
					{
						e.Handled = false;
						return;
					}
					else if (e.KeyChar == 22)
					{
						if (!m_objValidateUtil.ValidateInputString(p_sTextValue,1))
						{
							e.Handled = true;
							return;
						}
					
						e.Handled = false;
						return;
					}
				}

				if (p_sTextValue.Length > MAX_INPUT_LENGTH)
				{
					e.Handled = true;
					return;
				}

				//Check for - sign in the textbox.
				if(p_sTextValue.Length == 0 && System.Convert.ToInt16(e.KeyChar) == 45) // To support negative numbers
				{
					e.Handled = false; //to allow the "-" sign as the first char
					return;
				}

				if(p_sTextValue.Length > 0)
				{
					if(System.Convert.ToInt16(e.KeyChar) == 45)
					{
						// only the first character can be a - sign.
						if(p_nCaretPos > 0 || p_sTextValue.IndexOf("-") != -1) 
						{
							e.Handled = true;
							return;
						}
						else if(p_nCaretPos == 0) // Check if the - is at first position
						{
							e.Handled = false;
							return;
						}
					}
					else if(p_sTextValue.IndexOf(".") != -1 && System.Convert.ToInt16(e.KeyChar) == 46) // only one . allowed
					{
						e.Handled = true;
						return;
					}

				}

				// Every key that got past the checks above is decided by IsValidKeyAmp, which sets
				// e.Handled itself.
				m_objValidateUtil.IsValidKeyAmp(e,p_nCaretPos,p_sTextValue);

			}
			catch 
			{
			}

		}

		private void textBox_Voltage_TextChanged(object sender, System.EventArgs e)
		{
			errorProvider1.SetError(textBox_Voltage, "");
		}

		/// <summary>
		/// The text is formatted first and the formatted string is then validated; on failure the
		/// box is set to "0.5" without calling SetAmplitudeValue again, unlike the points handler.
		/// </summary>
		private void textBox_Voltage_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string p_sDoubleValue = (string)textBox_Voltage.Text;
			textBox_Voltage.Text= m_objFormatUtil.FormatValue(m_objValidateUtil.GetValueFromString(p_sDoubleValue));
			if ( SetAmplitudeValue ( textBox_Voltage.Text, out m_sErrorMsg ) == false)
			{
				textBox_Voltage.Text = "0.5";
			}

		}
	
		private void textBox_Voltage_Validated(object sender, System.EventArgs e)
		{
			errorProvider1.SetError(textBox_Voltage,"");
		}

		/// <summary>
		/// At caret 0 only digits, backspace and '.' pass. Elsewhere digits, '.', backspace and the
		/// suffixes m/u/n/p pass, narrowed by the previous character. Example: "2.5m" with caret at
		/// 4 and key '3' has prev 'm' and caret not before the end, so it is refused.
		/// </summary>
		private void IsValidKeyPressforAmp(System.Windows.Forms.KeyPressEventArgs e, int p_nCaretPos, string p_sText)
		{
			int nCaretPos = p_nCaretPos;

			try
			{
				if(nCaretPos == 0)  //beginning of a string
				{
					if((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == 8) || (e.KeyChar == '.'))
					{
						e.Handled = false;
					}
					else
					{
						e.Handled = true;
					}
				}
				else if (nCaretPos > 0)
				{
					// Takes the last character of the whole text, not the one before the caret;
					// caret > 0 implies the text is non-empty.
					char[] pChar = p_sText.ToCharArray(p_sText.Length-1,1);
					m_cPrev = pChar[0];

					if( (e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == 'm') || (e.KeyChar == 'u') || (e.KeyChar == 'n') || (e.KeyChar == 'p') || (e.KeyChar == '.') || (e.KeyChar ==  8))
					{
						if(e.KeyChar != 8)
						{
							if(m_cPrev == 'm' || m_cPrev == 'u' || m_cPrev == 'n' || m_cPrev == 'p')
							{
								if(nCaretPos < p_sText.Length)
								{
									if((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == '.'))
									{
										e.Handled = false;
										return;
		
									}
								}
								e.Handled = true;
								return;
							}
							else if(m_cPrev == '.')
							{
								// After a '.', digits and suffix letters are accepted at once.
								if((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == 'm') || (e.KeyChar == 'u') || (e.KeyChar == 'n') || (e.KeyChar == 'p'))
								{
									e.Handled = false;
									return;
								}
							}
							if(m_cPrev == '.' && e.KeyChar == '.')
							{
								e.Handled = true;
								return;
							}
						}
						e.Handled = false;
					}
					else
					{
						e.Handled = true;
					}
				}
			}
			catch(Exception e1)
			{
				Trace.WriteLine(e1.Message+"shift Waveform");
			}

		}

		/// <summary>
		/// The first character must be 1-9 or backspace, so a leading zero is refused. Past it,
		/// digits and K/M/G/k pass; when the previous character is a suffix, every key in that set
		/// still passes through one of the inner branches. Any other key is refused.
		/// </summary>
		private void IsValidKeyPressForPoints (System.Windows.Forms.KeyPressEventArgs e, int p_nCaretPos, string p_sText)
		{
			int nCaretPos = p_nCaretPos;
			if(nCaretPos == 0) //Check first char is a number but not 0 or a alphabet M,G,
			{
				if((e.KeyChar >= '1' && e.KeyChar <= '9') || (e.KeyChar == 8))
				{
					e.Handled = false;
					return;
				}
				else
				{
					e.Handled = true;
					return;
				}
			}
			else if(nCaretPos > 0)
			{
				char[] pChar = p_sText.ToCharArray(p_sText.Length-1,1);
				m_cPrev = pChar[0];

				if( (e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == 'M') || (e.KeyChar == 'G') || (e.KeyChar == 'K') || (e.KeyChar == 'k') || (e.KeyChar ==  8))
				{
					if(e.KeyChar != 8)
					{
						if(m_cPrev == 'K' || m_cPrev == 'M' || m_cPrev == 'G' || m_cPrev == 'k')
						{
							if(m_cPrev == 'K' || m_cPrev == 'M' || m_cPrev == 'G' || (m_cPrev == 'k' && e.KeyChar == 'K') || e.KeyChar == 'M' || e.KeyChar == 'G' || e.KeyChar == 'k')
							{
								e.Handled = false;
								return;
							}
							else
							{
								if(nCaretPos <= p_sText.Length)
								{
									if((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == '.'))
									{
										e.Handled = false;
										return;
		
									}
								}
								e.Handled = true;
								return;

							}
						}
					}
					e.Handled = false;
					return;
				}
				else
				{
					e.Handled = true;
					if(m_cPrev == 'K' || m_cPrev == 'M' || m_cPrev == 'G'|| m_cPrev == 'k')
					{
						e.Handled = true;
						return;
					}
					if(m_cPrev == '.' && e.KeyChar == '.')
					{
						e.Handled = true;
						return;
					}
				}
			}
		}

		#region Private Methods
		/// <summary>
		/// Bare "m", "u" and "." count as empty. Example: "2.5m" parses to 0.0025 and returns true;
		/// a parse exception returns false with an empty message, and zero returns false.
		/// </summary>
		private bool SetAmplitudeValue (string p_sAmpValue, out string errMessage)
		{

			string data = p_sAmpValue;
			int len = data.Length;

			try
			{
				if(len == 0 || data == "m" || data == "u" || data == ".") 
				{
					errMessage = "1201:\nenter a value";
					return false;
				}

				m_nAmplitude = GetDeFormattedValue(data);

			}
			catch(System.Exception e)
			{
				Trace.WriteLine(e.Message+"shift Waveform");
				errMessage="";
				return false;
			}

			if(m_nAmplitude == 0)
			{
				errMessage = "1201:\nenter a value";
				return false;
			}

			errMessage ="";
			return true;
		}

		/// <summary>
		/// Empty text, a bare suffix letter and "0" are refused before parsing. GetConvertedValue
		/// traces its own parse errors and returns 0, which surfaces here as the 1201 message.
		/// </summary>
		public bool SetPoints (string p_sPoints, out string errMessage)
		{

			string tData = p_sPoints;

			if(tData.Length == 0 || tData == "" || tData == "K" || tData == "M" || tData == "G" || tData == "0" || tData == "k") 
			{
				errMessage = "1201:\nenter a value";
				return false;
			}

			try
			{
				m_nPoints = GetConvertedValue(tData);
				if(m_nPoints == 0) 
				{
					errMessage = "1201:\nenter a value";
					return false;
				}

			}
			catch
			{
				errMessage = "1202:\nInvalid Value";
				return false;
			}

			errMessage="";
			return true; 
		}

		/// <summary>
		/// The last character is treated as a suffix and the rest is scaled, then rounded half up.
		/// Example: "2.5M" gives floor(2500000+0.5) = 2500000; "300m" gives floor(0.3+0.5) = 0.
		/// Without a suffix the cast truncates: "12.7" gives 12. Empty input throws from Substring,
		/// which is why SetPoints checks length first.
		/// </summary>
		private long GetConvertedValue(string p_sDataStr)
		{
			int len = p_sDataStr.Length;
			string data = p_sDataStr.Substring(0, len-1);
			string restr = p_sDataStr.Substring(len-1);
			long retVal =0;

			if(restr == "M" || restr == "K" || restr == "G" || restr == "m" || restr == "u" || restr == "n" || restr == "k")
			{

				try
				{ 
					double tmpVal = System.Convert.ToDouble(data); 
					switch(restr)
					{
						case "K": retVal = (long)System.Math.Floor((tmpVal*1e3)+0.5);
							break;
						case "k": retVal = (long)System.Math.Floor((tmpVal*1e3)+0.5);
							break;
						case "M": retVal = (long)System.Math.Floor((tmpVal*1e6)+0.5);
							break;
						case "G": retVal = (long)System.Math.Floor((tmpVal*1e9)+0.5);
							break;
						case "m": retVal = (long)System.Math.Floor((tmpVal / 1e3)+0.5);
							break;
						case "u": retVal = (long)System.Math.Floor((tmpVal / 1e6)+0.5);
							break;
						case "n": retVal = (long)System.Math.Floor((tmpVal / 1e9)+0.5);
							break;
						case "p": retVal = (long)System.Math.Floor((tmpVal / 1e12)+0.5);
							break;
						default:
							break;
					}
				}
				catch
				{
					Trace.WriteLine("Exception in Getconverted value validateutil");
				}
				return retVal;
			}
			else
			{
				try
				{

					retVal= (long)System.Convert.ToDouble(p_sDataStr);
				}
				catch
				{
					Trace.WriteLine("Exception in Getconverted value validateutil");
				}
			}
			return retVal;
		}

		/// <summary>
		/// Same suffix split as GetConvertedValue but kept as double with no rounding. Example:
		/// "-20m" gives -0.02. Parse errors propagate to the caller, and empty input throws from
		/// Substring.
		/// </summary>
		private double GetDeFormattedValue(string p_sDataStr)
		{
			int len = p_sDataStr.Length;
			string data = p_sDataStr.Substring(0, len-1);
			string restr = p_sDataStr.Substring(len-1);
			double retVal;
			if(restr == "M" || restr == "K" || restr == "G" || restr == "m" || restr == "u" || restr == "n" || restr == "k")
			{

				retVal = System.Convert.ToDouble(data); 
				switch(restr)
				{
					case "K":  retVal *= 1e3 ;
						break;
					case "k":  retVal *= 1e3 ;
						break;
					case "M":  retVal *= 1e6 ;
						break;
					case "G":  retVal *= 1e9;
						break;
					case "m":  retVal /= 1e3;
						break;
					case "u":  retVal /= 1e6;
						break;
					case "n":  retVal /= 1e9 ;
						break;
					default:
						break;
				}
			}
			else
			{
				retVal = System.Convert.ToDouble(p_sDataStr);
			}
			return retVal;
		}

		/// <summary>
		/// The loops bring |value| into [1,10), so pwr is floor(log10|value|). Example: 2000 gives
		/// 200, 20, 2, 0.2 then 2, so pwr = 3. The suffix comes from a lookup string indexed by
		/// pwr, and the value is divided by 10 to pwr rounded down to a multiple of three.
		/// </summary>
		private string FormatValue(double p_ndataValue)
		{
			int pwr = 0;
			int x = 0;
			string p_sMultiplier = "";
			int align = 0;
			double div;
			double n = p_ndataValue;
			double k = p_ndataValue;
			string retStr = "";
			// Fifteen spaces then three of each suffix, so pwr 0-2 map to a space (index 12-14)
			// and pwr 3 maps to 'k' (index 15).
			string str= "               kkkMMMGGGTTT";

			try
			{
				if(n != 0)
				{
					n = System.Math.Abs(n);
					while(n > 1.0) 
					{
						n = n/10.0;
						pwr++;
					}
					while(n < 1.0) 
					{
						n *= 10.0;
						pwr--;
					} 

					// Small values index "pppnnnuuummm" from its end. Example: 0.0025 gives pwr
					// -3, index 9 'm', scaled by 1e3 to "2.5m".
					if(pwr < 0)
					{
						str = "pppnnnuuummm";
						p_sMultiplier = str.Substring(str.Length+pwr, 1);
						if(p_sMultiplier == "m") align = 3;
						if(p_sMultiplier == "u") align = 6;
						if(p_sMultiplier == "n") align = 9;
						if(p_sMultiplier == "p") align = 12;
						div = System.Math.Pow(10.0, align);
						k = k * div;
						retStr = k.ToString();
					}
					else
					{
						x = pwr;
						p_sMultiplier = str.Substring(x+12, 1);
						align = x / 3;
						align = align * 3;
						div = System.Math.Pow(10.0, align);
						k = k/div;
						// Each case yields the plain ToString text of k. Example: 2000 gives
						// (3+11)/3 = 4, k = 2, returning "2k"; 5 gives case 3 and a space
						// multiplier, so "5" is returned alone.
						switch((x+11)/3)
						{    
							case 3:
								retStr = k.ToString();
								break;
							case 4:
								retStr = string.Format(k.ToString(), "0");
								break;
							case 5:
								retStr = string.Format(k.ToString(), "0.000");
								break;
							case 6: 
								retStr = string.Format(k.ToString(), "0.000000");
								break;
							case 7:
								retStr = string.Format(k.ToString(), "0.000000000");
								break;
							case 8:
								retStr = string.Format(k.ToString(), "0.000000000000");
								break;
							default:
								break;
						}

					}
				}

				// Zero skips the scaling; it returns "0" with no suffix because p_sMultiplier
				// stays empty.
				if ( p_ndataValue == 0)
				{
					retStr = k.ToString();
				}


			}
			catch
			{
				Trace.WriteLine("\n EXCEPTION in FormatValue in ValidateUtil");
			}
			if(p_sMultiplier != " ") 
			{
				return retStr + p_sMultiplier;
			}
			else 
			{
				return retStr;
			}
		}
		#endregion

	}
}
