/*
 * Holds part of the main window: it dismisses the startup splash screen, installs a crash handler
 * that logs the exception and relaunches the program, and runs the waveform shift panel. On that
 * panel, registry defaults and key filters feed the points and amplitude boxes, and each shift
 * request first pushes those parsed values to the active MDI waveform child and then asks it to
 * move. An options dialog saves its choices back to the registry, syncs the panel and runs one
 * shift. Win32 helpers close windows whose titles start with given prefixes and end processes by
 * name. GlobalClass keeps copies of one data array and two marker arrays in static fields that all
 * its instances share.
 */
namespace WaveExpress
{
   using System;
   using System.Windows.Forms;
   using System.IO;
   using ArbConnect;
   using ScopeAcqPages;

   using ElmeVel;
   using Microsoft.Win32;
   using System.Security.Principal;

   #region Class MainForm
   public partial class MainForm : System.Windows.Forms.Form, IMessageFilter
   {
      #region Document Management

      #region Properties
      /// <summary>
      /// Static, so one value is shared by every MainForm; it starts at 0.
      /// </summary>
      public static  int   DocID = 0;
      #endregion Properties

      #endregion Document Management

      private static bool bScopeAcq = false;
      private static bool bArbConnect = false;

      #region FileExtensions
      /// <summary>
      /// Each extension keeps its leading dot, so it can be appended straight to a base name or
      /// compared with what Path.GetExtension returns.
      /// </summary>
      public static string fileExtn_WFM   =  ".wfm";
      public static string fileExtn_PAT   =  ".pat";
      public static string fileExtn_CSV   =  ".csv";
      public static string fileExtn_MAT   =  ".mat";
      public static string fileExtn_ASCII =  ".txt";
      public static string fileExtn_TFW   =  ".tfw";
		public static string fileExtn_ISF   =  ".isf";
      #endregion FileExtensions

      #region Class CustomExceptionHandler

      /// <summary>
      /// Its OnThreadException method matches the ThreadExceptionEventHandler signature, so it can
      /// be attached to Application.ThreadException.
      /// </summary>
      public class CustomExceptionHandler
      {
         /// <summary>
         /// The exception is logged before the modal message box, so a log file exists even if the
         /// box is never dismissed. Application.Exit only asks the message loops to end and then
         /// returns, so the Process.Start after it still runs and launches a new copy of the same
         /// executable.
         /// </summary>
         public void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs t)
         {
            LogException(t.Exception);

            MessageBox.Show("A Fatal Error was detected and logged.\tClick the OK button to restart the application",
               "Fatal Application Error",
               MessageBoxButtons.OK,
               MessageBoxIcon.Stop);
            System.Windows.Forms.Application.Exit();
            System.Diagnostics.Process.Start(System.Windows.Forms.Application.ExecutablePath);
         }

         /// <summary>
         /// The log name has no directory, so the file lands in the process's current directory.
         /// Passing false for append overwrites any file of the same name. Any failure to open or
         /// write is swallowed, so logging never throws back into the crash handler.
         /// </summary>
         protected void LogException(Exception e)
         {
            DateTime currentTime = System.DateTime.Now; // Get our exception time
            string msg = e.Message + "\n\nStack Trace:\n" + e.StackTrace;

            // Create our log path and filename in the format Log-YEARMONTHDAY-HOURMINUTESECOND.txt
            string logFile = String.Format(@"Log-{0}{1}{2}-{3}{4}{5}.txt",
               currentTime.Year.ToString(),
               currentTime.Month.ToString(),
               currentTime.Day.ToString(),
               currentTime.Hour,
               currentTime.Minute,
               currentTime.Second);

            // Write out the exception information to our log file
            StreamWriter sw = null;
            try
            {
               sw = new StreamWriter(logFile, /*append*/ false);
               sw.Write(msg);
            }
            catch (Exception)
            {
            }
            finally
            {
               // Close the writer stream to flush the bytes to the text file
               if (sw != null)
                  sw.Close();
            }
         }
      }
      #endregion Class CustomExceptionHandler

      #region Layout & GUI Management
      /// <summary>
      /// Layout fires many times; the m_bLayoutCalled flag limits this block to the first call.
      /// That call records m_dt, makes the main form the splash screen's owner so the splash stays
      /// above it, activates the main form and closes the splash. Any exception is ignored.
      /// </summary>
      private void MainForm_Layout(object sender, LayoutEventArgs e)
      {
         try
         {
            if (!m_bLayoutCalled)
            {
               m_bLayoutCalled = true;
               this.m_dt = DateTime.Now;
               if (BeltaraSplashScreen.SplashForm != null)
               {
                  BeltaraSplashScreen.SplashForm.Owner = this;
               }

               this.Activate();

               BeltaraSplashScreen.CloseForm();
            }
         }
         catch
         {
         }
      }
      #endregion Layout & GUI Management

      private void explorerBar1_Click(object sender, System.EventArgs e)
      {

      }

      #region Waveform Shift
      /// <summary>
      /// Reads four values under the ShiftProperties key, always passing 0 as the first argument.
      /// Each failed read is replaced by a default: 10 points, amplitude 0.5, mode "0" and
      /// direction "UP". Only Direction is kept in a field (m_sDirection); the other values go
      /// straight into controls. An exception stops the remaining reads, leaving the later controls
      /// as they were.
      /// </summary>
      private void ReadfromRegistry()
      {
         try
         {
            bool bSuccess = false;
            string sRetVal = string.Empty;
            ArbRegistry Reg = new ArbRegistry();
            bSuccess = Reg.ReadRegistry( 0, "ShiftProperties", "Points", ref	sRetVal);
            if( !bSuccess )
            {
               sRetVal = "10";
            }
            ((Control)textBox_Edit_Points).Text = sRetVal;

            bSuccess = Reg.ReadRegistry( 0, "ShiftProperties", "Amplitude", ref	sRetVal);
            if( !bSuccess )
            {
               sRetVal = "0.5";
            }

            ((Control)textBox_Edit_Amp).Text = sRetVal;

            bSuccess = Reg.ReadRegistry( 0, "ShiftProperties", "ShiftRotate", ref	sRetVal);
            if( !bSuccess )
            {
               sRetVal = "0";
            }

            // Only the exact string "0" selects rotate; any other stored value, such as "1",
            // selects shift.
            if (sRetVal == "0")
            {
               this.rb_Rotate.Checked = true;
            }
            else
            {
               this.rb_Shift.Checked = true;
            }

            bSuccess = Reg.ReadRegistry( 0, "ShiftProperties", "Direction", ref	sRetVal);
            if( !bSuccess )
            {
               sRetVal = "UP";
            }

            m_sDirection = sRetVal;
         }
         catch
         {
         }
      }

      /// <summary>
      /// ActiveMdiChild is cast to WaveformView, so a null child skips the work, and a child of
      /// another form type throws an exception that is caught, so nothing happens. The box values
      /// are pushed to the child before the shift so that it uses what is on screen now. Casting
      /// the points to long drops any fraction, so "12.7" becomes 12. The flag is true for rotate,
      /// as the button handlers pass rb_Rotate.Checked.
      /// </summary>
      public void WaveformShift_Right(bool p_bVal)
      {
         try
         {
            WaveformView ChildForm = (WaveformView)this.ActiveMdiChild;

            if (ChildForm != null)
            {
               ChildForm.SetWaveformShiftProperties((long)m_objValidateUtil.GetValueFromString(textBox_Edit_Points.Text), m_objValidateUtil.GetValueFromString(textBox_Edit_Amp.Text));
               ChildForm.WaveformShift(WfmShiftDirection.RIGHT, p_bVal);
            }
         }
         catch
         {
         }
      }

      /// <summary>
      /// Same sequence as WaveformShift_Right, with LEFT as the direction.
      /// </summary>
      public void WaveformShift_Left(bool p_bVal)
      {
         try
         {
            WaveformView ChildForm = (WaveformView)this.ActiveMdiChild;

            if (ChildForm != null)
            {
               ChildForm.SetWaveformShiftProperties((long)m_objValidateUtil.GetValueFromString(textBox_Edit_Points.Text), m_objValidateUtil.GetValueFromString(textBox_Edit_Amp.Text));
               ChildForm.WaveformShift(WfmShiftDirection.LEFT, p_bVal);
            }
         }
         catch
         {

         }
      }

      /// <summary>
      /// Vertical moves always pass true as the second argument; the panel's rotate and shift
      /// choice does not apply to them.
      /// </summary>
      public void WaveformShift_Up()
      {
         try
         {
            WaveformView ChildForm = (WaveformView)this.ActiveMdiChild;

            if (ChildForm != null)
            {
               ChildForm.SetWaveformShiftProperties((long)m_objValidateUtil.GetValueFromString(textBox_Edit_Points.Text), m_objValidateUtil.GetValueFromString(textBox_Edit_Amp.Text));
               ChildForm.WaveformShift(WfmShiftDirection.UP, true);
            }
         }
         catch
         {
         }
      }

      public void WaveformShift_Down()
      {
         try
         {
            WaveformView ChildForm = (WaveformView)this.ActiveMdiChild;

            if (ChildForm != null)
            {
               ChildForm.SetWaveformShiftProperties((long)m_objValidateUtil.GetValueFromString(textBox_Edit_Points.Text), m_objValidateUtil.GetValueFromString(textBox_Edit_Amp.Text));
               ChildForm.WaveformShift(WfmShiftDirection.DOWN, true);
            }
         }
         catch
         {

         }
      }

      /// <summary>
      /// When there is no suitable child, or the call throws, the ref arguments keep the values the
      /// caller passed in.
      /// </summary>
      public void GetWaveformShiftProperties(ref long p_nIndex, ref double p_dbVal)
      {
         try
         {
            WaveformView ChildForm = (WaveformView)this.ActiveMdiChild;

            if (ChildForm != null)
            {
               ChildForm.GetWaveformShiftProperties(ref p_nIndex, ref p_dbVal);
            }
         }
         catch
         {
         }
      }

      /// <summary>
      /// Empty boxes are first refilled with the defaults "10" and "0.5", and these are written
      /// back to the screen, so the caller gets non-empty strings unless an exception occurs.
      /// </summary>
      public void GetWaveformShiftProperties(ref string p_sPoints, ref string p_sAmplitude)
      {
         try
         {
            if (textBox_Edit_Points.Text == string.Empty)
            {
               textBox_Edit_Points.Text= "10";
            }

            if (textBox_Edit_Amp.Text == string.Empty)
            {
               textBox_Edit_Amp.Text = "0.5";
            }
            p_sPoints = textBox_Edit_Points.Text;
            p_sAmplitude = textBox_Edit_Amp.Text;
         }
         catch
         {
         }
      }

      /// <summary>
      /// Updates only the active child; the text boxes are left unchanged, and the next
      /// WaveformShift_ call overwrites the child's values with the box contents.
      /// </summary>
      public void SetWaveformShiftProperties(long p_nIndex, double p_dbVal)
      {
         try
         {
            WaveformView ChildForm = (WaveformView)this.ActiveMdiChild;

            if (ChildForm != null)
            {
               ChildForm.SetWaveformShiftProperties(p_nIndex, p_dbVal);
            }
         }
         catch
         {

         }
      }

      /// <summary>
      /// Only the text boxes change here; the child picks up the values at the next WaveformShift_
      /// call, which copies them over.
      /// </summary>
      public void SetWaveformShiftProperties(string p_sPoints, string p_aAmp)
      {
         try
         {
            textBox_Edit_Points.Text = p_sPoints;
            textBox_Edit_Amp.Text = p_aAmp;
         }
         catch
         {

         }
      }



      /// <summary>
      /// A checked Rotate radio maps to true (rotate); otherwise false (shift).
      /// </summary>
      private void gradientButton_Left_ButtonClickEvent(object sender,	ElmeVel.GradientButton.ButtonClickEventHandlerArgs e)
      {
         if (rb_Rotate.Checked)
         {
            WaveformShift_Left(true);
         }
         else
         {
            WaveformShift_Left(false);
         }
      }

      private void gradientButton_Right_ButtonClickEvent(object sender,	ElmeVel.GradientButton.ButtonClickEventHandlerArgs e)
      {
         if (rb_Rotate.Checked)
         {
            this.WaveformShift_Right(true);
         }
         else
         {
            this.WaveformShift_Right(false);
         }
      }
       private void gradientButton_Up_ButtonClickEvent(object sender,	ElmeVel.GradientButton.ButtonClickEventHandlerArgs e)
      {
         WaveformShift_Up();
      }

      private void gradientButton_Down_ButtonClickEvent(object sender,	ElmeVel.GradientButton.ButtonClickEventHandlerArgs e)
      {
         WaveformShift_Down();
      }

      private void gradientButton_Center_ButtonClickEvent(object sender,	ElmeVel.GradientButton.ButtonClickEventHandlerArgs e)
      {
         this.WfmShift_Rotate();
      }

      /// <summary>
      /// Fills the modal ShiftProperties dialog from three registry values (Segment, VDirection and
      /// HDirection) and shows it. On OK it saves the choices, sets the panel's rotate or shift
      /// radio, copies the dialog's points and voltage into the boxes, runs one shift and updates
      /// m_sDirection. On Cancel nothing is written or shifted. Any exception is swallowed.
      /// </summary>
      public void WfmShift_Rotate()
      {
         bool bSuccess = false;
         string sRetVal = string.Empty;
         ArbRegistry Reg = new ArbRegistry();

         try
         {
            ShiftProperties OptionDialog = new	ShiftProperties(this);

            OptionDialog.VerticalDown.Checked = false;
            OptionDialog.VerticalUp.Checked = false;

            OptionDialog.RotateLeft.Checked = false;
            OptionDialog.RotateRight.Checked = true;
            OptionDialog.ShiftLeft.Checked = false;
            OptionDialog.ShiftRight.Checked = false;

            OptionDialog.VerticalSegment.Checked = false;
            OptionDialog.HorizontalSegment.Checked = true;

            // A missing Segment value selects vertical, which overrides the horizontal preset made
            // just above; a stored "0" also selects vertical, and anything else selects
            // horizontal.
            bSuccess = Reg.ReadRegistry( 0, "ShiftProperties", "Segment", ref	sRetVal);
            if( !bSuccess )
            {
               OptionDialog.VerticalSegment.Checked = true;
               OptionDialog.HorizontalSegment.Checked = false;
            }
            else
            {
               if(sRetVal == "0")
               {
                  OptionDialog.VerticalSegment.Checked = true;
                  OptionDialog.HorizontalSegment.Checked = false;
               }
               else
               {
                  OptionDialog.VerticalSegment.Checked = false;
                  OptionDialog.HorizontalSegment.Checked = true;
               }
            }

            // A missing VDirection defaults to up; "0" means down, and any other value means up.
            bSuccess = Reg.ReadRegistry( 0, "ShiftProperties", "VDirection", ref	sRetVal);
            if( !bSuccess )
            {
               OptionDialog.VerticalDown.Checked = false;
               OptionDialog.VerticalUp.Checked = true;
            }
            else
            {
               if(sRetVal == "0")
               {
                  OptionDialog.VerticalDown.Checked = true;
                  OptionDialog.VerticalUp.Checked = false;
               }
               else
               {
                  OptionDialog.VerticalDown.Checked = false;
                  OptionDialog.VerticalUp.Checked = true;
               }
            }

            // HDirection codes: "0" rotate right, "1" rotate left, "2" shift right, "3" shift
            // left. Any other stored value leaves the rotate-right preset set above.
            bSuccess = Reg.ReadRegistry( 0, "ShiftProperties", "HDirection", ref	sRetVal);
            if( !bSuccess )
            {
               OptionDialog.RotateLeft.Checked = false;
               OptionDialog.RotateRight.Checked = true;
               OptionDialog.ShiftLeft.Checked = false;
               OptionDialog.ShiftRight.Checked = false;
            }
            else
            {
               if(sRetVal == "0")
               {
                  OptionDialog.RotateLeft.Checked = false;
                  OptionDialog.RotateRight.Checked = true;
                  OptionDialog.ShiftLeft.Checked = false;
                  OptionDialog.ShiftRight.Checked = false;
               }
               else if(sRetVal == "1")
               {
                  OptionDialog.RotateLeft.Checked = true;
                  OptionDialog.RotateRight.Checked = false;
                  OptionDialog.ShiftLeft.Checked = false;
                  OptionDialog.ShiftRight.Checked = false;
               }
               else if(sRetVal == "2")
               {
                  OptionDialog.RotateLeft.Checked = false;
                  OptionDialog.RotateRight.Checked = false;
                  OptionDialog.ShiftLeft.Checked = false;
                  OptionDialog.ShiftRight.Checked = true;
               }
               else if(sRetVal == "3")
               {
                  OptionDialog.RotateLeft.Checked = false;
                  OptionDialog.RotateRight.Checked = false;
                  OptionDialog.ShiftLeft.Checked = true;
                  OptionDialog.ShiftRight.Checked = false;
               }
            }

            // Only OK changes anything; any other result leaves the registry, the panel and the
            // waveform as they were.
            DialogResult dr = OptionDialog.ShowDialog();
            if(dr == DialogResult.OK)
            {
               if(OptionDialog.VerticalSegment.Checked)
               {
                  // Segment and VDirection are written as integers, while HDirection is written as
                  // the strings "0" to "3".
                  Reg.WriteToRegistry( 0, "ShiftProperties", "Segment", 0);
               }
               else
               {
                  Reg.WriteToRegistry( 0, "ShiftProperties", "Segment", 1);
               }

               if(OptionDialog.VerticalDown.Checked)
               {
                  Reg.WriteToRegistry( 0, "ShiftProperties", "VDirection", 0);
               }
               else
               {
                  Reg.WriteToRegistry( 0, "ShiftProperties", "VDirection", 1);
               }

               if(OptionDialog.RotateRight.Checked)
               {
                  Reg.WriteToRegistry( 0, "ShiftProperties", "HDirection", "0");
               }
               else if(OptionDialog.RotateLeft.Checked)
               {
                  Reg.WriteToRegistry( 0, "ShiftProperties", "HDirection", "1");
               }
               else if(OptionDialog.ShiftRight.Checked)
               {
                  Reg.WriteToRegistry( 0, "ShiftProperties", "HDirection", "2");
               }
               else if(OptionDialog.ShiftLeft.Checked)
               {
                  Reg.WriteToRegistry( 0, "ShiftProperties", "HDirection", "3");
               }

               // Setting the panel radio makes later arrow-button clicks follow the mode chosen in
               // the dialog.
               if(OptionDialog.RotateRight.Checked || OptionDialog.RotateLeft.Checked)
               {
                  this.rb_Rotate.Checked = true;
               }
               else
               {
                  this.rb_Shift.Checked = true;
               }

               // The boxes must be updated before the shift calls below, because each
               // WaveformShift_ method reads its points and amplitude from these boxes.
               this.SetWaveformShiftProperties(OptionDialog.ShiftPoints, OptionDialog.ShiftVoltage);

               // A horizontal segment takes priority. If none of its four options is checked, no
               // shift runs.
               if(OptionDialog.HorizontalSegment.Checked)
               {
                  if(OptionDialog.RotateRight.Checked)
                  {
                     this.WaveformShift_Right(true);
                  }
                  else if(OptionDialog.RotateLeft.Checked)
                  {
                     this.WaveformShift_Left(true);
                  }
                  else if(OptionDialog.ShiftLeft.Checked)
                  {
                     this.WaveformShift_Left(false);
                  }
                  else if(OptionDialog.ShiftRight.Checked)
                  {
                     this.WaveformShift_Right(false);
                  }
               }
               else if(OptionDialog.VerticalSegment.Checked)
               {
                  this.m_sDirection = "UP";
                  if(OptionDialog.VerticalUp.Checked)
                  {
                     this.WaveformShift_Up();
                  }
                  else
                  {
                     this.WaveformShift_Down();
                  }
               }

               // The final direction depends only on the VerticalUp option, whichever segment was
               // chosen.
               if(OptionDialog.VerticalUp.Checked)
               {
                  this.m_sDirection = "UP";
               }
               else
               {
                  this.m_sDirection = "DOWN";
               }

            }

         }
         catch
         {
         }
      }
      /// <summary>
      /// Screens each key for the amplitude box. sText is the current text with the selection
      /// removed, which is what remains once the key replaces the selection. For example, "1.25"
      /// with "25" selected at SelectionStart 2 gives sText "1." and nSelStart 2. Any exception
      /// leaves the key unhandled, so it is accepted.
      /// </summary>
      private void textBox_Edit_Amp_KeyPress(object sender, KeyPressEventArgs e)
      {
         int nSelStart = 0;
         string sText = "";
         string sAmp = "";

         try
         {
            sAmp = textBox_Edit_Amp.Text;
            if (textBox_Edit_Amp.SelectionStart < 0)
               textBox_Edit_Amp.SelectionStart = 0;

            sText = sAmp.Remove(textBox_Edit_Amp.SelectionStart , textBox_Edit_Amp.SelectedText.Length );
            nSelStart = textBox_Edit_Amp.SelectionStart;

            //verify that a backspace was entered and handle it
            if( e.KeyChar == 0x08 )
            {
               // Backspace (0x08) is always accepted.
               e.Handled = false;
               return;
            }

            if( e.KeyChar == 0x18 || e.KeyChar == 0x16)
            {
               // Cut
               if( e.KeyChar == 0x18)
               {
                  // Ctrl+X (0x18) is always accepted.
                  e.Handled = false;
                  return;
               }
               else if( e.KeyChar == 0x16)
               {
                  // Paste
                  if(m_objValidateUtil.ValidateInputString(sText, 1) == false)
                  e.Handled = true;
                  else
                  e.Handled = false;

                  // Ctrl+V (0x16) is accepted or dropped according to ValidateInputString, run on
                  // sText with mode 1.
                  return;
               }
            }

            // Check to see if the max number of characters is reached and if so then drop key
            if(sText.Length > 5)
            {
               // Reached when six or more characters remain outside the selection. Text with five
               // remaining characters still accepts a key, so typing stops at six characters.
               e.Handled = true;
               return;
            }

            // Check to see if the minus sign is entered
            if(sText.Length == 0 && Convert.ToInt16(e.KeyChar) == 45)
            {
               // A minus sign (code 45) is accepted when nothing else remains in the box.
               e.Handled = false;
               return;
            }

            if(sText.Length > 0)
            {
               // Block the entry of the second minus sign
               if(Convert.ToInt16(e.KeyChar) == 45)
               {
                  // A minus sign is refused after the first position, or when one is already
                  // present. For example, typing "-" at position 0 of "2.5" is allowed, while
                  // typing it at position 1 is not.
                  if( nSelStart > 0 || sText.IndexOf("-") != -1)
                  {
                     e.Handled = true;
                     return;
                  }
                  else
                  {
                     if(nSelStart== 0)
                     {
                        e.Handled = false;
                        return;
                     }
                  }
               }

               //block the entry of the second decimal
               else if(sText.IndexOf(".") != -1 && Convert.ToInt16(e.KeyChar) == 46)
               {
                  // A second decimal point (code 46) is refused.
                  e.Handled = true;
                  return;
               }
            }

            // Every other key is left to IsValidKeyAmp, which receives the event args itself and
            // so makes the final decision on them.
            m_objValidateUtil.IsValidKeyAmp(e , nSelStart , sText);
         }
         catch
         {
         }
      }

      /// <summary>
      /// Normalizes the amplitude when focus leaves: the text is parsed and reformatted, and only
      /// if the formatted result is empty does it fall back to "0.5".
      /// </summary>
      private void textBox_Edit_Amp_Leave(object sender, System.EventArgs e)
      {
         try
         {
            string sEditAmp = textBox_Edit_Amp.Text;

            textBox_Edit_Amp.Text = m_objFormatUtil.FormatValue(m_objValidateUtil.GetValueFromString(sEditAmp));
            if (textBox_Edit_Amp.Text == string.Empty)
            {
               textBox_Edit_Amp.Text = "0.5";
            }
         }
         catch
         {
         }
      }

      /// <summary>
      /// Screens each key for the points box with the same backspace, cut, paste and length rules
      /// as the amplitude box; paste is checked with mode 0. Other keys go through ValidateInput.
      /// </summary>
      private void textBox_Edit_Points_KeyPress(object sender, KeyPressEventArgs e)
      {
         int nSelStart = 0;
         string s1Num = "";
         string sText = "";
         string sPoint = "";

         try
         {
            sPoint = textBox_Edit_Points.Text;
            if (textBox_Edit_Points.SelectionStart < 0)
               textBox_Edit_Points.SelectionStart = 0;

            sText = sPoint.Remove(textBox_Edit_Points.SelectionStart , textBox_Edit_Points.SelectedText.Length );
            nSelStart = textBox_Edit_Points.SelectionStart;

            //verify that a backspace was entered and handle it
            if( e.KeyChar == 0x08 )
            {
               e.Handled = false;
               return;
            }

            if( e.KeyChar == 0x18 || e.KeyChar == 0x16)
            {
               // Cut
               if( e.KeyChar == 0x18)
               {
                  e.Handled = false;
                  return;
               }
               else if( e.KeyChar == 0x16)
               {
                  // Paste
                  if(m_objValidateUtil.ValidateInputString(sText, 0) == false)
                  e.Handled = true;
                  else
                  e.Handled = false;

                  return;
               }
            }

            // Check to see if the max number of characters is reached and if so then drop key
            if(sText.Length > 5)
            {
               e.Handled = true;
            }
            else
            {

               // A true result from ValidateInput marks the key as rejected.
               if(m_objValidateUtil.ValidateInput(e.KeyChar, nSelStart , sText))
               {
                  e.Handled = true;
               }
               else
               {
                  s1Num  = e.KeyChar.ToString();
                  sPoint = sText.Insert(nSelStart, s1Num);

                  e.Handled = false;
               }
            }
         }
         catch
         {
         }
      }

      /// <summary>
      /// Here the "10" default replaces empty text before formatting, so an empty box ends up
      /// holding the formatted form of 10.
      /// </summary>
      private void textBox_Edit_Points_Leave(object sender, System.EventArgs e)
      {
         try
         {
            string sPoints = textBox_Edit_Points.Text;
            if (sPoints == string.Empty)
            {
               sPoints = "10";
            }
            textBox_Edit_Points.Text = m_objFormatUtil.FormatValue(m_objValidateUtil.GetValueFromString(sPoints));
         }
         catch
         {
         }
      }

      #endregion Waveform Shift

      #region Kill Threads

      /// <summary>
      /// FindWindowEx is called with the arguments in Win32 order: parent, child-after, class and
      /// title. A zero parent searches top-level windows, the class string limits the search to
      /// that class, and a zero title matches any title. Passing the last handle found as
      /// child-after moves the search forward, and the loop ends when the call returns zero. Each
      /// matching window whose title starts with one of the two prefixes is sent a synchronous
      /// WM_SYSCOMMAND with SC_CLOSE.
      /// </summary>
      private void KillTheUnWantedThreads()
      {
         IntPtr hwnd = IntPtr.Zero;
         IntPtr hwndVScroll = IntPtr.Zero;
         string sWin = "ARBEXPRESS";

         do
         {
            hwndVScroll = NativeWIN32.FindWindowEx( hwnd , hwndVScroll , sWin , IntPtr.Zero);
            if (! hwndVScroll.Equals(IntPtr.Zero))
            {
               NativeWIN32.STRINGBUFFER stringbuffer;
               // Titles are read up to a maximum of 256 characters.
               NativeWIN32.GetWindowText(hwndVScroll , out stringbuffer, 256);
               String sStr = stringbuffer.szText;
               if( sStr.Length > 0)
               {
                  if(sStr.StartsWith("GDI+ W"))
                  {
                     NativeWIN32.SendMessage(
                        hwndVScroll, 
                        NativeWIN32.Constants.Win32.WM_SYSCOMMAND, 
                        (IntPtr)(NativeWIN32.Constants.Win32.SC_CLOSE),
                        IntPtr.Zero);
                  }

                  if(sStr.StartsWith(".NET-BroadcastEventWindow"))
                  {
                     NativeWIN32.SendMessage(
                        hwndVScroll, 
                        NativeWIN32.Constants.Win32.WM_SYSCOMMAND, 
                        (IntPtr)(NativeWIN32.Constants.Win32.SC_CLOSE),
                        IntPtr.Zero);
                  }
               }
            }
         }
         while (! hwndVScroll.Equals(IntPtr.Zero) );
      }

      /// <summary>
      /// Passes every process with that name to FindPopupToKill, which closes its matching windows
      /// and then ends it. GetProcessesByName also returns the calling process if its name matches.
      /// </summary>
      private void Kill2()
      {
         System.Diagnostics.Process[] arProc = System.Diagnostics.Process.GetProcessesByName("ARBEXPRESS");
         foreach (System.Diagnostics.Process p in arProc)
         {
            this.FindPopupToKill(p);

            System.Diagnostics.ProcessThreadCollection processThreadCollection = p.Threads;
            int nCount = processThreadCollection.Count;
         }
      }

      /// <summary>
      /// The windows of every thread are enumerated and closed by title before Process.Kill runs,
      /// so they are asked to close before the process is ended. EnumThreadWindows calls the
      /// delegate synchronously, so the local delegate stays alive for as long as it is used.
      /// </summary>
      protected void FindPopupToKill(System.Diagnostics.Process p)
      {
         foreach (System.Diagnostics.ProcessThread pt in p.Threads)
         {
            int threadID = pt.Id;
            NativeWIN32.EnumThreadProc ewp = new NativeWIN32.EnumThreadProc(MyEnumThreadWindowsProc);
            NativeWIN32.EnumThreadWindows(threadID, ewp, IntPtr.Zero);
         }

         p.Kill();
      }

      /// <summary>
      /// Always returns true, so the enumeration continues through every window of the thread.
      /// Windows with empty titles are skipped; the others get SC_CLOSE if their title starts with
      /// either prefix.
      /// </summary>
      private bool MyEnumThreadWindowsProc(IntPtr hwnd, IntPtr lParam)
      {
         NativeWIN32.STRINGBUFFER stringbuffer;
         NativeWIN32.GetWindowText(hwnd , out stringbuffer, 256);
         String sStr = stringbuffer.szText;
         if( sStr.Length == 0)
         {
            return true;
         }
         else
         {
            if(sStr.StartsWith("GDI+ W"))
            {
               NativeWIN32.SendMessage(hwnd , NativeWIN32.Constants.Win32.WM_SYSCOMMAND , (IntPtr)(NativeWIN32.Constants.Win32.SC_CLOSE),
                  IntPtr.Zero);
            }

            if(sStr.StartsWith(".NET-BroadcastEventWindow"))
            {
               NativeWIN32.SendMessage(hwnd, NativeWIN32.Constants.Win32.WM_SYSCOMMAND , (IntPtr)(NativeWIN32.Constants.Win32.SC_CLOSE),
                  IntPtr.Zero);
            }
         }
         return true;
      }
      #endregion

      private void rb_Change_ClkIn_CheckedChanged(object sender, EventArgs e)
      {
         if (rb_Change_ClkIn.Checked)
         {            
            this.ChangeExistingWfm = false;
         }
         else
         {
            this.ChangeExistingWfm = false;
         }
      }

      private void rb_Change_Clk_Existing_CheckedChanged(object sender, EventArgs e)
      {

         if (rb_Change_Clk_Existing.Checked)
         {
            this.ChangeExistingWfm = true;
         }
         else
         {
            this.ChangeExistingWfm = true;
         }
      }

   }

   /// <summary>
   /// All three arrays are static, so every instance reads and writes the same data, and calling
   /// Dispose on any one instance clears them for all.
   /// </summary>
   public class GlobalClass : IDisposable
   {
      private static double[] m_objData = null;
      private static int[] m_objM1 = null;
      private static int[] m_objM2 = null;

      /// <summary>
      /// True after a successful SetDataValue and until Dispose; the marker arrays do not affect
      /// it.
      /// </summary>
      public static bool IsDataAvailable
      {
         get
         {
            if (m_objData != null)
            {
               return true;
            }
            return false;
         }
      }
      public GlobalClass()
      {
      }
      public void SetDataValue(double[] p_dbVal)
      {
         try
         {
            // The argument is copied into a new array, so later changes to the caller's array do
            // not reach the stored data. A null argument throws in GetLength before the
            // assignment, so the exception is traced and the previous array stays in place.
            m_objData = new double[p_dbVal.GetLength(0)];
            Array.Copy(p_dbVal, m_objData, p_dbVal.GetLength(0));
         }
         catch
         {
            System.Diagnostics.Trace.WriteLine("\n EXCEPTION:- in SetDataValue in GlobalClass");
         }
      }
      /// <summary>
      /// Returns the stored array itself, not a copy, so changes the caller makes to it change the
      /// shared data.
      /// </summary>
      public double[] GetDataValue()
      {
         return m_objData;
      }
      public void SetMarker1Val(int[] p_aM1)
      {
         try
         {
            // Same copy rule as SetDataValue: the caller's array is copied, and a null argument
            // leaves the previous marker array in place.
            m_objM1 = new int[p_aM1.GetLength(0)];
            Array.Copy(p_aM1, m_objM1, p_aM1.GetLength(0));
         }
         catch
         {
            System.Diagnostics.Trace.WriteLine("\n EXCEPTION:- in SetMarker1Val in GlobalClass");
         }
      }
      public int[] GetMarker1Val()
      {
         return m_objM1;
      }
      public void SetMarker2Val(int[] p_aM2)
      {
         try
         {
            // Same copy rule: the caller's array is copied, and a null argument leaves the
            // previous marker array in place.
            m_objM2 = new int[p_aM2.GetLength(0)];
            Array.Copy(p_aM2, m_objM2, p_aM2.GetLength(0));
         }
         catch
         {
            System.Diagnostics.Trace.WriteLine("\n EXCEPTION:- in SetMarker2Val in GlobalClass");
         }
      }
      public int[] GetMarker2Val()
      {
         return m_objM2;
      }


      /// <summary>
      /// Only clears the shared references, after which IsDataAvailable returns false and every
      /// getter returns null.
      /// </summary>
      public void Dispose()
      {
         m_objData = null;
         m_objM1 = null;
         m_objM2 = null;
      }
   }

   #endregion Class MainForm
}
