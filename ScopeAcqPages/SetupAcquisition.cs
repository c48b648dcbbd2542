/*
 * Runs a setup page where the user picks a waveform data source with channel, math and reference
 * radio buttons, a record length and an acquisition mode from drop-down lists, and a target file
 * path. Host code fills the lists and sets how many buttons of each kind are visible through the
 * Set and Update methods, and reads the choices back through the Get methods. User changes go out
 * through three custom events. Each event is raised by a private Fire method that wraps the value
 * in a nested EventArgs class and invokes the stored delegate. Selecting a math or reference
 * source disables the acquisition-mode list.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace ScopeAcqPages
{
	public class SetupAcquisition : System.Windows.Forms.UserControl
	{
	
		/// <summary>
		/// All radio buttons sit in the same group box, so checking one automatically unchecks the
		/// others and raises CheckedChanged on both buttons.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.ComboBox m_RecLength;
		private System.Windows.Forms.ComboBox m_AcqMode;
		private System.Windows.Forms.SaveFileDialog m_SaveFileDialog;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.RadioButton m_Math1;
		private System.Windows.Forms.RadioButton m_Math2;
		private System.Windows.Forms.RadioButton m_Math3;
		private System.Windows.Forms.RadioButton m_Math4;
		private System.Windows.Forms.RadioButton m_Ch1;
		private System.Windows.Forms.RadioButton m_Ch2;
		private System.Windows.Forms.RadioButton m_Ref1;
		private System.Windows.Forms.RadioButton m_Ref2;
		private System.Windows.Forms.RadioButton m_Ref3;
		private System.Windows.Forms.RadioButton m_Ref4;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RadioButton m_Ch3;
		private System.Windows.Forms.RadioButton m_Ch4;
		private System.Windows.Forms.Button Browse;
		private System.Windows.Forms.TextBox m_FilePath;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label AcqModeNotes;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.Label ResourceName;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Delegate stores behind the public events; each is null until something subscribes, and
		/// the Fire methods invoke them directly.
		/// </summary>
		private DataSourceHandler m_DataSourceEvent;
		private AcqModeHandler m_AcqModeEvent;
		private RecLengthHandler m_RecLengthEvent;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Shared by SetDataSource, the radio handlers and GetDataSource; it stays empty at start
		/// although CH1 shows checked, because InitializeComponent sets CH1's Checked before wiring
		/// its handler.
		/// </summary>
		private string m_sDataSource = string.Empty;
		/// <summary>
		/// Source names by slot: 0-3 channels, 4-7 math, 8-11 reference; each radio handler reads
		/// its own fixed slot.
		/// </summary>
		private string[] m_aDataSource = new string[12];
		/// <summary>
		/// Prefix that SetResourceName puts before the instrument name.
		/// </summary>
		private string m_sResName = "Specify details for the selected oscilloscope--";
		/// <summary>
		/// Note texts that m_AcqMode_SelectedIndexChanged swaps into AcqModeNotes according to the
		/// selected mode.
		/// </summary>
		private string m_sSampleNotes = string.Empty;
		private string m_sPeakDetectNotes = string.Empty;
		private string m_sEnvelopeModeNotes = string.Empty;
		private string m_sHighRes = string.Empty;
		private string m_sAverage = string.Empty;

		public SetupAcquisition()
		{
			// Must come first so the controls exist before anything below or any public setter
			// touches them.
			InitializeComponent();

			try
			{
				// One dialog is created here and reused by every Browse click.
				m_SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
				m_sSampleNotes = "Note: Sample mode - Retains one sample point per sample interval.  Useful for providing uniformly sampled data for signal processing.  Also provides highest accuracy for timing measurements.  This acquisition mode is prone to aliasing.";
				m_sPeakDetectNotes = "Note: Peak detect - Peak detect takes samples by repeatedly extracting the highest and lowest data values from two consecutive sample intervals and using them as waveform points to build the display waveform.  Peak detect provides the most value at slow sweep speeds because it enables the user to identify high frequency information without increasing the memory depth.";
				m_sEnvelopeModeNotes = "Note: Envelope Mode - Extracts the highest and lowest data values from two consecutive sample intervals over several acquisition.  It is peak detect made over multiple acquisitions.  Since it removes the timing information from the data, enveloping is not suitable for FFT analysis.";
				m_sHighRes = "Note: The Hi Res (High Resolution) mode averages all samples taken during an acquisition interval to create a record point. This average results in a higher-resolution, lower-bandwidth waveform.";
				m_sAverage = "Note: In Average mode, the oscilloscope acquires and displays a waveform record that is the average result of several acquisitions. This mode reduces random noise.";
				m_aDataSource[0] = "CH1";
				m_aDataSource[1] = "CH2";
				m_aDataSource[2] = "CH3";
				m_aDataSource[3] = "CH4";
				m_aDataSource[4] = "MATH1";
				m_aDataSource[5] = "MATH2";
				m_aDataSource[6] = "MATH3";
				m_aDataSource[7] = "MATH4";
				m_aDataSource[8] = "REF1";
				m_aDataSource[9] = "REF2";
				m_aDataSource[10] = "REF3";
				m_aDataSource[11] = "REF4";
			}
			catch{}
		}
		/// <summary>
		/// Checks the radio button whose caption name equals p_sSource and unchecks all others;
		/// matching is exact and case-sensitive, so "ch1" checks nothing.
		/// </summary>
		public void SetDataSource(string p_sSource)
		{
			try
			{
				// Stored before the buttons change, so an unmatched name such as "XYZ" is still
				// returned by GetDataSource even though no button is checked.
				m_sDataSource = p_sSource;
				// Setting Checked to true on an unchecked button raises its CheckedChanged, which
				// rewrites m_sDataSource from m_aDataSource and raises DataSourceEvent.
				if(p_sSource == "CH1")
				{
					m_Ch1.Checked = true;
				}
				else
				{
					m_Ch1.Checked = false;
				}
				if(p_sSource == "CH2")
				{
					m_Ch2.Checked = true;
				}
				else
				{
					m_Ch2.Checked = false;
				}
				if(p_sSource == "CH3")
				{
					m_Ch3.Checked = true;
				}
				else
				{
					m_Ch3.Checked = false;
				}
				if(p_sSource == "CH4")
				{
					m_Ch4.Checked = true;
				}
				else
				{
					m_Ch4.Checked = false;
				}
				if(p_sSource == "MATH1")
				{
					m_Math1.Checked = true;
				}
				else
				{
					m_Math1.Checked = false;
				}
				if(p_sSource == "MATH2")
				{
					m_Math2.Checked = true;
				}
				else
				{
					m_Math2.Checked = false;
				}
				if(p_sSource == "MATH3")
				{
					m_Math3.Checked = true;
				}
				else
				{
					m_Math3.Checked = false;
				}
				if(p_sSource == "MATH4")
				{
					m_Math4.Checked = true;
				}
				else
				{
					m_Math4.Checked = false;
				}
				if(p_sSource == "REF1")
				{
					m_Ref1.Checked = true;
				}
				else
				{
					m_Ref1.Checked = false;
				}
				if(p_sSource == "REF2")
				{
					m_Ref2.Checked = true;
				}
				else
				{
					m_Ref2.Checked = false;
				}
				if(p_sSource == "REF3")
				{
					m_Ref3.Checked = true;
				}
				else
				{
					m_Ref3.Checked = false;
				}
				if(p_sSource == "REF4")
				{
					m_Ref4.Checked = true;
				}
				else
				{
					m_Ref4.Checked = false;
				}
  
			}
			catch{}
		}

		/// <summary>
		/// Hides all four channel buttons, then shows the first p_nChNum of them; any value outside
		/// 1-4, such as 0 or 5, leaves all hidden, and a hidden button keeps its checked state.
		/// </summary>
		public void SetChannelNumber(int p_nChNum)
		{
			m_Ch1.Visible = false;
			m_Ch2.Visible = false;
			m_Ch3.Visible = false;
			m_Ch4.Visible = false;
			try
			{
				switch(p_nChNum)
				{
					case 1:
						m_Ch1.Visible = true;
						break;
					case 2:
						m_Ch1.Visible = true;
						m_Ch2.Visible = true;
						break;
					case 3:
						m_Ch1.Visible = true;
						m_Ch2.Visible = true;
						m_Ch3.Visible = true;
						break;
					case 4:
						m_Ch1.Visible = true;
						m_Ch2.Visible = true;
						m_Ch3.Visible = true;
						m_Ch4.Visible = true;
						break;
				}
			}
			catch{}
		}

		/// <summary>
		/// Same pattern as SetChannelNumber for the math buttons; values outside 1-4 leave all four
		/// hidden.
		/// </summary>
		public void SetMathNumber(int p_nMathNum)
		{
			m_Math1.Visible = false;
			m_Math2.Visible = false;
			m_Math3.Visible = false;
			m_Math4.Visible = false;
			try
			{
				switch(p_nMathNum)
				{
					case 1:
						m_Math1.Visible =true;
						break;
					case 2:
						m_Math1.Visible =true;
						m_Math2.Visible =true;
						break;
					case 3:
						m_Math1.Visible =true;
						m_Math2.Visible =true;
						m_Math3.Visible =true;
						break;
					case 4:
						m_Math1.Visible =true;
						m_Math2.Visible =true;
						m_Math3.Visible =true;
						m_Math4.Visible =true;
						break;
				}
			}
			catch{}
		}

		/// <summary>
		/// Same pattern for the reference buttons; values outside 1-4 leave all four hidden.
		/// </summary>
		public void SetRefNumber(int p_nRefNum)
		{
			m_Ref1.Visible = false;
			m_Ref2.Visible = false;
			m_Ref3.Visible = false;
			m_Ref4.Visible = false;
			try
			{
				switch(p_nRefNum)
				{
					case 1:
						m_Ref1.Visible = true;
						break;
					case 2:
						m_Ref1.Visible = true;
						m_Ref2.Visible = true;
						break;
					case 3:
						m_Ref1.Visible = true;
						m_Ref2.Visible = true;
						m_Ref3.Visible = true;
						break;
					case 4:
						m_Ref1.Visible = true;
						m_Ref2.Visible = true;
						m_Ref3.Visible = true;
						m_Ref4.Visible = true;
						break;
				}
			}
			catch{}
		}

		/// <summary>
		/// Replaces the record-length choices with the given items, in list order.
		/// </summary>
		public void UpdateRecordLength(ArrayList p_aRecLengthOpt)
		{
			try
			{
				// An empty list returns before Clear, so the previous choices stay; a null list
				// throws here, and the catch also leaves them unchanged.
				if(p_aRecLengthOpt.Count == 0)
				{
					return;
				}  
				m_RecLength.Items.Clear();

				for(int nIndex=0; nIndex < p_aRecLengthOpt.Count; nIndex++)
				{
					m_RecLength.Items.Add(p_aRecLengthOpt[nIndex]);
				
				}
  
			}
			catch{}
		}

		/// <summary>
		/// Replaces the acquisition-mode choices; the note text only changes for items whose text
		/// is exactly SAMPLE, ENVELOPE, PEAKDETECT, HIRES or AVERAGE.
		/// </summary>
		public void UpdateAcquisitionMode(ArrayList p_aAcqMode)
		{
			try
			{
				// As with record length, an empty or null list keeps the current items.
				if(p_aAcqMode.Count == 0)
				{
					return;
				}  
				m_AcqMode.Items.Clear();

				for(int nIndex=0; nIndex < p_aAcqMode.Count; nIndex++)
				{
					m_AcqMode.Items.Add(p_aAcqMode[nIndex]);
				
				}
  
			}
			catch{}
		}

		/// <summary>
		/// On a drop-down-list combo, setting Text selects the matching item; when that changes the
		/// selection, m_RecLength_SelectedIndexChanged runs and raises RecLengthEvent.
		/// </summary>
		public void SetRecordlength(string p_sRecLength)
		{
			try
			{
				m_RecLength.Text = p_sRecLength;
			}
			catch{}
		}

		/// <summary>
		/// Selecting a different item this way runs m_AcqMode_SelectedIndexChanged, updating the
		/// note and raising AcqModeEvent.
		/// </summary>
		public void SetAcquisitionMode(string p_sAcquisitionMode)
		{
			try
			{
				m_AcqMode.Text = p_sAcquisitionMode;
			}
			catch{}
		}

		/// <summary>
		/// For input "DEV1" the label reads the prefix, one space, then "DEV1".
		/// </summary>
		public void SetResourceName(string p_sResName)
		{
			try
			{
				ResourceName.Text = m_sResName + " " + p_sResName;
			}
			catch{}
		}

		/// <summary>
		/// Parses the selected text as a 32-bit integer and widens it to long; an empty selection
		/// gives 0.
		/// </summary>
		public long GetRecordlength()
		{
			long nRetVal = 0;
			string sRecLength = string.Empty;
			try
			{
				sRecLength = m_RecLength.Text;
				if(sRecLength != string.Empty)
				{
					// "10000" gives 10000; non-numeric text, or "5000000000" which exceeds the
					// Int32 range, throws, and the catch leaves the result at 0.
					nRetVal = Convert.ToInt32(sRecLength);
				}
			}
			catch{}
			return nRetVal;
		}

		/// <summary>
		/// Returns the selected mode's text, or empty when nothing is selected.
		/// </summary>
		public string GetAcquisitionMode()
		{
			string sRetVal = string.Empty;
			try
			{
				sRetVal = m_AcqMode.Text;
			}
			catch{}
			return sRetVal;
		}

		public void SetFilePath(string p_sFilePath)
		{
			try
			{
				m_FilePath.Text = p_sFilePath;
			}
			catch{}
		}

		/// <summary>
		/// Returns whatever is in the text box, typed or chosen through Browse; no path checks are
		/// made.
		/// </summary>
		public string GetFilePath()
		{
			string sRetVal = string.Empty;
			try
			{
				sRetVal = m_FilePath.Text;
			}
			catch{}
			return sRetVal;
		}

		/// <summary>
		/// Disposes the component container only on an explicit dispose, then lets the base control
		/// release the child controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SetupAcquisition));
			this.m_RecLength = new System.Windows.Forms.ComboBox();
			this.m_AcqMode = new System.Windows.Forms.ComboBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.button3 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.m_Ch4 = new System.Windows.Forms.RadioButton();
			this.m_Math1 = new System.Windows.Forms.RadioButton();
			this.m_Math2 = new System.Windows.Forms.RadioButton();
			this.m_Math3 = new System.Windows.Forms.RadioButton();
			this.m_Math4 = new System.Windows.Forms.RadioButton();
			this.m_Ch1 = new System.Windows.Forms.RadioButton();
			this.m_Ch2 = new System.Windows.Forms.RadioButton();
			this.m_Ch3 = new System.Windows.Forms.RadioButton();
			this.m_Ref1 = new System.Windows.Forms.RadioButton();
			this.m_Ref2 = new System.Windows.Forms.RadioButton();
			this.m_Ref3 = new System.Windows.Forms.RadioButton();
			this.m_Ref4 = new System.Windows.Forms.RadioButton();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.Browse = new System.Windows.Forms.Button();
			this.m_FilePath = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.AcqModeNotes = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.ResourceName = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.groupBox3.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_RecLength
			// 
			this.m_RecLength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_RecLength.Location = new System.Drawing.Point(8, 16);
			this.m_RecLength.Name = "m_RecLength";
			this.m_RecLength.Size = new System.Drawing.Size(200, 21);
			this.m_RecLength.TabIndex = 2;
			this.m_RecLength.SelectedIndexChanged += new System.EventHandler(this.m_RecLength_SelectedIndexChanged);
			// 
			// m_AcqMode
			// 
			this.m_AcqMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_AcqMode.Location = new System.Drawing.Point(8, 16);
			this.m_AcqMode.Name = "m_AcqMode";
			this.m_AcqMode.Size = new System.Drawing.Size(200, 21);
			this.m_AcqMode.TabIndex = 3;
			this.m_AcqMode.SelectedIndexChanged += new System.EventHandler(this.m_AcqMode_SelectedIndexChanged);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.m_RecLength);
			this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox3.Location = new System.Drawing.Point(296, 72);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(216, 48);
			this.groupBox3.TabIndex = 30;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Record length";
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(230)), ((System.Byte)(253)));
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.label3.Location = new System.Drawing.Point(24, 336);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(488, 40);
			this.label3.TabIndex = 30;
			this.label3.Text = "Note: Click Next to acquire and preview the data. Click Back to disconnect the s" +
				"elected instrument and select another instrument from the list. ";
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.button3);
			this.groupBox6.Controls.Add(this.button2);
			this.groupBox6.Controls.Add(this.button1);
			this.groupBox6.Controls.Add(this.m_Ch4);
			this.groupBox6.Controls.Add(this.m_Math1);
			this.groupBox6.Controls.Add(this.m_Math2);
			this.groupBox6.Controls.Add(this.m_Math3);
			this.groupBox6.Controls.Add(this.m_Math4);
			this.groupBox6.Controls.Add(this.m_Ch1);
			this.groupBox6.Controls.Add(this.m_Ch2);
			this.groupBox6.Controls.Add(this.m_Ch3);
			this.groupBox6.Controls.Add(this.m_Ref1);
			this.groupBox6.Controls.Add(this.m_Ref2);
			this.groupBox6.Controls.Add(this.m_Ref3);
			this.groupBox6.Controls.Add(this.m_Ref4);
			this.groupBox6.Controls.Add(this.label7);
			this.groupBox6.Controls.Add(this.label8);
			this.groupBox6.Controls.Add(this.label9);
			this.groupBox6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox6.Location = new System.Drawing.Point(24, 72);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(264, 232);
			this.groupBox6.TabIndex = 1;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Data Source";
			this.groupBox6.Enter += new System.EventHandler(this.groupBox6_Enter);
			// 
			// button3
			// 
			this.button3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.button3.Enabled = false;
			this.button3.Location = new System.Drawing.Point(176, 72);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(1, 128);
			this.button3.TabIndex = 24;
			// 
			// button2
			// 
			this.button2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.button2.Enabled = false;
			this.button2.Location = new System.Drawing.Point(88, 72);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(1, 128);
			this.button2.TabIndex = 23;
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.SystemColors.GrayText;
			this.button1.Enabled = false;
			this.button1.Location = new System.Drawing.Point(14, 56);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(236, 2);
			this.button1.TabIndex = 22;
			// 
			// m_Ch4
			// 
			this.m_Ch4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.m_Ch4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.m_Ch4.Location = new System.Drawing.Point(16, 168);
			this.m_Ch4.Name = "m_Ch4";
			this.m_Ch4.Size = new System.Drawing.Size(64, 32);
			this.m_Ch4.TabIndex = 21;
			this.m_Ch4.Text = "CH4";
			this.m_Ch4.CheckedChanged += new System.EventHandler(this.m_Ch4_CheckedChanged);
			// 
			// m_Math1
			// 
			this.m_Math1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.m_Math1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.m_Math1.Location = new System.Drawing.Point(104, 72);
			this.m_Math1.Name = "m_Math1";
			this.m_Math1.Size = new System.Drawing.Size(64, 32);
			this.m_Math1.TabIndex = 13;
			this.m_Math1.Text = "Math1";
			this.m_Math1.CheckedChanged += new System.EventHandler(this.m_Math1_CheckedChanged);
			// 
			// m_Math2
			// 
			this.m_Math2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.m_Math2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.m_Math2.Location = new System.Drawing.Point(104, 104);
			this.m_Math2.Name = "m_Math2";
			this.m_Math2.Size = new System.Drawing.Size(64, 32);
			this.m_Math2.TabIndex = 14;
			this.m_Math2.Text = "Math2";
			this.m_Math2.CheckedChanged += new System.EventHandler(this.m_Math2_CheckedChanged);
			// 
			// m_Math3
			// 
			this.m_Math3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.m_Math3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.m_Math3.Location = new System.Drawing.Point(104, 136);
			this.m_Math3.Name = "m_Math3";
			this.m_Math3.Size = new System.Drawing.Size(64, 32);
			this.m_Math3.TabIndex = 15;
			this.m_Math3.Text = "Math3";
			this.m_Math3.CheckedChanged += new System.EventHandler(this.m_Math3_CheckedChanged);
			// 
			// m_Math4
			// 
			this.m_Math4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.m_Math4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.m_Math4.Location = new System.Drawing.Point(104, 168);
			this.m_Math4.Name = "m_Math4";
			this.m_Math4.Size = new System.Drawing.Size(64, 32);
			this.m_Math4.TabIndex = 16;
			this.m_Math4.Text = "Math4";
			this.m_Math4.CheckedChanged += new System.EventHandler(this.m_Math4_CheckedChanged);
			// 
			// m_Ch1
			// 
			this.m_Ch1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.m_Ch1.Checked = true;
			this.m_Ch1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.m_Ch1.Location = new System.Drawing.Point(16, 72);
			this.m_Ch1.Name = "m_Ch1";
			this.m_Ch1.Size = new System.Drawing.Size(64, 32);
			this.m_Ch1.TabIndex = 9;
			this.m_Ch1.TabStop = true;
			this.m_Ch1.Text = "CH1";
			this.m_Ch1.CheckedChanged += new System.EventHandler(this.m_Ch1_CheckedChanged);
			// 
			// m_Ch2
			// 
			this.m_Ch2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.m_Ch2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.m_Ch2.Location = new System.Drawing.Point(16, 104);
			this.m_Ch2.Name = "m_Ch2";
			this.m_Ch2.Size = new System.Drawing.Size(64, 32);
			this.m_Ch2.TabIndex = 10;
			this.m_Ch2.Text = "CH2";
			this.m_Ch2.CheckedChanged += new System.EventHandler(this.m_Ch2_CheckedChanged);
			// 
			// m_Ch3
			// 
			this.m_Ch3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.m_Ch3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.m_Ch3.Location = new System.Drawing.Point(16, 136);
			this.m_Ch3.Name = "m_Ch3";
			this.m_Ch3.Size = new System.Drawing.Size(64, 32);
			this.m_Ch3.TabIndex = 12;
			this.m_Ch3.Text = "CH3";
			this.m_Ch3.CheckedChanged += new System.EventHandler(this.m_Ch3_CheckedChanged);
			// 
			// m_Ref1
			// 
			this.m_Ref1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.m_Ref1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.m_Ref1.Location = new System.Drawing.Point(192, 72);
			this.m_Ref1.Name = "m_Ref1";
			this.m_Ref1.Size = new System.Drawing.Size(64, 32);
			this.m_Ref1.TabIndex = 17;
			this.m_Ref1.Text = "Ref1";
			this.m_Ref1.CheckedChanged += new System.EventHandler(this.m_Ref1_CheckedChanged);
			// 
			// m_Ref2
			// 
			this.m_Ref2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.m_Ref2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.m_Ref2.Location = new System.Drawing.Point(192, 104);
			this.m_Ref2.Name = "m_Ref2";
			this.m_Ref2.Size = new System.Drawing.Size(64, 32);
			this.m_Ref2.TabIndex = 18;
			this.m_Ref2.Text = "Ref2";
			this.m_Ref2.CheckedChanged += new System.EventHandler(this.m_Ref2_CheckedChanged);
			// 
			// m_Ref3
			// 
			this.m_Ref3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.m_Ref3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.m_Ref3.Location = new System.Drawing.Point(192, 136);
			this.m_Ref3.Name = "m_Ref3";
			this.m_Ref3.Size = new System.Drawing.Size(64, 32);
			this.m_Ref3.TabIndex = 19;
			this.m_Ref3.Text = "Ref3";
			this.m_Ref3.CheckedChanged += new System.EventHandler(this.m_Ref3_CheckedChanged);
			// 
			// m_Ref4
			// 
			this.m_Ref4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.m_Ref4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.m_Ref4.Location = new System.Drawing.Point(192, 168);
			this.m_Ref4.Name = "m_Ref4";
			this.m_Ref4.Size = new System.Drawing.Size(64, 32);
			this.m_Ref4.TabIndex = 20;
			this.m_Ref4.Text = "Ref4";
			this.m_Ref4.CheckedChanged += new System.EventHandler(this.m_Ref4_CheckedChanged);
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.label7.Location = new System.Drawing.Point(16, 32);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(72, 16);
			this.label7.TabIndex = 6;
			this.label7.Text = "Channel";
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.label8.Location = new System.Drawing.Point(104, 32);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(72, 20);
			this.label8.TabIndex = 7;
			this.label8.Text = "Math";
			// 
			// label9
			// 
			this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.label9.Location = new System.Drawing.Point(184, 32);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(64, 16);
			this.label9.TabIndex = 8;
			this.label9.Text = "Reference";
			// 
			// Browse
			// 
			this.Browse.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(187)), ((System.Byte)(225)));
			this.Browse.Location = new System.Drawing.Point(408, 416);
			this.Browse.Name = "Browse";
			this.Browse.Size = new System.Drawing.Size(88, 24);
			this.Browse.TabIndex = 5;
			this.Browse.Text = "&Browse...";
			this.Browse.Click += new System.EventHandler(this.Browse_Click);
			// 
			// m_FilePath
			// 
			this.m_FilePath.Location = new System.Drawing.Point(136, 416);
			this.m_FilePath.Name = "m_FilePath";
			this.m_FilePath.Size = new System.Drawing.Size(264, 20);
			this.m_FilePath.TabIndex = 0;
			this.m_FilePath.Text = "";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(32, 414);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(88, 22);
			this.label6.TabIndex = 3;
			this.label6.Text = "Target File Path:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point(24, 384);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(488, 72);
			this.groupBox2.TabIndex = 32;
			this.groupBox2.TabStop = false;
			// 
			// AcqModeNotes
			// 
			this.AcqModeNotes.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(230)), ((System.Byte)(253)));
			this.AcqModeNotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.AcqModeNotes.Location = new System.Drawing.Point(8, 48);
			this.AcqModeNotes.Name = "AcqModeNotes";
			this.AcqModeNotes.Size = new System.Drawing.Size(200, 120);
			this.AcqModeNotes.TabIndex = 33;
			this.AcqModeNotes.Text = "Retains one sample point per sample interval.  Useful for providing uniformly sam" +
				"pled data for signal processing.  Also provides highest accuracy for timing measu" +
				"rements.  Drawback is, it is prone to aliasing.";
			this.AcqModeNotes.Click += new System.EventHandler(this.label4_Click);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.AcqModeNotes);
			this.groupBox4.Controls.Add(this.m_AcqMode);
			this.groupBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox4.Location = new System.Drawing.Point(296, 128);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(216, 176);
			this.groupBox4.TabIndex = 31;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Acquisition Mode";
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panel1.Controls.Add(this.ResourceName);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.pictureBox3);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(528, 48);
			this.panel1.TabIndex = 33;
			// 
			// ResourceName
			// 
			this.ResourceName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.ResourceName.Location = new System.Drawing.Point(48, 28);
			this.ResourceName.Name = "ResourceName";
			this.ResourceName.Size = new System.Drawing.Size(360, 16);
			this.ResourceName.TabIndex = 6;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(14, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(328, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "Set Up Acquisition";
			// 
			// pictureBox3
			// 
			this.pictureBox3.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.pictureBox3.Dock = System.Windows.Forms.DockStyle.Right;
			this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
			this.pictureBox3.Location = new System.Drawing.Point(428, 0);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(100, 48);
			this.pictureBox3.TabIndex = 7;
			this.pictureBox3.TabStop = false;
			// 
			// SetupAcquisition
			// 
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.Browse);
			this.Controls.Add(this.groupBox6);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.m_FilePath);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.groupBox3);
			this.Name = "SetupAcquisition";
			this.Size = new System.Drawing.Size(528, 480);
			this.groupBox3.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Shows the save dialog and copies the chosen name into the path box; cancelling leaves
		/// the box unchanged.
		/// </summary>
		private void Browse_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Two filter entries: the three listed extensions together, or all files.
				m_SaveFileDialog.Filter = "Awg Files(*.wfm;*.pat;*.tfw)|*.wfm;*.pat;*.tfw|All files (*.*)|*.*";

				if(m_SaveFileDialog.ShowDialog() == DialogResult.OK)
				{
					m_FilePath.Text = m_SaveFileDialog.FileName;
				}
			}
			catch{}
		}

		private void groupBox6_Enter(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Acts only when the button becomes checked; the uncheck event from the previously
		/// selected button does nothing for channel buttons, so the acquisition-mode list's enabled
		/// state is not changed here.
		/// </summary>
		private void m_Ch1_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(m_Ch1.Checked)
				{
					m_sDataSource = m_aDataSource[0];
					FireDataSourceChange();				
				}
			}
			catch{}
		}

		private void m_Ch2_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(m_Ch2.Checked)
				{
					m_sDataSource = m_aDataSource[1];
					FireDataSourceChange();
				}
			}
			catch{}
		}

		private void m_Ch3_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(m_Ch3.Checked)
				{
					m_sDataSource = m_aDataSource[2];
					FireDataSourceChange();
				}
			}
			catch{}
		}

		private void m_Ch4_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(m_Ch4.Checked)
				{
					m_sDataSource = m_aDataSource[3];
					FireDataSourceChange();
				}
			}
			catch{}
		}

		/// <summary>
		/// Disables the mode list while this source is checked and re-enables it when the check
		/// moves away; moving between two math or reference buttons fires one enable and one
		/// disable, so the final state depends on which event runs last.
		/// </summary>
		private void m_Math1_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(m_Math1.Checked)
				{
					m_sDataSource = m_aDataSource[4];
					FireDataSourceChange();
					m_AcqMode.Enabled = false;
				}
				else
				{
					m_AcqMode.Enabled = true;
				}
			}
			catch{}
		}

		private void m_Math2_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(m_Math2.Checked)
				{
					m_sDataSource = m_aDataSource[5];
					FireDataSourceChange();
					m_AcqMode.Enabled = false;
				}
				else
				{
					m_AcqMode.Enabled = true;
				}
			}
			catch{}
		}

		private void m_Math3_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(m_Math3.Checked)
				{
					m_sDataSource = m_aDataSource[6];
					FireDataSourceChange();
					m_AcqMode.Enabled = false;
				}
				else
				{
					m_AcqMode.Enabled = true;
				}
			}
			catch{}
		}

		private void m_Math4_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(m_Math4.Checked)
				{
					m_sDataSource = m_aDataSource[7];
					FireDataSourceChange();
					m_AcqMode.Enabled = false;
				}
				else
				{
					m_AcqMode.Enabled = true;
				}
			}
			catch{}
		}

		/// <summary>
		/// Reference sources follow the same enable and disable rule as the math sources.
		/// </summary>
		private void m_Ref1_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(m_Ref1.Checked)
				{
					m_sDataSource = m_aDataSource[8];
					FireDataSourceChange();
					m_AcqMode.Enabled = false;
				}
				else
				{
					m_AcqMode.Enabled = true;
				}
			}
			catch{}
		}

		private void m_Ref2_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(m_Ref2.Checked)
				{
					m_sDataSource = m_aDataSource[9];
					FireDataSourceChange();
					m_AcqMode.Enabled = false;
				}
				else
				{
					m_AcqMode.Enabled = true;
				}
			}
			catch{}
		}

		private void m_Ref3_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(m_Ref3.Checked)
				{
					m_sDataSource = m_aDataSource[10];
					FireDataSourceChange();
					m_AcqMode.Enabled = false;
				}
				else
				{
					m_AcqMode.Enabled = true;
				}
			}
			catch{}
		}

		private void m_Ref4_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(m_Ref4.Checked)
				{
					m_sDataSource = m_aDataSource[11];
					FireDataSourceChange();
					m_AcqMode.Enabled = false;
				}
				else
				{
					m_AcqMode.Enabled = true;
				}
			}
			catch{}
		}
		/// <summary>
		/// Returns the last stored name, which may be empty at start or an unmatched string passed
		/// to SetDataSource.
		/// </summary>
		public string GetDataSource()
		{
			return m_sDataSource;
		}

		/// <summary>
		/// Maps the selected text to its note; any other text leaves the previous note showing.
		/// </summary>
		private void m_AcqMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(m_AcqMode.Text == "SAMPLE")
			{
				AcqModeNotes.Text = m_sSampleNotes;
			}
			else if(m_AcqMode.Text == "ENVELOPE")
			{
				AcqModeNotes.Text = m_sEnvelopeModeNotes;
			}
			else if(m_AcqMode.Text == "PEAKDETECT")
			{
				AcqModeNotes.Text = m_sPeakDetectNotes;
			}
			else if(m_AcqMode.Text == "HIRES")
			{
				AcqModeNotes.Text = m_sHighRes;
			}
			else if(m_AcqMode.Text == "AVERAGE")
			{
				AcqModeNotes.Text = m_sAverage;
			}
			// Raised on every selection change, including those caused by SetAcquisitionMode and
			// by the first item selected after the list is refilled.
			FireAcqModeChange(m_AcqMode.Text);
		}
		/// <summary>
		/// Wraps the current m_sDataSource, not a parameter, so callers must store the new name
		/// first.
		/// </summary>
		private void FireDataSourceChange()
		{
			try
			{
				DataSourceHandlerArgs m_DataSourceArgs = new DataSourceHandlerArgs(m_sDataSource);
				// With no subscriber the delegate is null and this call throws; the catch swallows
				// it, so firing with no listeners has no effect.
				m_DataSourceEvent(this,m_DataSourceArgs);
			}
			catch{}
		}
		/// <summary>
		/// Same null-delegate behaviour as FireDataSourceChange.
		/// </summary>
		private void FireAcqModeChange(string p_sAcqMode)
		{
			try
			{
				AcqModeHandlerArgs m_AcqModeArgs = new AcqModeHandlerArgs(p_sAcqMode);
				m_AcqModeEvent(this,m_AcqModeArgs);
			}
			catch{}

		}
		/// <summary>
		/// Called only from the record-length selection handler.
		/// </summary>
		private void FireRecLengthChange(long p_nRecLength)
		{
			try
			{
				RecLengthHandlerArgs m_RecLengthArgs = new RecLengthHandlerArgs(p_nRecLength);
				m_RecLengthEvent(this,m_RecLengthArgs);
			}
			catch{}

		}

		#region Implement Events
		/// <summary>
		/// An event that is fired when the Acquisition mode is changed.
		/// </summary>
		public event AcqModeHandler AcqModeEvent
		{
			// Adds and removes handlers on the private delegate, which the Fire methods invoke.
			add {m_AcqModeEvent += value;}
			remove {m_AcqModeEvent -= value;}

		}
		/// <summary>
		/// An event that is fired when the data source is changed
		/// </summary>
		public event DataSourceHandler DataSourceEvent
		{
			add {m_DataSourceEvent += value;}
			remove {m_DataSourceEvent -= value;}
		}
		/// <summary>
		/// An event that is fired when the record length is changed
		/// </summary>
		public event RecLengthHandler RecLengthEvent
		{
			add {m_RecLengthEvent += value;}
			remove {m_RecLengthEvent -= value;}
		}
		#endregion

		#region Implement Event Handlers
		/// <summary>
		/// An event handler for the AcqModeEvent.
		/// </summary>
		public delegate void AcqModeHandler(object sender, AcqModeHandlerArgs e);
		/// <summary>
		/// An event handler for the DataSourceEvent.
		/// </summary>
		public delegate void DataSourceHandler(object sender, DataSourceHandlerArgs e);
		/// <summary>
		/// An event handler for the RecLengthEvent.
		/// </summary>
		public delegate void RecLengthHandler(object sender, RecLengthHandlerArgs e);

		#endregion

		#region Implement AcqModeHandlerArgs
		/// <summary>
		/// Class to wrap the acquisition mode as a custom event argument.
		/// </summary>
		public class AcqModeHandlerArgs : System.EventArgs
		{
			/// <summary>
			/// One args object is passed to every subscriber, and the property setter lets a
			/// handler change the value that later handlers see.
			/// </summary>
			private string m_sAcqMode = string.Empty;

			/// <summary>
			/// Contructor to initialize the class.
			/// </summary>
			/// <param name="p_sAcqMode">Acquisition Mode.</param>
			public AcqModeHandlerArgs(string p_sAcqMode)
			{
				m_sAcqMode = p_sAcqMode;
			}
			/// <summary>
			/// Property to set and get "Acquisistion Mode Change" event arguments.
			/// </summary>
			public string AcqModeEvent
			{
				get
				{
					return m_sAcqMode;
				}
				set
				{
					m_sAcqMode = value;
				}
			}
		}
		#endregion

		#region Implement DataSourceHandlerArgs
		/// <summary>
		/// Class to wrap the Data Sourceas a custom event argument.
		/// </summary>
		public class DataSourceHandlerArgs : System.EventArgs
		{
			/// <summary>
			/// Holds the source name, such as "MATH2", exactly as taken from m_sDataSource.
			/// </summary>
			private string m_sDataSource = string.Empty;
			/// <summary>
			/// Contructor to initialize the class.
			/// </summary>
			/// <param name="p_sDataSource">Data Source.</param>
			public DataSourceHandlerArgs(string p_sDataSource)
			{
				m_sDataSource = p_sDataSource;
			}
			/// <summary>
			/// Property to set and get "Data Source Change" event arguments.
			/// </summary>
			public string DataSourceEvent
			{
				get
				{
					return m_sDataSource;
				}
				set
				{
					m_sDataSource = value;
				}
			}
		}
		#endregion

		#region Implement RecLengthHandlerArgs
		/// <summary>
		/// Class to wrap the Rec Lengthas a custom event argument.
		/// </summary>
		public class RecLengthHandlerArgs : System.EventArgs
		{
			/// <summary>
			/// Values from this control come from a 32-bit parse, so they never exceed the Int32
			/// range.
			/// </summary>
			private long m_nRecLength = 0;
			/// <summary>
			/// Contructor to initialize the class.
			/// </summary>
			/// <param name="p_nRecLength">Record Length.</param>
			public RecLengthHandlerArgs(long p_nRecLength)
			{
				m_nRecLength = p_nRecLength;
			}
			/// <summary>
			/// Property to set and get "Record Length Change" event arguments.
			/// </summary>
			public long RecLengthEvent
			{
				get
				{
					return m_nRecLength;
				}
				set
				{
					m_nRecLength = value;
				}
			}
		}
		#endregion


		/// <summary>
		/// Raises RecLengthEvent only when the selected text parses; an unparsable item skips the
		/// event silently.
		/// </summary>
		private void m_RecLength_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			long nRecLength=0;
			try
			{
				nRecLength = Convert.ToInt32(m_RecLength.Text);
				FireRecLengthChange(nRecLength);
			}
			catch{}
		}

		private void label4_Click(object sender, System.EventArgs e)
		{
		
		}

	}
}
