/*
 * Shows a fixed-size modal dialog where a bit pattern is typed as binary or hex. It rewrites the
 * box's text whenever the Data mode is switched, and on OK turns the text into m_aPattern with one
 * 0/1 entry per bit. KeyPress filters typed characters by the current mode. Both conversions go
 * through GetHexFromBinary, whose lookup direction is the shared m_bBinFlag: ConvertToBinary sets
 * it true, and the Binary handler sets it false when Binary loses its check. OK and Cancel close
 * the dialog through their DialogResult values.
 */
using System;
using System.Drawing;
using System.Windows.Forms; 
using System.Diagnostics;


namespace DisplayComponent
{
	/// <summary>
	/// Summary description for Pattern_Dlg.
	/// </summary>
	public class Pattern_Dlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBox_Pattern;
		private System.Windows.Forms.GroupBox groupBox_Marker;
		private System.Windows.Forms.Label label_Pattern;
		public System.Windows.Forms.RadioButton radioButton_Mkr1;
		public System.Windows.Forms.RadioButton radioButton_Mkr2;
		private System.Windows.Forms.Button button_Ok;
		private System.Windows.Forms.Button button_Cancel;

		/// <summary>
		/// Null until OK is clicked; each OK click replaces it with a new array holding only 0 and
		/// 1.
		/// </summary>
		public int[] m_aPattern;
		private System.Windows.Forms.GroupBox groupBox_Data;
		public System.Windows.Forms.RadioButton radioButton_Binary;
		public System.Windows.Forms.RadioButton radioButton_Hex;
		private System.Windows.Forms.Button button_Help;
		/// <summary>
		/// Only ConvertToBinary sets this true, and only the Binary handler sets it false when
		/// Binary is unchecked.
		/// </summary>
		private bool m_bBinFlag;
		/// <summary>
		/// Rebuilt from empty on each ConvertToBinary call, so it holds only the latest
		/// hex-to-binary result.
		/// </summary>
		private string m_sBinaryStr;
		/// <summary>
		/// Rebuilt from empty on each binary-to-hex conversion; an empty box leaves the previous
		/// value in place.
		/// </summary>
		private string m_sHexStr;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private string[,] l_aHexBinString;

		public Pattern_Dlg()
		{
			m_sBinaryStr = "";
			m_sHexStr = "";

			// Hex digit in column 0, its 4-bit pattern in column 1. Digits are uppercase, so
			// callers must uppercase before looking up.
			l_aHexBinString = new string[16,2]{{"0","0000"},
											   {"1","0001"},
											   {"2","0010"},
											   {"3","0011"},
											   {"4","0100"},
											   {"5","0101"},
											   {"6","0110"},
											   {"7","0111"},
											   {"8","1000"},
											   {"9","1001"},
											   {"A","1010"},
											   {"B","1011"},
											   {"C","1100"},
											   {"D","1101"},
											   {"E","1110"},
											   {"F","1111"}};
			// The designer code checks Binary before it wires Binary's CheckedChanged handler, so
			// building the form runs no conversion.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBox_Pattern = new System.Windows.Forms.TextBox();
			this.groupBox_Marker = new System.Windows.Forms.GroupBox();
			this.radioButton_Mkr2 = new System.Windows.Forms.RadioButton();
			this.radioButton_Mkr1 = new System.Windows.Forms.RadioButton();
			this.label_Pattern = new System.Windows.Forms.Label();
			this.button_Ok = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.groupBox_Data = new System.Windows.Forms.GroupBox();
			this.radioButton_Binary = new System.Windows.Forms.RadioButton();
			this.radioButton_Hex = new System.Windows.Forms.RadioButton();
			this.button_Help = new System.Windows.Forms.Button();
			this.groupBox_Marker.SuspendLayout();
			this.groupBox_Data.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBox_Pattern
			// 
			this.textBox_Pattern.Location = new System.Drawing.Point(16, 136);
			this.textBox_Pattern.Name = "textBox_Pattern";
			this.textBox_Pattern.Size = new System.Drawing.Size(206, 20);
			this.textBox_Pattern.TabIndex = 0;
			this.textBox_Pattern.Text = "";
			this.textBox_Pattern.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Pattern_KeyPress);
			this.textBox_Pattern.TextChanged += new System.EventHandler(this.textBox_Pattern_TextChanged);
			// 
			// groupBox_Marker
			// 
			this.groupBox_Marker.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.radioButton_Mkr2,
																						   this.radioButton_Mkr1});
			this.groupBox_Marker.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox_Marker.Location = new System.Drawing.Point(16, 7);
			this.groupBox_Marker.Name = "groupBox_Marker";
			this.groupBox_Marker.Size = new System.Drawing.Size(206, 48);
			this.groupBox_Marker.TabIndex = 1;
			this.groupBox_Marker.TabStop = false;
			this.groupBox_Marker.Text = "Target";
			// 
			// radioButton_Mkr2
			// 
			this.radioButton_Mkr2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButton_Mkr2.Location = new System.Drawing.Point(107, 21);
			this.radioButton_Mkr2.Name = "radioButton_Mkr2";
			this.radioButton_Mkr2.Size = new System.Drawing.Size(67, 19);
			this.radioButton_Mkr2.TabIndex = 1;
			this.radioButton_Mkr2.Text = "Marker2";
			// 
			// radioButton_Mkr1
			// 
			this.radioButton_Mkr1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButton_Mkr1.Location = new System.Drawing.Point(20, 21);
			this.radioButton_Mkr1.Name = "radioButton_Mkr1";
			this.radioButton_Mkr1.Size = new System.Drawing.Size(67, 19);
			this.radioButton_Mkr1.TabIndex = 0;
			this.radioButton_Mkr1.Text = "Marker1";
			// 
			// label_Pattern
			// 
			this.label_Pattern.Location = new System.Drawing.Point(16, 120);
			this.label_Pattern.Name = "label_Pattern";
			this.label_Pattern.Size = new System.Drawing.Size(51, 16);
			this.label_Pattern.TabIndex = 2;
			this.label_Pattern.Text = "Pattern";
			// 
			// button_Ok
			// 
			this.button_Ok.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(187)), ((System.Byte)(225)));
			this.button_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_Ok.Location = new System.Drawing.Point(24, 168);
			this.button_Ok.Name = "button_Ok";
			this.button_Ok.Size = new System.Drawing.Size(62, 24);
			this.button_Ok.TabIndex = 3;
			this.button_Ok.Text = "&OK";
			this.button_Ok.Click += new System.EventHandler(this.button_Ok_Click);
			// 
			// button_Cancel
			// 
			this.button_Cancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(187)), ((System.Byte)(225)));
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(88, 168);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(62, 24);
			this.button_Cancel.TabIndex = 4;
			this.button_Cancel.Text = "&Cancel";
			// 
			// groupBox_Data
			// 
			this.groupBox_Data.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.radioButton_Binary,
																						this.radioButton_Hex});
			this.groupBox_Data.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox_Data.Location = new System.Drawing.Point(16, 64);
			this.groupBox_Data.Name = "groupBox_Data";
			this.groupBox_Data.Size = new System.Drawing.Size(206, 49);
			this.groupBox_Data.TabIndex = 5;
			this.groupBox_Data.TabStop = false;
			this.groupBox_Data.Text = "Data";
			// 
			// radioButton_Binary
			// 
			this.radioButton_Binary.Checked = true;
			this.radioButton_Binary.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButton_Binary.Location = new System.Drawing.Point(107, 21);
			this.radioButton_Binary.Name = "radioButton_Binary";
			this.radioButton_Binary.Size = new System.Drawing.Size(67, 19);
			this.radioButton_Binary.TabIndex = 1;
			this.radioButton_Binary.TabStop = true;
			this.radioButton_Binary.Text = "Binary";
			this.radioButton_Binary.CheckedChanged += new System.EventHandler(this.radioButton_Binary_CheckedChanged);
			// 
			// radioButton_Hex
			// 
			this.radioButton_Hex.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButton_Hex.Location = new System.Drawing.Point(20, 21);
			this.radioButton_Hex.Name = "radioButton_Hex";
			this.radioButton_Hex.Size = new System.Drawing.Size(67, 19);
			this.radioButton_Hex.TabIndex = 0;
			this.radioButton_Hex.Text = "Hex";
			this.radioButton_Hex.CheckedChanged += new System.EventHandler(this.radioButton_Hex_CheckedChanged);
			// 
			// button_Help
			// 
			this.button_Help.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(187)), ((System.Byte)(225)));
			this.button_Help.DialogResult = System.Windows.Forms.DialogResult.None;
			this.button_Help.Location = new System.Drawing.Point(152, 168);
			this.button_Help.Name = "button_Help";
			this.button_Help.Size = new System.Drawing.Size(62, 24);
			this.button_Help.TabIndex = 6;
			this.button_Help.Text = "&Help";
			this.button_Help.Click += new System.EventHandler(this.button_Help_Click);
			// 
			// Pattern_Dlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(230)), ((System.Byte)(253)));
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(240, 200);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.button_Help,
																		  this.groupBox_Data,
																		  this.button_Cancel,
																		  this.button_Ok,
																		  this.label_Pattern,
																		  this.groupBox_Marker,
																		  this.textBox_Pattern});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Pattern_Dlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = " Set Pattern";
			this.groupBox_Marker.ResumeLayout(false);
			this.groupBox_Data.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Leaves m_aPattern with one entry per bit: 1 for '1' and 0 for anything else. In hex mode
		/// each digit first expands to four entries, so "A3" gives 1,0,1,0,0,0,1,1. Empty text
		/// gives an empty array, because ConvertToBinary returns null for it.
		/// </summary>
		private void button_Ok_Click(object sender, System.EventArgs e)
		{
			string l_sPatternStr = "";
	
			// In hex mode the text is expanded to bits first; in binary mode the text is used as
			// it stands.
			if(radioButton_Hex.Checked == true)
			{
				l_sPatternStr = ConvertToBinary();
				if(l_sPatternStr == null)
					l_sPatternStr = "";
				m_aPattern = new int[l_sPatternStr.Length];
			}
			else
			{
				l_sPatternStr = textBox_Pattern.Text;
				m_aPattern = new int[textBox_Pattern.Text.Length];
			}

			// The array length always equals the string length, so the index stays in range.
			for(int i=0; i < m_aPattern.GetLength(0);i++)
			{
				if(l_sPatternStr[i] == '1')
					m_aPattern[i]= 1;
				else
					m_aPattern[i]= 0;
			}
		}

		private void textBox_Pattern_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(radioButton_Hex.Checked == true)
			{
				// Character 8 is backspace; it must pass in both modes or the user could not
				// delete.
				if((e.KeyChar >= '0' && e.KeyChar <= '9') ||
					(e.KeyChar >= 'A' && e.KeyChar <= 'F') ||
					(e.KeyChar >= 'a' && e.KeyChar <= 'f') ||
					(e.KeyChar == (char)(8)))
				{
					e.Handled = false;
				}
				else
				{
					// Marking the key handled drops the character, so it never reaches the box.
					e.Handled = true;
				}
			}
			else
			{
				if(e.KeyChar == '0'||e.KeyChar == '1' ||
					e.KeyChar == (char)(8))
				{
					e.Handled = false;
				}
				else
				{
					e.Handled = true;
				}
			}
		}

		private void button_Help_Click(object sender, System.EventArgs e)
		{
			// The sender is the Help button, which serves as the parent control for the help
			// window.
			Help.ShowHelp((Control)sender,"ArbExpress.chm","/Dialog_Box_Set_Pattern_Dialog_Box.htm");
		}

		/// <summary>
		/// The direction is set by m_bBinFlag: true maps a hex digit to its nibble, false maps a
		/// nibble to its hex digit. Input with no match yields "".
		/// </summary>
		private string GetHexFromBinary(string p_sBin)
		{
			string l_sActStr = "";
			
			try
			{
				// A linear scan over the 16 rows; the first exact match returns at once.
				for(int i = 0; i < l_aHexBinString.GetLength(0); i++)
				{
					if(m_bBinFlag == true)
					{
						// Comparison is exact, so a lowercase digit or a piece shorter than four
						// bits finds no row.
						if(l_aHexBinString[i,0] == p_sBin)
						{
							l_sActStr = l_aHexBinString[i,1];
							return l_sActStr;
						}
					}
					else
					{
						if(l_aHexBinString[i,1] == p_sBin)
						{
							l_sActStr = l_aHexBinString[i,0];
							return l_sActStr;
						}
					}
				}
			}
			catch
			{
			}

			return l_sActStr;
		}

		private string ConvertToBinary()
		{
			string p_sSource;
			string strRepeat;

			// Null here is turned into an empty string by the OK handler and shown as empty text
			// by the Binary handler.
			if(textBox_Pattern.Text == null || textBox_Pattern.Text.Length == 0) 
				return null;

			// Forces the hex-to-binary direction whatever the current mode.
			m_bBinFlag = true;
			p_sSource = textBox_Pattern.Text;
			m_sBinaryStr = "";
			
			for(int i = 0; i < p_sSource.Length; i++)
			{
				strRepeat = p_sSource.Substring(i,1).ToUpper();
				// A character with no matching row adds nothing, e.g. "1G" gives "0001" alone.
				m_sBinaryStr += GetHexFromBinary(strRepeat);
			}

			return m_sBinaryStr;
		}

		/// <summary>
		/// Runs when Hex becomes checked and converts the binary text to hex. Zeros are padded on
		/// the left so the length is a multiple of 4 without changing the value. Nibbles are then
		/// read from the right end and the digits reversed, e.g. "10110" becomes "00010110", read
		/// as "6" then "1", giving "16". The lookup relies on m_bBinFlag being false.
		/// </summary>
		private void radioButton_Hex_CheckedChanged(object sender, System.EventArgs e)
		{
			string p_sBinSource = "";
			string l_sBinStr = "";
			string l_sReverseBinStr = "";
			int l_sLength = 0;

			string p_sSubString="";

			try
			{
				if(radioButton_Hex.Checked == true)
				{
					// An empty box stays empty, and no conversion is done.
					if(textBox_Pattern.Text == null || textBox_Pattern.Text.Length == 0) return;

					p_sBinSource = textBox_Pattern.Text;
					l_sLength = p_sBinSource.Length;

					switch(l_sLength%4)
					{
						case 0: l_sBinStr = p_sBinSource;
							break;
						case 1: l_sBinStr = "000" + p_sBinSource;
							break;
						case 2: l_sBinStr = "00" + p_sBinSource;
							break;
						case 3: l_sBinStr = "0" + p_sBinSource;
							break;
					}
					m_sHexStr = "";

					// Padding makes the length a multiple of 4, so each pass can take exactly four
					// characters from the right end.
					while(l_sBinStr.Length > 0)
					{
						p_sSubString = l_sBinStr.Substring(l_sBinStr.Length-4,4);
						m_sHexStr += GetHexFromBinary(p_sSubString);
						l_sBinStr = l_sBinStr.Remove(l_sBinStr.Length-4,4);//Removing the characters taken care of
					}
					
					//To reverse the Pattern that was created
					for(int i=m_sHexStr.Length;i>0;i--)
					{
						l_sReverseBinStr += m_sHexStr.Substring(i-1,1);
					}

					m_sHexStr = l_sReverseBinStr.ToString();
					// Setting Text raises TextChanged, whose handler does nothing.
					textBox_Pattern.Text = m_sHexStr;
				}
			}
			catch
			{
				// An exception is only traced; when it happens before the text is set, the box
				// keeps its binary text.
				Trace.WriteLine("Exception in Binary to Hex SetPattern");
			}
		}

		private void radioButton_Binary_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(radioButton_Binary.Checked == true)
				{
					// Each hex digit becomes four bits with its leading zeros kept, so "1F"
					// becomes "00011111". Empty text yields null, which the TextBox shows as
					// empty.
					textBox_Pattern.Text = ConvertToBinary();
				}
				else
				{
					// The nibble-to-digit lookup done when Hex becomes checked needs this
					// direction.
					m_bBinFlag = false;
				}
			}
			catch
			{
				Trace.WriteLine("Exception in converion from hex to bin SetPattern");
			}
		}
		#region // Event Handlers
		/// <summary>
		/// This handler is wired in InitializeComponent, so each text change calls it, and it has
		/// no effect.
		/// </summary>
		private void textBox_Pattern_TextChanged(object sender, System.EventArgs e)
		{
		}
		#endregion
	}
}
