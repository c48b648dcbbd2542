/*
 * Builds and paints the parts of the waveform display panel around the plot: the cursor entry
 * boxes and waveform selectors, the scroll bars, the grid ticks, the axis numbers and unit
 * captions, the cursor lines with their arrow tips, and the marker captions. The creation methods
 * add controls to the panel and wire their events. The draw methods read the shared axis state in
 * m_objAutoAxis. DrawGrid sets m_bDrawGrid and recomputes the X and Y intervals, and both label
 * painters return early until that flag is set. Most methods swallow every exception, so a failure
 * only leaves that part unbuilt or unpainted.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Arbitrary;

namespace DisplayComponent
{
	public partial class ArbDisplayWfm : System.Windows.Forms.Panel
	{
		//Create Cursor input field
        private void CreateCursorLabel()
        {
            // Any exception while building the controls is swallowed, so a failure leaves the
            // panel without some or all of these controls rather than stopping construction.
            try
            {
                // Every field is created before any property is set, because the panels' AddRange
                // calls below need the child controls to already exist.
                panel_cur = new Panel();
                panel_wfm = new Panel();
                radioButton_wfm1 = new RadioButton();
                radioButton_wfm2 = new RadioButton();
                label_cur1 = new Label();
                textBox_cur1 = new TextBox();
                textBox_cur2 = new TextBox();
                label_cur2 = new Label();

                panel_cur.BorderStyle = BorderStyle.Fixed3D;
                panel_cur.Controls.AddRange(new System.Windows.Forms.Control[] {
                textBox_cur2,
                label_cur2,
                textBox_cur1,
                label_cur1});
                // The cursor panel starts 60 pixels from the left, the same left margin the label
                // painters add to picture coordinates.
                panel_cur.Location = new System.Drawing.Point(60, 0);
                panel_cur.Name = "panel_cur";
                panel_cur.Size = new System.Drawing.Size(296, 32);
                panel_cur.TabIndex = 0;
                panel_cur.BackColor = Color.FromArgb(216, 230, 253);
                // Pointer moves over the panel go to panel_cur_MouseMove, which puts the default
                // arrow back in case a drag shape was showing.
                panel_cur.MouseMove += new MouseEventHandler(panel_cur_MouseMove);

                // 
                // panel_wfm
                // 
                panel_wfm.BorderStyle = BorderStyle.Fixed3D;
                panel_wfm.Controls.AddRange(new System.Windows.Forms.Control[] {
                radioButton_wfm2,
                radioButton_wfm1});
                // The waveform panel sits 10 pixels right of the cursor panel: 60 + 296 + 10 =
                // 366.
                panel_wfm.Location = new System.Drawing.Point(60 + panel_cur.Width + 10, 0);
                panel_wfm.Name = "panel_wfm";
                panel_wfm.Size = new System.Drawing.Size(192, 32);
                panel_wfm.TabIndex = 1;
                panel_wfm.BackColor = Color.FromArgb(216, 230, 253);
                panel_wfm.MouseMove += new MouseEventHandler(panel_wfm_MouseMove);

                // 
                // radioButton_wfm1
                // 
                radioButton_wfm1.BackColor = Color.Transparent;
                radioButton_wfm1.Location = new System.Drawing.Point(8, 6);
                radioButton_wfm1.Name = "radioButton_wfm1";
                radioButton_wfm1.Size = new System.Drawing.Size(83, 16);
                radioButton_wfm1.TabIndex = 0;
                radioButton_wfm1.Text = "Waveform 1";
                // The CheckedChanged handlers for both radio buttons are wired here. Their code is
                // elsewhere in the class.
                radioButton_wfm1.CheckedChanged += new EventHandler(radioButton_wfm1_CheckedChanged);

                // 
                // radioButton_wfm2
                // 
                radioButton_wfm2.BackColor = Color.Transparent;
                radioButton_wfm2.Location = new Point(104, 6);
                radioButton_wfm2.Name = "radioButton_wfm2";
                radioButton_wfm2.Size = new System.Drawing.Size(83, 16);
                radioButton_wfm2.TabIndex = 1;
                radioButton_wfm2.Text = "Waveform 2";
                // Waveform 2 starts disabled, so only the first waveform can be picked until
                // something enables it.
                radioButton_wfm2.Enabled = false;
                radioButton_wfm2.CheckedChanged += new EventHandler(radioButton_wfm2_CheckedChanged);

                // 
                // label_cur1
                // 
                label_cur1.Location = new System.Drawing.Point(8, 6);
                label_cur1.Name = "label_cur1";
                label_cur1.Size = new System.Drawing.Size(52, 16);
                label_cur1.TabIndex = 2;
                label_cur1.Text = "Cursor 1";

                // 
                // textBox_cur1
                // 
                textBox_cur1.Enabled = true;
                textBox_cur1.Location = new Point(72, 4);
                textBox_cur1.Name = "textBox_cur1";
                textBox_cur1.Size = new System.Drawing.Size(72, 20);
                textBox_cur1.TabIndex = 3;
                textBox_cur1.Text = "";
                // KeyPress filters each typed character through IsValidKeyPressForCursors. KeyDown
                // applies both boxes when Enter is pressed.
                textBox_cur1.KeyPress += new KeyPressEventHandler(textBox_cur1_KeyPress);
                textBox_cur1.KeyDown += new KeyEventHandler(textBox_cur1_KeyDown);

                // 
                // textBox_cur2
                // 
                textBox_cur2.Enabled = true;
                textBox_cur2.Location = new System.Drawing.Point(216, 4);
                textBox_cur2.Name = "textBox_cur2";
                textBox_cur2.Size = new System.Drawing.Size(72, 16);
                textBox_cur2.TabIndex = 5;
                textBox_cur2.Text = "";
                textBox_cur2.KeyPress += new KeyPressEventHandler(textBox_cur2_KeyPress);
                textBox_cur2.KeyDown += new KeyEventHandler(textBox_cur2_KeyDown);

                // 
                // label_cur2
                // 
                label_cur2.Location = new System.Drawing.Point(152, 6);
                label_cur2.Name = "label_cur2";
                label_cur2.Size = new System.Drawing.Size(52, 16);
                label_cur2.TabIndex = 4;
                label_cur2.Text = "Cursor 2";

                // The two panels become visible only once they are added to this control's
                // collection.
                this.Controls.Add(panel_cur);
                this.Controls.Add(panel_wfm);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Changes the system cursor type to default when the mouse pointer is on a labels using the control.
        /// </summary>
        private void panel_cur_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The chosen cursor type is stored in shared state before it is applied, so other code
            // reading m_objCurrentSystemCursorType sees the default arrow.
            m_objCurrentSystemCursorType = SystemCursor.CURSOR_DEFAULT;
            UpdateSystemCursor(m_objCurrentSystemCursorType, this.panel_cur);
        }

        /// <summary>
        /// Works like panel_cur_MouseMove, but for the waveform selector panel.
        /// </summary>
        private void panel_wfm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            m_objCurrentSystemCursorType = SystemCursor.CURSOR_DEFAULT;
            UpdateSystemCursor(m_objCurrentSystemCursorType, this.panel_wfm);
        }

        /// <summary>
        /// Resets the pointer to the default arrow when it enters the horizontal scroll bar.
        /// </summary>
        private void hScrollBar1_MouseEnter(object sender, System.EventArgs e)
        {
            m_objCurrentSystemCursorType = SystemCursor.CURSOR_DEFAULT;
            UpdateSystemCursor(m_objCurrentSystemCursorType, hScrollBar1);
        }
        /// <summary>
        /// Handles the pointer entering the vertical scroll bar and resets the shape the same way
        /// as the horizontal handler.
        /// </summary>
        private void vScrollBar1_MouseEnter(object sender, System.EventArgs e)
        {
            m_objCurrentSystemCursorType = SystemCursor.CURSOR_DEFAULT;
            UpdateSystemCursor(m_objCurrentSystemCursorType, hScrollBar1);
        }

        
        /// <summary>
        /// The caret position is passed on because the filter accepts different characters at the
        /// start of the text than after it.
        /// </summary>
        private void textBox_cur1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            int nCaretPos = this.textBox_cur1.SelectionStart;// get current cursor position

            this.IsValidKeyPressForCursors(e, nCaretPos, this.textBox_cur1.Text);
        }

        /// <summary>
        /// Move Cursor 1 on carriage return
        /// </summary>
        private void textBox_cur1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Only Enter acts. Both text boxes are read, so pressing Enter in either box places
            // both cursors at once.
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                long		position_1 = 0;
				long		position_2 = 0;
				double		dposition_1 = 0;
				double		dposition_2 = 0;
                // In unit type 1, values are whole sample points. In unit type 0, the text goes
                // through GetValueFromString and the double overload of SetCursorPosition.
                if (m_nUnitType == 1)
                {
                    // If either box is empty or does not hold a whole number, the cursors are
                    // left where they are.
                    if (long.TryParse(this.textBox_cur1.Text, out position_1) &&
                        long.TryParse(this.textBox_cur2.Text, out position_2))
                        SetCursorPosition(position_1, position_2);
                }
                else if (m_nUnitType == 0)
                {
                    dposition_1 = GetValueFromString(this.textBox_cur1.Text);
                    dposition_2 = GetValueFromString(this.textBox_cur2.Text);
                    SetCursorPosition(dposition_1, dposition_2);
                }
                // The drag events fire and the display is invalidated even when parsing failed, so
                // listeners get the cursors' current positions either way.
                FireCursorDragEvent(m_objCursor1);
                FireCursorDragEvent(m_objCursor2);
                InvalidateDispComp();
            }
        }

        /// <summary>
        /// Move Cursor 2 on carriage return
        /// </summary>
        private void textBox_cur2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Same as the cursor 1 handler: Enter in this box also reads and applies both boxes.
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                long position_1 = 0;
                long position_2 = 0;
                double dposition_1 = 0;
                double dposition_2 = 0;
                if (m_nUnitType == 1)
                {
                    if (long.TryParse(this.textBox_cur1.Text, out position_1) &&
                        long.TryParse(this.textBox_cur2.Text, out position_2))
                        SetCursorPosition(position_1, position_2);
                }
                else if (m_nUnitType == 0)
                {
                    dposition_1 = GetValueFromString(this.textBox_cur1.Text);
                    dposition_2 = GetValueFromString(this.textBox_cur2.Text);
                    SetCursorPosition(dposition_1, dposition_2);
                }
                FireCursorDragEvent(m_objCursor1);
                FireCursorDragEvent(m_objCursor2);
                InvalidateDispComp();
            }
        }

        /// <summary>
        /// Filters keys for cursor 2 with the same rules as cursor 1.
        /// </summary>
        private void textBox_cur2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
             int nCaretPos = this.textBox_cur2.SelectionStart;// get current cursor position

            this.IsValidKeyPressForCursors(e, nCaretPos, this.textBox_cur2.Text);
        }

        /// <summary>
        /// Accepts or rejects a typed character by setting e.Handled; true discards the key.
        /// Character code 8 is backspace. Unit types other than 0 and 1 leave e.Handled untouched,
        /// so every key is accepted.
        /// </summary>
        private void IsValidKeyPressForCursors(System.Windows.Forms.KeyPressEventArgs e, int p_nCaretPos, string p_sText)
        {
            if (m_nUnitType == 1)
            {
                // In points mode only digits and backspace are allowed, so a point count cannot
                // contain a sign, decimal point or letter.
                if (((e.KeyChar >= '0') && (e.KeyChar <= '9')) || (e.KeyChar == 8))
                {
                    e.Handled = false; //valid
                }
                else
                {
                    e.Handled = true;//invalid
                }
            }
            else if (m_nUnitType == 0)
            {
                int nCaretPos = p_nCaretPos;//get current cursor position

                // At the start of the text a value may begin only with a digit or '.', so no unit
                // letter can come first.
                if (nCaretPos == 0)//cursor is at first possition in text box
                {
                    if (((e.KeyChar >= '0') && (e.KeyChar <= '9')) ||
                        (e.KeyChar == 8) ||
                        (e.KeyChar == '.'))
                    {
                        e.Handled = false; //valid
                    }
                    else
                    {
                        e.Handled = true;// invalid
                    }
                }
                else if (nCaretPos > 0)//cursor is somewhere in between text in text box
                {
                    // This reads the last character of the whole text, not the one before the
                    // caret, and stores it in the shared m_cPrev.
                    char [] cPrev  = p_sText.ToCharArray(p_sText.Length-1,1);
                    m_cPrev = cPrev[0];//saving the previous character

                    // After the start, the accepted set adds the suffix letters m, s, u, n and p.
                    // Anything else is rejected outright.
                    if (((e.KeyChar >= '0') && (e.KeyChar <= '9')) ||
                        (e.KeyChar == '.') ||
                        (e.KeyChar == 'm') ||
                        (e.KeyChar == 's') ||
                        (e.KeyChar == 'u') ||
                        (e.KeyChar == 8)   ||
                        (e.KeyChar == 'n') ||
                        (e.KeyChar == 'p'))
                    {
                        if (e.KeyChar != 8)//if entered character is not backspace
                        {
                            // When the caret is inside the text rather than at its end, digits,
                            // '.', m, u, n and p are accepted at once without the checks below.
                            // Only 's' falls through to them.
                            if (nCaretPos < p_sText.Length)
                            {
                                if (((e.KeyChar >= '0') && (e.KeyChar <= '9')) ||
                                    (e.KeyChar == '.') ||
                                    (e.KeyChar == 'm') ||
                                    (e.KeyChar == 'u') ||
                                    (e.KeyChar == 'n') ||
                                    (e.KeyChar == 'p'))
                                {
                                    e.Handled = false; //valid
                                    return;
                                }
                            }

                            // Once the text ends in 's', nothing more but backspace can be typed.
                            // For example, after "10ms" a further '5' is rejected.
                            if ((m_cPrev == 's'))//if the previous character is 's'
                            {
                                e.Handled = true;// invalid
                                return;
                            }
                            else if ((m_cPrev == '.') && (e.KeyChar == '.'))
                            {
                                e.Handled = true;// invalid
                                return;
                            }
                        }
                            // Backspace, and any character that passed the checks above, is
                            // accepted.
                            e.Handled = false; //valid
                    }
                    else
                    {
                        e.Handled = true;// invalid
                        return;
                    }
                }
            }
        }


        /// <summary>
        /// Creates the vertical scroll bar and adds it to the panel. Any failure is swallowed.
        /// </summary>
        private void CreateVScrollBars()
        {
            try
            {
                vScrollBar1 = new System.Windows.Forms.VScrollBar();
                vScrollBar1.Name = "vScrollBar1";
                vScrollBar1.TabIndex = 0;
                vScrollBar1.Scroll +=new ScrollEventHandler(vScrollBar1_Scroll);
                this.vScrollBar1.MouseEnter += new System.EventHandler(this.vScrollBar1_MouseEnter);
                this.Controls.Add(vScrollBar1);
                // The width is set after the bar is added to the control collection.
                vScrollBar1.Width = 15;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates the horizontal scroll bar and adds it to the panel. Any failure is swallowed.
        /// </summary>
        private void CreateHScrollBars()
        {
            try
            {
                this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
                this.hScrollBar1.Name = "hScrollBar1";
                this.hScrollBar1.TabIndex = 0;
                this.hScrollBar1.Scroll += new ScrollEventHandler(this.hScrollBar1_Scroll);
                this.hScrollBar1.MouseEnter += new System.EventHandler(this.hScrollBar1_MouseEnter);
                this.hScrollBar1.Width = 10;
                this.hScrollBar1.Show();
                this.Controls.Add(hScrollBar1);
                // SetHScrollLocation runs only after the bar is added, so it positions a control
                // that is already on the panel.
                SetHScrollLocation();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Must run before the label painters in a paint pass: setting m_bDrawGrid is what allows
        /// DrawYAxisLabel and DrawXAxisLabel to draw.
        /// </summary>
        private void DrawGrid(System.Windows.Forms.PaintEventArgs e, Waveform p_objWfmData)
        {
            try
            {
                m_bDrawGrid = true;
                // The axes are set from the waveform first, then both tick intervals are worked
                // out from those ranges. Swapping these calls would compute intervals from stale
                // ranges.
                SetPicWfmAxis(p_objWfmData);
                m_objAutoAxis.SetIntervals(ref m_objAutoAxis.m_objWfmXAxis1);
                m_objAutoAxis.SetIntervals(ref m_objAutoAxis.m_objWfmYAxis1);
            }
            catch
            {
            }

        }

        /// <summary>
        /// Draws a horizontal line at each Y major interval between the axis minimum and maximum.
        /// White 6-pixel ticks go at both picture edges, with a gray graticule line between them
        /// when m_bEnableGraticule is set.
        /// </summary>
        private void DrawYAxis(System.Windows.Forms.PaintEventArgs e)
        {
            double							dYPosition = 0;
			double							fYVal = 0;
			float							fLeft = 0;
			long							nTemp = 0; 

            // The gray channel value comes from the MAX_PD_COUNT constant, used for all three
            // colour components.
            Pen TickPen = new Pen(Color.FromArgb(MAX_PD_COUNT,MAX_PD_COUNT,MAX_PD_COUNT));
            TickPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            TickPen.Width = 1;

            Pen BackTickPen = new Pen(Color.White);
            BackTickPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            BackTickPen.Width = 1;

            fLeft = 0;
		
            try
            {
                // A zero-height range draws nothing, since no tick positions can be spread over
                // it.
                if(m_objAutoAxis.m_objWfmYAxis1.m_nMinVal != m_objAutoAxis.m_objWfmYAxis1.m_nMaxVal)
                {
                    // Rounds min/interval to the nearest whole count: adding 0.5 for non-negative
                    // values and subtracting 0.5 for negative ones makes the truncating cast round
                    // half away from zero.
                    if(m_objAutoAxis.m_objWfmYAxis1.m_nMinVal >= 0)
                    {
                        nTemp =  (long) ((m_objAutoAxis.m_objWfmYAxis1.m_nMinVal / m_objAutoAxis.m_objWfmYAxis1.m_nMajorInterval) + 0.5);
                    }
                    else
                    {
                        nTemp =  (long) ((m_objAutoAxis.m_objWfmYAxis1.m_nMinVal / m_objAutoAxis.m_objWfmYAxis1.m_nMajorInterval) - 0.5);
                    }
                    fYVal = nTemp  * m_objAutoAxis.m_objWfmYAxis1.m_nMajorInterval;

                    // Steps up one interval if rounding landed below the minimum. For example, min
                    // 0.3 and interval 1 gives (long)0.8 = 0, and 0 < 0.3 moves the first tick to
                    // 1. Min -2.3 gives (long)-2.8 = -2, which is already inside the range.
                    if(fYVal < m_objAutoAxis.m_objWfmYAxis1.m_nMinVal)
                    {
                        fYVal += m_objAutoAxis.m_objWfmYAxis1.m_nMajorInterval;
                    }
                
                    while(fYVal <= m_objAutoAxis.m_objWfmYAxis1.m_nMaxVal)
                    {
                        dYPosition = m_objAutoAxis.ScaledPixel(fYVal, m_objAutoAxis.m_objWfmYAxis1);
                        // The scaled pixel is subtracted from the picture height, so it is counted
                        // from the bottom edge.
                        dYPosition = ((float)(this.m_WfmDisplayPicCtrl.Height) - dYPosition);

                        e.Graphics.DrawLine(BackTickPen, fLeft, (float)dYPosition , 6, (float) dYPosition);
                        e.Graphics.DrawLine(BackTickPen, (this.m_WfmDisplayPicCtrl.Width - 6), (float)dYPosition, (float) this.m_WfmDisplayPicCtrl.Width, (float) dYPosition);
                        if(m_bEnableGraticule)
                        {
                            e.Graphics.DrawLine(TickPen, 6, (float)dYPosition, (float)(this.m_WfmDisplayPicCtrl.Width - 6), (float)dYPosition);
                        }

                        // Without this check a zero or negative interval would never move fYVal
                        // past the maximum and the loop would not end. One line is drawn before it
                        // returns.
                        if(m_objAutoAxis.m_objWfmYAxis1.m_nMajorInterval <= 0)
                        {
                            return;
                        }
                        fYVal += m_objAutoAxis.m_objWfmYAxis1.m_nMajorInterval;
                    
                    }
                }
            }
            catch
            {
            }
            TickPen.Dispose();
            BackTickPen.Dispose();
        }

        /// <summary>
        /// Draws a vertical line at each X major interval. White 5-pixel ticks go at the top and
        /// bottom of the picture, with a gray graticule line between them when m_bEnableGraticule
        /// is set.
        /// </summary>
        private void DrawXAxis(System.Windows.Forms.PaintEventArgs e)
        {
            double							dXPosition = 0;
			float							fXPosition = 0, fTop = 0, fEnd = 0;
			long							nTemp = 0;
			string							strFormat = "", strUnit = "";
			double							dTimeExp = 0;

            Pen TickPen = new Pen(Color.FromArgb(MAX_PD_COUNT,MAX_PD_COUNT,MAX_PD_COUNT));
            TickPen.Width= 1;
			TickPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

            Pen BackTickPen = new Pen(Color.White);
            BackTickPen.Width= 1;
			BackTickPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

            fTop = 0;
            fEnd = fTop + m_WfmDisplayPicCtrl.Height;
            
            try
            {
                // In points mode the shared major interval is rounded to a whole number and
                // written back, so later readers, including DrawXAxisLabel, see the rounded step.
                if (m_nUnitType == 1)
                {
                    m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval = (long)
                        (m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval + 0.5);
                }
                else
                {
                    // In time mode, LabelFormat receives the axis maximum by reference together
                    // with the exponent, format and unit outputs.
                    m_objAutoAxis.LabelFormat(ref m_objAutoAxis.m_objWfmXAxis1.m_nMaxVal, ref dTimeExp,
                        ref strFormat, ref strUnit);
                }
                // A zero interval is forced to 1 so the tick loop below always advances.
                if (m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval == 0)
                {
                    m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval = 1;
                }
                if (m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval != 0)
                {
                    // Only +0.5 is added before truncating, so no correction is made for a
                    // negative minimum, and the first tick may fall left of the minimum.
                    // DrawXAxisLabel skips any such ticks.
                    nTemp = (long)(m_objAutoAxis.m_objWfmXAxis1.m_nMinVal /
                        m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval + 0.5);
                    dXPosition = nTemp * m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval;

                    while (dXPosition <= m_objAutoAxis.m_objWfmXAxis1.m_nMaxVal)
                    {
                        fXPosition = (float)(m_objAutoAxis.ScaledPixel(dXPosition, m_objAutoAxis.m_objWfmXAxis1));

                        e.Graphics.DrawLine(BackTickPen, (float)fXPosition , (float)fTop,
                            (float)fXPosition, (float)5);
                        e.Graphics.DrawLine(BackTickPen, (float)fXPosition , (float)fEnd,
                            (float)fXPosition, (float)(fEnd - 5));
                        if(m_bEnableGraticule)
                        {
                            e.Graphics.DrawLine(TickPen, (float)fXPosition , (float)(fTop + 5),
                                (float)fXPosition, (float)(fEnd - 5));
                        }
                        dXPosition += m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval;

                    }
                }
                else
                {
                    dXPosition = m_objAutoAxis.m_objWfmXAxis1.m_nMinVal;
                    fXPosition = (float)(m_objAutoAxis.ScaledPixel(dXPosition, m_objAutoAxis.m_objWfmXAxis1));
                    e.Graphics.DrawLine(TickPen, (float)fXPosition , (float)fTop,
                        (float)fXPosition, (float)(fEnd));
                }
            }
            catch
            {
            }
            TickPen.Dispose();
            BackTickPen.Dispose();
        }
        /// <summary>
        /// Writes the Y tick values to the left of the plot, right-aligned at x = 60, then draws
        /// the unit caption left of the widest number.
        /// </summary>
        private void DrawYAxisLabel(System.Windows.Forms.PaintEventArgs e)
        {
            double							dYPosition = 0;
			double							fYVal = 0, fLabelVal = 0;
			float							maxLabelWidth = 0, leftMargin = 0;
			long							nTemp = 0; 
			double							dVoltExp =0;
			string							strFormat = "", strUnit = "";
			double							dLabelRange = 0;
            Brush TextBrush = new SolidBrush(m_TickColor); 
            SizeF size;
            
			try
            {
                // Nothing is drawn until DrawGrid has set m_bDrawGrid.
                if(!m_bDrawGrid)
                    return;
                if(m_objAutoAxis.m_objWfmYAxis1.m_nMinVal != m_objAutoAxis.m_objWfmYAxis1.m_nMaxVal)
                {
                    // Same first-tick rounding as DrawYAxis, so each label lines up with its grid
                    // line.
                    if(m_objAutoAxis.m_objWfmYAxis1.m_nMinVal >= 0)
                    {
                        nTemp =  (long) ((m_objAutoAxis.m_objWfmYAxis1.m_nMinVal / m_objAutoAxis.m_objWfmYAxis1.m_nMajorInterval) + 0.5);
                    }
                    else
                    {
                        nTemp =  (long) ((m_objAutoAxis.m_objWfmYAxis1.m_nMinVal / m_objAutoAxis.m_objWfmYAxis1.m_nMajorInterval) - 0.5);
                    }

                    fYVal = nTemp  * m_objAutoAxis.m_objWfmYAxis1.m_nMajorInterval;

                    if(fYVal < m_objAutoAxis.m_objWfmYAxis1.m_nMinVal)
                    {
                        fYVal += m_objAutoAxis.m_objWfmYAxis1.m_nMajorInterval;
                    }

                    // The endpoint with the larger magnitude sets the label format. For example,
                    // min -5 and max 2 uses -5, so every label shares one exponent and unit
                    // prefix.
                    if(Math.Abs(m_objAutoAxis.m_objWfmYAxis1.m_nMaxVal) > Math.Abs(m_objAutoAxis.m_objWfmYAxis1.m_nMinVal))
                    {
                        dLabelRange = m_objAutoAxis.m_objWfmYAxis1.m_nMaxVal;
                    }
                    else
                    {
                        dLabelRange = m_objAutoAxis.m_objWfmYAxis1.m_nMinVal;
                    }
                    
                    m_objAutoAxis.LabelFormat(ref dLabelRange, ref dVoltExp,
                        ref strFormat, ref strUnit);
                
                    maxLabelWidth = 0;
                    while(fYVal <= m_objAutoAxis.m_objWfmYAxis1.m_nMaxVal)
                    {
                        dYPosition = m_objAutoAxis.ScaledPixel(fYVal, m_objAutoAxis.m_objWfmYAxis1);
                        // The label value is taken before fYVal is advanced, so it matches the
                        // position just computed.
                        fLabelVal = fYVal / dVoltExp;
                        fYVal += m_objAutoAxis.m_objWfmYAxis1.m_nMajorInterval;
                    
                        // Converts to panel coordinates: flipped against the panel height, shifted
                        // up by 60 and by the marker strip height, and centred on the tick by half
                        // the font height.
                        dYPosition = this.Height-dYPosition-60 - m_nMarkerHeight -  m_objLabelFont.Height/2;

                        size = e.Graphics.MeasureString(fLabelVal.ToString(strFormat), m_objLabelFont);
                        
                        // Right-aligns each number against x = 60. For example, a label 24 pixels
                        // wide starts at x = 36.
                        leftMargin = 60.0f - size.Width;

                        if(size.Width > maxLabelWidth)
                            maxLabelWidth = size.Width;

                        e.Graphics.DrawString(fLabelVal.ToString(strFormat), m_objLabelFont, TextBrush, 
                            (leftMargin), (float)dYPosition);
                    }
                    // The widest label width is passed on so the unit caption clears every number.
                    this.DrawVoltLabel(e, strUnit, maxLabelWidth);
                }
                TextBrush.Dispose();
            }
			catch
            {
            }
        }

        /// <summary>
        /// Writes the X tick values below the plot, each centred under its tick, then draws the
        /// axis caption.
        /// </summary>
        private void DrawXAxisLabel(System.Windows.Forms.PaintEventArgs e)
        {
			double							dXPosition = 0, dTemp = 0;
			string							strXLabel;
			long							nTemp = 0;
			string							strFormat = "", strUnit = "";
			double							dTimeExp = 0;
			Brush TextBrush = new SolidBrush(m_TickColor);
          
            try
            {
                if(!m_bDrawGrid)
                    return;
                // Points mode rounds the shared major interval to a whole number here too. Time
                // mode gets the divisor and format from LabelFormat.
                if (m_nUnitType == 1)
                {
                    m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval = 
                        (long) (m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval + 0.5);
                }
                else
                {    
                    m_objAutoAxis.LabelFormat(ref m_objAutoAxis.m_objWfmXAxis1.m_nMaxVal, 
                        ref dTimeExp, ref strFormat, ref strUnit);
                }

                if (m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval != 0)
                {
                    nTemp =  (long) (m_objAutoAxis.m_objWfmXAxis1.m_nMinVal / 
                        m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval + 0.5);
                    dXPosition = nTemp * m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval;
                    
                    while(dXPosition <= m_objAutoAxis.m_objWfmXAxis1.m_nMaxVal)
                    {
                        // Ticks that rounded to the left of the axis minimum are stepped past
                        // without a label.
                        if(dXPosition < m_objAutoAxis.m_objWfmXAxis1.m_nMinVal)
                        {
                            dXPosition += m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval;
                            continue;
                        }

                        dTemp = m_objAutoAxis.ScaledPixel(dXPosition, m_objAutoAxis.m_objWfmXAxis1);
                        if(m_nUnitType == 1)
                        {
                            // Points are labelled with the raw value. Time values are divided by
                            // dTimeExp and formatted with strFormat.
                            strXLabel = dXPosition.ToString();
                        }
                        else
                        {
                            strXLabel = ((double)(dXPosition / dTimeExp)).ToString(strFormat);
                        }
						
						SizeF size = e.Graphics.MeasureString(strXLabel, m_objLabelFont);
                        
                        // The 60-pixel offset moves picture coordinates into the panel, and half
                        // the text width centres the label on its tick.
                        e.Graphics.DrawString(strXLabel, m_objLabelFont, TextBrush, 
							(float)dTemp + 60.0f - size.Width/2 , (float)(this.Height-50));

                        dXPosition += m_objAutoAxis.m_objWfmXAxis1.m_nMajorInterval;
                    }
                    TextBrush.Dispose();
                }
                // strUnit stays empty in points mode, and DrawPointsLabel ignores it in that mode.
                this.DrawPointsLabel(e, strUnit);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Draws the X axis caption centred below the tick labels. It reads "Points" in unit type
        /// 1, otherwise the prefix passed in followed by "seconds".
        /// </summary>
        private void DrawPointsLabel(System.Windows.Forms.PaintEventArgs e, string p_sExp)
        {
			string							strXUnit = "";
			StringFormat drawFormat = new StringFormat();
			SolidBrush						TextBrush = new SolidBrush(m_TickColor); 

            try
            {
                
                if (m_nUnitType == 1)
                {
                    strXUnit = "Points";
                }
                else
                {
                    strXUnit = p_sExp + " ";
                    strXUnit += "seconds";
                }

                SizeF size = e.Graphics.MeasureString(strXUnit, m_objUnitFont);
				drawFormat.FormatFlags = StringFormatFlags.DirectionRightToLeft;
				// Centres the caption on the picture's midpoint, shifted 60 pixels into panel
				// coordinates.
				float leftMargin = (float)(this.m_WfmDisplayPicCtrl.Width/2+60) - size.Width/2.0f;
                PointF point = new PointF(leftMargin ,(float)(this.Height-40));
                e.Graphics.DrawString(strXUnit, m_objUnitFont, TextBrush, point, drawFormat);
                TextBrush.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Draws the Y unit caption, the prefix followed by " V" or just "V", vertically centred on
        /// the picture and placed left of the tick numbers.
        /// </summary>
        private void DrawVoltLabel(System.Windows.Forms.PaintEventArgs e, string p_sUnits, float p_nMaxLabelWidth)
        {
			float							nLeftMargin = 0;
			string							strVoltLabel = "";
			StringFormat					drawFormat = new StringFormat();
			SizeF							size;
			PointF							point;
            SolidBrush TextBrush = new SolidBrush(m_TickColor); 
            
			try
            {
                size = e.Graphics.MeasureString("  V", m_objUnitFont);

				// Places the caption left of the widest number with an 8-pixel gap. For example,
				// numbers 30 wide and "  V" 20 wide give 60 - 30 - 20 - 8 = 2.
				nLeftMargin = 60.0f - p_nMaxLabelWidth - size.Width - 8.0f;

                size = e.Graphics.MeasureString("  V", m_objUnitFont);
                point = new PointF(nLeftMargin ,(float)(this.m_WfmDisplayPicCtrl.Height/2+60.0f) - size.Height/2);

                if(p_sUnits != "")
                {
                    strVoltLabel = p_sUnits + " V";
                }
                else
                {
                    strVoltLabel = "V";
                }
                e.Graphics.DrawString(strVoltLabel, m_objUnitFont, TextBrush, point, drawFormat);
                TextBrush.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Draws a cursor as a vertical 2-pixel line at the x position of its sample index. Nothing
        /// is drawn when cursors are hidden or the cursor is out of range.
        /// </summary>
        private void DrawCursor(System.Windows.Forms.PaintEventArgs e, WfmCursor p_objCursor)
        {
            PointF point = new PointF(GetLocfromPoint(p_objCursor.m_nSamplingIndex), 0);
            
            if(!m_bCursorVisible)
                return;

            Pen TickPen = new Pen(p_objCursor.m_nColor, 2);
            
            // An unselected cursor of priority 0 is dash-dot-dot. Every other cursor, and any
            // selected one, is solid.
            if ( p_objCursor.m_bSelected == false ) // show dash lines instead of solid lines
                if ( p_objCursor.m_nPriority == 0 ) // only for cursor1
                    TickPen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                else
                    TickPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            else
            {
                TickPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            }

            try
            {
				if(IsCursorInRange(p_objCursor))
                {										
					// The line runs from the cursor's own y position down to the picture height.
					// When markers are visible, a second line runs to the marker strip height.
					e.Graphics.DrawLine(TickPen, point.X, p_objCursor.m_nYPos, point.X, m_WfmDisplayPicCtrl.Height);

					if(m_bMarkerVisible)
					{
						e.Graphics.DrawLine(TickPen, point.X, p_objCursor.m_nYPos, point.X, m_MarkerPicCtrl.Height);
					}
                }
            }
            catch
            {
            }
            TickPen.Dispose();
        }

        /// <summary>
        /// Draws a cursor's head above the plot: a filled triangle pointing down, a small box
        /// holding an image chosen by the cursor style, and an info tip when the cursor is
        /// selected.
        /// </summary>
        private void DrawArrow(System.Windows.Forms.PaintEventArgs e, WfmCursor p_objCursor)
        {
            float nXVal, nYVal = 40, StringYVal = 0;
            PointF point = new PointF(GetLocfromPoint(p_objCursor.m_nSamplingIndex), 0);
            
            RectangleF r1;

            
            Brush myBrush = new SolidBrush(p_objCursor.m_nColor);
            Brush myBrushBackStatic = new SolidBrush(Color.FromArgb(128, 128, 128));

            
            try
            {
                // The 60-pixel offset turns the picture x position into panel coordinates. The
                // 10-by-10 box is centred on it at y = 40.
                nXVal = point.X + 60;
                r1 = new RectangleF (nXVal-5, nYVal, 10, 10);

                // Nothing is drawn for a cursor that is right of the picture, hidden, or out of
                // range.
                if(point.X > m_WfmDisplayPicCtrl.Width)
                {
                    return;
                }
                if(!m_bCursorVisible)
                {
                    return;
                }
                if(!IsCursorInRange(p_objCursor))
                {
                    return;
                }
            
                // The triangle's tip is at y = 60 and its 10-pixel base at y = 50, just below the
                // box.
                PointF[] pts = {new PointF(nXVal,60),
                                   new PointF(nXVal-5,50),
                                   new PointF(nXVal+5,50)};
				// Style 0 picks image 0 from CursorImageList. Any other style picks image 1.
				if(p_objCursor.m_nStyle == 0)
				{
					StringYVal = 0;
				}
				else
				{
					StringYVal = 1;
				}
                e.Graphics.FillPolygon(myBrush, pts);

                Pen TipBorder = new Pen(Color.Black, 2);
                e.Graphics.DrawRectangle(TipBorder, r1.Left, r1.Top, r1.Width, r1.Height);
                e.Graphics.FillRectangle(myBrushBackStatic, r1.Left, r1.Top-1, r1.Width, r1.Height-1);

                SizeF size;
                size = e.Graphics.MeasureString(m_sCursorInfoTip, m_CursorInfoFont);

                nXVal = r1.Left + 15;
                nYVal = r1.Top - 6;
                int nWidth = (int)size.Width + 20;
                // The tip is text width + 20 wide and 10 - 1 + 10 + 7 = 26 pixels tall, starting
                // 15 pixels right of the box and 6 above it.
                int nHeight = (int)r1.Height - 1 + 10 + 7;

                if(p_objCursor.m_bSelected)
                {
                    // A tip that would pass the control's right edge moves to the left. For
                    // example, x 500, width 120 and Right 600 gives 620 > 600, so x becomes 500 -
                    // 120 - 20 = 360.
                    if(nXVal + nWidth > this.Right)
                    {
                        nXVal = nXVal - nWidth;
                        nXVal = nXVal - 20;
                    }

                    e.Graphics.FillRectangle(m_CursorTipBrush, nXVal, nYVal, nWidth, nHeight);
                    e.Graphics.DrawRectangle(m_CursorTipBorder, nXVal, nYVal, nWidth, nHeight);

                    e.Graphics.DrawString(m_sCursorInfoTip, m_CursorInfoFont, m_CursorTextBrush, nXVal+10, nYVal);
                }

                CursorImageList.Draw(e.Graphics, (int)r1.X + 1, (int)r1.Y, (int) r1.Width + 1, (int) r1.Height, (int) StringYVal);

                // These styles are set again on every arrow drawn, turning on user painting,
                // double buffering and repaint on resize for the panel.
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint , true);
                this.SetStyle(ControlStyles.DoubleBuffer , true);
                this.SetStyle(ControlStyles.ResizeRedraw, true);

                TipBorder.Dispose();
                myBrush.Dispose();
                myBrushBackStatic.Dispose();
            }
            catch
            {
            }
        }
		
		/// <summary>
		/// To display marker labels
		/// </summary>
		private void DrawMarkerLables(System.Windows.Forms.PaintEventArgs e)
		{
			string							strMkr1 = "Mkr1";
			string							strMkr2 = "Mkr2";
			float							nYVal1, nYVal2, nXVal;

			Brush TextBrush = new SolidBrush(m_TickColor);
			SizeF size;
			size = e.Graphics.MeasureString(strMkr1, m_objMkrLabelFont);
			
			// Both captions are right-aligned against the marker picture's left edge, using the
			// width of "Mkr1".
			nXVal = (float) (m_MarkerPicCtrl.Left - size.Width);
			// The captions are centred at 3/8 and 7/8 of the marker strip height. The division is
			// on integers, so a height of 40 gives offsets of 15 and 35.
			nYVal1 = (float) (m_MarkerPicCtrl.Top + (m_MarkerPicCtrl.Height * 3)/8) - size.Height/2;
			nYVal2 = (float) (m_MarkerPicCtrl.Top + (m_MarkerPicCtrl.Height * 7)/8) - size.Height/2;
           
			e.Graphics.DrawString(strMkr1, m_objMkrLabelFont, TextBrush, nXVal, nYVal1);
			e.Graphics.DrawString(strMkr2, m_objMkrLabelFont, TextBrush, nXVal, nYVal2);
			TextBrush.Dispose();
		}
		
    }
}
