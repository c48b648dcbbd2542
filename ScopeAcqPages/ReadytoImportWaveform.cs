/*
 * Wizard page that keeps a private copy of a waveform, shows it in an ArbPreview and lets the user
 * circularly shift its samples left or right before import. SetPreviewData must be called first:
 * it fills m_WfmData, which the rotate methods then shift in place and GetWaveformData hands back.
 * The shift count lives in m_nRotatePoint and can change in three ways: keystrokes in the count
 * box, leaving that box empty, or a SetRotatePoint call. The radio buttons choose the direction.
 * The wizard reads the count, direction, new-window choice and data through the getters, and sets
 * the file path and size labels for display.
 */
namespace ScopeAcqPages
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
    using System.Resources;
	using System.IO;


	/// <summary>
	/// Wizard page that previews the waveform before it is imported.
	/// </summary>
	public class ReadytoImportWaveform : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Stays null until SetPreviewData runs; rotation changes it in place, so later
		/// GetWaveformData calls return the shifted order.
		/// </summary>
		private double [] m_WfmData;							//Temp variable to hold waveform data for user specification
		/// <summary>
		/// The key press handler rejects a typed count that would exceed this value.
		/// </summary>
		private const int MAX_ROTATE_POINT = 1000;				//Point that can be rotated at any point	
		/// <summary>
		/// ROTATE_RIGHT and ROTATE_LEFT are the values GetRotateState returns and SetRotateState
		/// accepts.
		/// </summary>
		private const int ROTATE_RIGHT = 0;
		private const int ROTATE_LEFT = 1;
		/// <summary>
		/// Number of one-sample shifts each Rotate click performs; it starts at 50 to match the
		/// count box's initial text.
		/// </summary>
		private int m_nRotatePoint = 50;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox m_NoPoints;
		private System.Windows.Forms.Button Rotate;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton Rotate_Left;
		private System.Windows.Forms.RadioButton Rotate_Right;
		private System.Windows.Forms.Panel panel1;
		private PreviewComponent.ArbPreview arbPreview1;
		private System.Windows.Forms.CheckBox m_OpenNewWindow;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label FilePathLabel;
		private System.Windows.Forms.Label FileSizeLabel;
		private System.Windows.Forms.Label FilePath;
		private System.Windows.Forms.Label FileSize;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region "--------------------- Constructors and Destructors ------------------"
		/// <summary>
		/// Constructor
		/// </summary>
		public ReadytoImportWaveform()
		{			
			InitializeComponent();
		}
		/// <summary>
		/// Override dispose method
		/// </summary>
		/// <param name="disposing"></param>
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
		#endregion

		#region "--------------------- Public Member functions ------------------------"
		/// <summary>
		/// This function is used to set the user specified waveform data into the temporary
		/// data stored in the class variables
		/// </summary>
		/// <param name="p_nWfmData"></param>
		public void SetPreviewData(params double[] p_nWfmData)
		{
			int nSize = 0;
			try
			{				
				// A null argument throws here and is caught below, so the call changes nothing.
				nSize = p_nWfmData.GetLength(0);
				// An empty array returns before any state changes, so earlier data and the preview
				// stay as they were.
				if(nSize <= 0)
					return;

				// The data is copied so that rotating never alters the caller's array.
				m_WfmData = new double[nSize];
				p_nWfmData.CopyTo(m_WfmData, 0);				

				//Assign the parent
				arbPreview1.SetParent(this);
				// The preview is given the same m_WfmData reference that the rotate methods pass
				// again after shifting.
				arbPreview1.SetDataValue(m_WfmData);
				//Set the waveform data onto the preview
				arbPreview1.LoadWaveForm();
				//Set invalidate so that user can see
				arbPreview1.SetCursorShade(false);
				arbPreview1.Invalidate();
			}
			catch 
			{				
			}
		}
		#endregion

		#region "--------------------- Designer generated code --------------------------"
		private void InitializeComponent()
		{
            ResourceManager resources = new ResourceManager(typeof(ReadytoImportWaveform));
         
            this.m_OpenNewWindow = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.m_NoPoints = new System.Windows.Forms.TextBox();
            this.Rotate = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.Rotate_Left = new System.Windows.Forms.RadioButton();
            this.Rotate_Right = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.arbPreview1 = new PreviewComponent.ArbPreview();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.FileSize = new System.Windows.Forms.Label();
            this.FilePath = new System.Windows.Forms.Label();
            this.FileSizeLabel = new System.Windows.Forms.Label();
            this.FilePathLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_OpenNewWindow
            // 
            this.m_OpenNewWindow.Checked = true;
            this.m_OpenNewWindow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_OpenNewWindow.Location = new System.Drawing.Point(24, 320);
            this.m_OpenNewWindow.Name = "m_OpenNewWindow";
            this.m_OpenNewWindow.Size = new System.Drawing.Size(280, 16);
            this.m_OpenNewWindow.TabIndex = 5;
            this.m_OpenNewWindow.Text = "Open the waveform in new window";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label3.Location = new System.Drawing.Point(8, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(136, 16);
            this.label3.TabIndex = 6;
            this.label3.Text = "Enter Number of Points:";
            // 
            // m_NoPoints
            // 
            this.m_NoPoints.Location = new System.Drawing.Point(176, 16);
            this.m_NoPoints.Name = "m_NoPoints";
            this.m_NoPoints.Size = new System.Drawing.Size(80, 20);
            this.m_NoPoints.TabIndex = 7;
            this.m_NoPoints.TabStop = false;
            this.m_NoPoints.Text = "50";
            this.m_NoPoints.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_NoPoints_KeyPress);
            this.m_NoPoints.Leave += new System.EventHandler(this.m_NoPoints_Leave);
            // 
            // Rotate
            // 
            this.Rotate.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(187)), ((System.Byte)(225)));
            this.Rotate.Location = new System.Drawing.Point(360, 16);
            this.Rotate.Name = "Rotate";
            this.Rotate.Size = new System.Drawing.Size(88, 27);
            this.Rotate.TabIndex = 8;
            this.Rotate.Text = "&Rotate";
            this.Rotate.Click += new System.EventHandler(this.Rotate_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.Rotate_Left);
            this.groupBox2.Controls.Add(this.Rotate_Right);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.m_NoPoints);
            this.groupBox2.Controls.Add(this.Rotate);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.groupBox2.Location = new System.Drawing.Point(24, 208);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(488, 104);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Rotate Waveform";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(230)), ((System.Byte)(253)));
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label2.Location = new System.Drawing.Point(8, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(472, 40);
            this.label2.TabIndex = 32;
            this.label2.Text = "Note: The number of points you specify is rotated to the left or right of the wav" +
                "eform segment to preview the waveform for any discontinuities.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Rotate_Left
            // 
            this.Rotate_Left.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.Rotate_Left.Location = new System.Drawing.Point(288, 32);
            this.Rotate_Left.Name = "Rotate_Left";
            this.Rotate_Left.Size = new System.Drawing.Size(56, 24);
            this.Rotate_Left.TabIndex = 10;
            this.Rotate_Left.Text = "Left";
            // 
            // Rotate_Right
            // 
            this.Rotate_Right.Checked = true;
            this.Rotate_Right.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.Rotate_Right.Location = new System.Drawing.Point(288, 8);
            this.Rotate_Right.Name = "Rotate_Right";
            this.Rotate_Right.Size = new System.Drawing.Size(56, 24);
            this.Rotate_Right.TabIndex = 9;
            this.Rotate_Right.TabStop = true;
            this.Rotate_Right.Text = "Right";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.arbPreview1);
            this.panel1.Location = new System.Drawing.Point(24, 80);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(488, 112);
            this.panel1.TabIndex = 10;
            // 
            // arbPreview1
            // 
            this.arbPreview1.BackColor = System.Drawing.Color.Black;
            this.arbPreview1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.arbPreview1.Location = new System.Drawing.Point(0, 0);
            this.arbPreview1.Name = "arbPreview1";
            this.arbPreview1.Size = new System.Drawing.Size(488, 112);
            this.arbPreview1.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.FileSize);
            this.groupBox3.Controls.Add(this.FilePath);
            this.groupBox3.Controls.Add(this.FileSizeLabel);
            this.groupBox3.Controls.Add(this.FilePathLabel);
            this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.groupBox3.Location = new System.Drawing.Point(24, 344);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(488, 96);
            this.groupBox3.TabIndex = 11;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "File Details";
            // 
            // FileSize
            // 
            this.FileSize.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.FileSize.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.FileSize.Location = new System.Drawing.Point(104, 56);
            this.FileSize.Name = "FileSize";
            this.FileSize.Size = new System.Drawing.Size(376, 24);
            this.FileSize.TabIndex = 3;
            this.FileSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FilePath
            // 
            this.FilePath.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.FilePath.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.FilePath.Location = new System.Drawing.Point(104, 24);
            this.FilePath.Name = "FilePath";
            this.FilePath.Size = new System.Drawing.Size(376, 24);
            this.FilePath.TabIndex = 2;
            this.FilePath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FileSizeLabel
            // 
            this.FileSizeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.FileSizeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.FileSizeLabel.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.FileSizeLabel.Location = new System.Drawing.Point(8, 56);
            this.FileSizeLabel.Name = "FileSizeLabel";
            this.FileSizeLabel.Size = new System.Drawing.Size(80, 24);
            this.FileSizeLabel.TabIndex = 1;
            this.FileSizeLabel.Text = "File Size:";
            this.FileSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FilePathLabel
            // 
            this.FilePathLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.FilePathLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.FilePathLabel.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.FilePathLabel.Location = new System.Drawing.Point(8, 24);
            this.FilePathLabel.Name = "FilePathLabel";
            this.FilePathLabel.Size = new System.Drawing.Size(80, 24);
            this.FilePathLabel.TabIndex = 0;
            this.FilePathLabel.Text = "File Path:";
            this.FilePathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(230)), ((System.Byte)(253)));
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.label4.Location = new System.Drawing.Point(24, 448);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(488, 24);
            this.label4.TabIndex = 32;
            this.label4.Text = "Note: Click Finish to finish and exit the wizard.";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel2.Controls.Add(this.pictureBox3);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(528, 48);
            this.panel2.TabIndex = 33;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.pictureBox3.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(428, 0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(100, 48);
            this.pictureBox3.TabIndex = 6;
            this.pictureBox3.TabStop = false;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 10.2F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(14, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(264, 16);
            this.label1.TabIndex = 5;
            this.label1.Text = "Ready to Import Waveform";
            // 
            // ReadytoImportWaveform
            // 
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.m_OpenNewWindow);
            this.Name = "ReadytoImportWaveform";
            this.Size = new System.Drawing.Size(528, 480);
            this.groupBox2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region "-------------------- Private functions ----------------------"
		private void Rotate_Click(object sender, System.EventArgs e)
		{
			//Check for the radio button to determine the rotation
			if(this.Rotate_Right.Checked == true)
			{
				//Perform the data copy to the right
				RotateDataRight();
			}
			else
			{
				//Perform the data copy to the left
				RotateDataLeft();
			}
		}
		/// <summary>
		/// Each of m_nRotatePoint passes saves the last sample, moves the rest up one index with an
		/// overlapping Array.Copy (which copies as if through a temporary buffer), then stores the
		/// saved sample at index 0. Example: [1,2,3,4] shifted right by 1 gives [4,1,2,3], and a
		/// count equal to the length restores the original order. If m_WfmData is null, the length
		/// check throws and the catch leaves the data unchanged.
		/// </summary>
		private void RotateDataRight()
		{
			int		nSize = 0;
			double	nCopy = 0.0;
			long	start = 0;
			long	stop = 0;
			try
			{
				//Error check
				if(m_WfmData.GetLength(0) == 0)
					return;
				//Initialize to start							
				start = 0;
				stop = m_WfmData.GetLength(0) - 1;
				// Because start is 0, nSize is the full array length.
				nSize = (int)((stop - start) + 1);
				//loop for rotate points
				for(int nLoopRotate = 0; nLoopRotate <m_nRotatePoint; nLoopRotate++)
				{
					//Preserve the last data
					nCopy = m_WfmData[stop];
					//Perform data copy as the first step rotate data to right by 1
					Array.Copy(m_WfmData, (int)start, m_WfmData, (int)start+1, (nSize-1));					
					//Assign last set value to first set value
					m_WfmData[start] = nCopy;
				}
				//Preview the waveform on one of the controls
				arbPreview1.SetDataValue(m_WfmData);
				// The shifted array is handed over again and the display is redrawn; LoadWaveForm
				// is not called again.
				arbPreview1.InvalidateDispComp();
			}
			catch 
			{				
			}							
		}
		/// <summary>
		/// Mirror of RotateDataRight, with start left at 0: each pass saves the first sample, moves
		/// the rest down one index and puts the saved sample last, so [1,2,3,4] shifted left by 1
		/// gives [2,3,4,1].
		/// </summary>
		private void RotateDataLeft()
		{
			int		nSize = 0;				
			long	start = 0;
			long	stop = 0;
			double  nCopy;
			try
			{								
				//Error check
				if(m_WfmData.GetLength(0) == 0)
					return;
				//Initialize to start				
				stop = m_WfmData.GetLength(0)-1;
				nSize = (int)((stop - start) + 1);
				//loop for rotate points
				for(int nLoopRotate = 0; nLoopRotate <m_nRotatePoint; nLoopRotate++)
				{
					//Preserve the first data
					nCopy = m_WfmData[start];
					//Perform data copy as the first step rotate data to left by 1
					Array.Copy(m_WfmData, (int)start+1, m_WfmData, (int)start, (nSize-1));
					//Assign first set value to last set value
					m_WfmData[stop] = nCopy;
				}				
				//Preview the waveform on one of the controls
				arbPreview1.SetDataValue(m_WfmData);
				arbPreview1.InvalidateDispComp();
			}
			catch 
			{				
			}							
		}

		/// <summary>
		/// Builds the text the box would hold after this keystroke and accepts the key only if that
		/// text parses to a count no greater than MAX_ROTATE_POINT. Example: with "50" and the
		/// caret at the end, typing '0' gives 500, which is accepted; typing another '0' gives
		/// 5000, which is rejected. A result of 0 is accepted and makes Rotate leave the data
		/// unchanged.
		/// </summary>
		private void m_NoPoints_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			int		nValue = 0;
			int		nCaretPos = 0;
			string	sRetValue = string.Empty;
			string	sSubStr = string.Empty;
			string	sAsciiToStr = string.Empty;
			string  sText = string.Empty;

			try
			{					
				//Check for non digit
				if(!(char.IsDigit(e.KeyChar)) && e.KeyChar != (char)Keys.Back)
				{
					// Marking the key handled keeps the character out of the text box.
					e.Handled = true;

					return;
				}
				//Perform all operations here
				//Calculate the cursor position in the text box
				nCaretPos = m_NoPoints.SelectionStart;
				sText = m_NoPoints.Text;
				//Remove the selection text in the text box
				sSubStr = sText.Remove(m_NoPoints.SelectionStart, m_NoPoints.SelectedText.Length);
				//Check for specific case
				if(e.KeyChar == (char)Keys.Back)
				{
					//No selection action
					if(sSubStr == sText)
					{
						// Backspace with no selection deletes the character before the caret, or
						// nothing at caret 0. With a selection, it deletes only the selected text.
						if(nCaretPos <= 0)
							sRetValue = sSubStr;
						else
							sRetValue = sText.Remove(nCaretPos - 1, 1);
					}
					else
						sRetValue = sSubStr;
				}
				else
				{
					//Convert that to string
					sAsciiToStr = e.KeyChar.ToString();
					//Insert at the correct position in the substring,depending upon the cursor pos
					sText = sSubStr.Insert(nCaretPos,sAsciiToStr);																	
					//Assign the return value
					sRetValue = sText;						
				}	
				// Backspace cannot empty the box, because an empty result is rejected below. The
				// Leave handler deals with a box that becomes empty in some other way.
				if(sRetValue != string.Empty)
				{
					//Confirm that we are within the range
					nValue = (Convert.ToInt16(sRetValue));	
					if(nValue > MAX_ROTATE_POINT)
					{
						e.Handled = true;
						return;
					}
				}
				else
				{
					e.Handled = true;
					return;
				}
				//Otherwise handle the event
				e.Handled = false;
				//Update the rotation number
				m_nRotatePoint = nValue;
			}
			catch 
			{				
			}
		}

		#endregion

		#region "-------------------- Public Wizard helper function ----------------------"
		/// <summary>
		/// Function to confirm whether the waveform has to opened in
		/// new window
		/// </summary>
		/// <returns></returns>
		public bool GetWindowStatus()
		{
			// Returns true when the new-window box is checked, otherwise false.
			bool bRetValue = true;		
			try
			{
				//check whether check box is checked
				if(m_OpenNewWindow.Checked == true)
					return bRetValue;				
			}
			catch 
			{				
			}
			//Return false to invalidate
			return (!bRetValue);
		}

		/// <summary>
		/// Function to obtain the waveform data
		/// </summary>
		/// <returns></returns>
		public double [] GetWaveformData()
		{
			// Returns the internal array itself, not a copy, including any rotations made so far.
			return m_WfmData;
		}

		/// <summary>
		/// Function to get no of rotate points
		/// </summary>
		/// <returns></returns>
		public int GetRotatePoints()
		{
			return m_nRotatePoint;
		}

		/// <summary>
		/// Function to get the rotate state
		/// </summary>
		/// <returns></returns>
		public int GetRotateState()
		{
			try
			{
				//Check for the radio button to determine the rotation
				if(this.Rotate_Right.Checked == true)
				{
					return ROTATE_RIGHT;
				}
			}
			catch 
			{				
			}			
			// Any state other than right selected reports left.
			return ROTATE_LEFT;		
		}

		/// <summary>
		/// Function to set the data into rotate point
		/// </summary>
		/// <param name="p_nRotatePoint"></param>
		public void SetRotatePoint(int p_nRotatePoint)
		{
			try
			{
                // Negative counts are clamped to 0. This path has no upper clamp, unlike the key
                // press check.
                if (p_nRotatePoint < 0)
                {
                    p_nRotatePoint = 0;
                }
                // Setting the Text property in code raises no KeyPress, so the value is not
                // checked against MAX_ROTATE_POINT.
                m_nRotatePoint = p_nRotatePoint; 
				//Set the no of points that has to be rotated
				m_NoPoints.Text = m_nRotatePoint.ToString();
			}
			catch 
			{				
			}			
		}

		/// <summary>
		/// Function to set the rotate state
		/// </summary>
		/// <param name="p_nRotateState"></param>
		public void SetRotateState(int p_nRotateState)
		{
			// Any value other than ROTATE_RIGHT selects the Left button.
			try
			{
				//Check the rotation state to select the radio button
				if(p_nRotateState == ROTATE_RIGHT)
				{
					//Select rotation to the right
					this.Rotate_Right.Checked = true;
				}
				else
				{
					//Select rotation to the left
					this.Rotate_Left.Checked = true;
				}				
				this.Invalidate();
			}
			catch 
			{				
			}			
		}		
		/// <summary>
		/// This function is used to set the file path
		/// </summary>
		/// <param name="p_sFilePath"></param>
		public void SetFilePath(string p_sFilePath)
		{
			try
			{				
				if(FilePath != null)
				{					
					FilePath.Text = p_sFilePath;
				}
			}
			catch 
			{				
			}
		}
		/// <summary>
		/// Set the file size
		/// </summary>
		/// <param name="p_sFileSize"></param>
		public void SetFileSize(string p_sFileSize)
		{
			try
			{
				if(FileSize != null)
				{					
					FileSize.Text = p_sFileSize;
				}
			}
			catch 
			{				
			}
		}
		#endregion

        private void m_NoPoints_Leave(object sender, System.EventArgs e)
        {
            try
            {
                // An empty box on exit resets both the field and the text to 50, so they stay in
                // step.
                if (m_NoPoints.Text == string.Empty)
                {
                    m_nRotatePoint = 50;
                    m_NoPoints.Text = m_nRotatePoint.ToString();
                }
            }
            catch
            {
            }
        }
    }
}
