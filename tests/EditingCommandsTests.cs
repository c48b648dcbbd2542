using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DisplayComponent;
using Xunit;

namespace WaveExpress.Tests
{
	// The editing commands of a Wave Book as the main window hands them on: its toolbar and menu
	// items through WaveformView.ExecuteToolbarCommands, the shift panel through its MainForm
	// methods, and the modal boxes answered as a user would.
	[Collection("WinForms")]
	public class EditingCommandsTests : IDisposable
	{
		readonly MainForm m_objForm;
		readonly DotNetBarManager m_objBars;

		public EditingCommandsTests()
		{
			MainForm.documentCount = 0;
			m_objForm = new MainForm(null, null);
			m_objForm.Show();
			m_objForm.ShowPasteType = false;
			m_objBars = (DotNetBarManager)typeof(MainForm).GetField("dotNetBarManager1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_objForm);
		}

		public void Dispose()
		{
			foreach (CalibMDIDoc objDoc in m_objForm.DocList)
				objDoc.isDirty[0] = objDoc.isDirty[1] = false;
			m_objForm.Dispose();
		}

		BaseItem Item(string bar, string name)
		{
			BaseItem item = m_objBars.Bars[bar].Items[name];
			return item ?? m_objBars.Bars[bar].Items["tb_PD_Interpolation"].SubItems[name];
		}

		// A new blank book whose waveform is the ramp 0, 1, 2, ..
		WaveformView NewRamp()
		{
			typeof(MainForm).GetMethod("dotNetBarManager1_ItemClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(m_objForm, new object[] { Item("TB_Standard", "tb_New"), EventArgs.Empty });
			WaveformView objView = (WaveformView)m_objForm.ActiveMdiChild;
			double[] data = objView.GetWaveformData(0);
			for (int i = 0; i < data.Length; i++)
				data[i] = i;
			return objView;
		}

		static double[] Ramp(int p_nFrom, int p_nCount)
		{
			double[] data = new double[p_nCount];
			for (int i = 0; i < p_nCount; i++)
				data[i] = p_nFrom + i;
			return data;
		}

		static double[] Part(double[] data, int from, int count)
		{
			double[] part = new double[count];
			Array.Copy(data, from, part, 0, count);
			return part;
		}

		static T Find<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		// Cut takes the cursor range out and turns Undo on; Undo puts it back, Redo takes it out again.
		[Fact]
		public void CutIsUndoneAndRedone()
		{
			WaveformView objView = NewRamp();
			objView.arbDisplayWfm1.SetCursorPosition(100L, 109L);
			objView.ExecuteToolbarCommands(Item("TB_Standard", "tb_Cut"));
			Assert.Equal(1014, objView.GetWaveformData(0).Length);
			Assert.Equal(110, objView.GetWaveformData(0)[100]);
			Assert.True(Item("TB_Standard", "tb_Undo").Enabled);

			objView.ExecuteToolbarCommands(Item("TB_Standard", "tb_Undo"));
			Assert.Equal(Ramp(0, 1024), objView.GetWaveformData(0));
			Assert.True(Item("TB_Standard", "tb_Redo").Enabled);
			objView.ExecuteToolbarCommands(m_objBars.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_Redo"]);
			Assert.Equal(1014, objView.GetWaveformData(0).Length);
			Assert.False(Item("TB_Standard", "tb_Redo").Enabled);
		}

		// A range copied in one book is pasted into another at its active cursor, and from the
		// book's right-click menu at its end.
		[Fact]
		public void CopyIsPastedIntoAnotherBook()
		{
			WaveformView objBook1 = NewRamp();
			objBook1.arbDisplayWfm1.SetCursorPosition(19L, 10L);
			objBook1.ExecuteToolbarCommands(Item("TB_Standard", "tb_Copy"));
			Assert.True(Item("TB_Standard", "tb_Paste").Enabled);

			WaveformView objBook2 = NewRamp();
			Assert.NotSame(objBook1, objBook2);
			objBook2.arbDisplayWfm1.SetCursorPosition(5L, 500L);
			objBook2.ExecuteToolbarCommands(Item("TB_Standard", "tb_Paste"));
			double[] data = objBook2.GetWaveformData(0);
			Assert.Equal(1034, data.Length);
			Assert.Equal(Ramp(0, 5), Part(data, 0, 5));
			Assert.Equal(Ramp(10, 10), Part(data, 5, 10));
			Assert.Equal(5, data[15]);

			ContextMenu objMenu = (ContextMenu)typeof(WaveformView).GetField("contextMenu_Display", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objBook2);
			objMenu.MenuItems[1].PerformClick();     // Paste at End
			data = objBook2.GetWaveformData(0);
			Assert.Equal(1044, data.Length);
			Assert.Equal(1023, data[1033]);
			Assert.Equal(Ramp(10, 10), Part(data, 1034, 10));
			Assert.Equal(Ramp(0, 1024), objBook1.GetWaveformData(0));
		}

		// Zoom In and a drag on the plot show the dragged span (Fit and Zoom Out turn on); Fit to
		// Window shows the whole waveform again.
		[Fact]
		public void ZoomShowsTheDraggedSpanAndFitShowsAll()
		{
			WaveformView objView = NewRamp();
			ArbDisplayWfm objDisp = objView.arbDisplayWfm1;
			PictureBox objPlot = objDisp.m_WfmDisplayPicCtrl;
			long nUnderMouse = -1;
			objDisp.ArbMouseMoveEvt += (s, e) => nUnderMouse = e.MouseMoveEvent.m_nSamplingIndex;
			Action<string, MouseButtons, int, int> mouse = (handler, button, x, y) => typeof(Control)
				.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(objPlot, new object[] { new MouseEventArgs(button, 1, x, y, 0) });

			objView.ExecuteToolbarCommands(Item("TB_Zoom", "tb_ZoomIn"));
			Assert.True(((ButtonItem)Item("TB_Zoom", "tb_ZoomIn")).Checked);
			mouse("OnMouseDown", MouseButtons.Left, objPlot.Width / 4, 10);
			mouse("OnMouseMove", MouseButtons.Left, objPlot.Width / 2, objPlot.Height - 10);
			mouse("OnMouseUp", MouseButtons.Left, objPlot.Width / 2, objPlot.Height - 10);
			mouse("OnMouseMove", MouseButtons.None, objPlot.Width / 2, 10);
			Assert.InRange(nUnderMouse, 380, 390);
			Assert.True(Item("TB_Zoom", "tb_Fit2Wnd").Enabled);
			Assert.True(Item("TB_Zoom", "tb_ZoomOut").Enabled);

			objView.ExecuteToolbarCommands(Item("TB_Zoom", "tb_Fit2Wnd"));
			mouse("OnMouseMove", MouseButtons.None, objPlot.Width / 2, 10);
			Assert.InRange(nUnderMouse, 509, 513);
			Assert.False(Item("TB_Zoom", "tb_Fit2Wnd").Enabled);
			Assert.False(((ButtonItem)Item("TB_Zoom", "tb_ZoomIn")).Checked);
		}

		// Point draw with compile on the fly off: the points change nothing until Compile, which
		// draws straight lines between them under linear interpolation. Turned off from the menu,
		// its bar goes away.
		[Fact]
		public void PointDrawCompileInterpolatesBetweenThePoints()
		{
			WaveformView objView = NewRamp();
			objView.ExecuteToolbarCommands(Item("TB_Waveform", "tb_PD_Enable"));
			Assert.True(((ButtonItem)Item("TB_Waveform", "tb_PD_Enable")).Checked);
			objView.ExecuteToolbarCommands(Item("TB_PointDraw_Bar", "tb_PD_OntheFly_Enable"));
			objView.ExecuteToolbarCommands(Item("TB_PointDraw_Bar", "tb_PD_Inter_Linear"));
			Assert.True(((ButtonItem)Item("TB_PointDraw_Bar", "tb_PD_Inter_Linear")).Checked);
			Assert.True(Item("TB_PointDraw_Bar", "tb_PD_Compile").Enabled);
			objView.arbDisplayWfm1.GetPointDrawData().Add(100, 0);
			objView.arbDisplayWfm1.GetPointDrawData().Add(200, -50);
			Assert.Equal(150, objView.GetWaveformData(0)[150]);

			objView.ExecuteToolbarCommands(Item("TB_PointDraw_Bar", "tb_PD_Compile"));
			double[] data = objView.GetWaveformData(0);
			Assert.Equal(0, data[100], 6);
			Assert.Equal(-25, data[150], 6);
			Assert.Equal(-50, data[200], 6);
			Assert.Equal(99, data[99]);
			Assert.Equal(201, data[201]);

			objView.ExecuteToolbarCommands(m_objBars.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_PointDraw"].SubItems["mnuCh_EnablePtDraw"]);
			Assert.False(objView.arbDisplayWfm1.m_bPointDraw);
			Assert.False(m_objBars.Bars["TB_PointDraw_Bar"].Visible);
		}

		// The centre button of the shift panel opens the shift settings; a shift left by 3 points
		// moves the samples between the cursors and fills the end with zeros.
		[Fact]
		public void ShiftSettingsShiftTheWaveformByTheirPoints()
		{
			WaveformView objView = NewRamp();
			objView.arbDisplayWfm1.SetCursorPosition(0L, 9L);
			using (new ModalAnswerer(form =>
			{
				Find<TextBox>(form, "textBox_Points").Text = "3";
				((ShiftProperties)form).HorizontalSegment.Checked = true;
				((ShiftProperties)form).ShiftLeft.Checked = true;
				Find<Button>(form, "btn_Ok").PerformClick();
			}))
				m_objForm.WfmShift_Rotate();

			Assert.Equal(new double[] { 3, 4, 5, 6, 7, 8, 9, 0, 0, 0, 10 }, Part(objView.GetWaveformData(0), 0, 11));
		}

		// Waveform Math from the book's right-click menu: the scalar product doubles the waveform
		// and Undo brings the old one back; a vector product keeps to the cursor range.
		[Fact]
		public void ScalarMathMultipliesTheWaveformAndIsUndone()
		{
			WaveformView objView = NewRamp();
			ContextMenu objMenu = (ContextMenu)typeof(WaveformView).GetField("contextMenu_Display", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objView);
			using (new ModalAnswerer(form =>
			{
				Find<RadioButton>(form, "RB_ScalarMath").Checked = true;
				Find<RadioButton>(form, "RB_Mul").Checked = true;
				Find<CheckBox>(form, "CB_Cursors").Checked = false;
				Find<TextBox>(form, "txtBox_Val").Text = "2";
				Find<Button>(form, "btn_OK").PerformClick();
			}))
				objMenu.MenuItems[5].PerformClick();     // Waveform Math...

			double[] data = objView.GetWaveformData(0);
			Assert.Equal(new double[] { 0, 2, 4, 6 }, Part(data, 0, 4));
			Assert.Equal(2046, data[1023]);
			Assert.Equal(data, objView.GetDocument().GetWaveformSeries(0).m_dbVal);
			objView.ExecuteToolbarCommands(Item("TB_Standard", "tb_Undo"));
			Assert.Equal(Ramp(0, 1024), objView.GetWaveformData(0));

			// With the cursor option, the vector product with a copied range changes only the
			// cursor range.
			objView.arbDisplayWfm1.SetCursorPosition(10L, 19L);
			objView.ExecuteToolbarCommands(Item("TB_Standard", "tb_Copy"));
			using (new ModalAnswerer(form =>
			{
				Find<RadioButton>(form, "RB_VectorMath").Checked = true;
				Find<RadioButton>(form, "RB_Mul").Checked = true;
				Find<CheckBox>(form, "CB_Cursors").Checked = true;
				Find<Button>(form, "btn_OK").PerformClick();
			}))
				objMenu.MenuItems[5].PerformClick();     // Waveform Math...
			data = objView.GetWaveformData(0);
			Assert.Equal(Ramp(0, 10), Part(data, 0, 10));
			Assert.Equal(new double[] { 100, 121 }, Part(data, 10, 2));
			Assert.Equal(Ramp(20, 10), Part(data, 20, 10));
		}

		// Validate checks the points against the chosen model: 20000 points are too many for an
		// AFG310 (16384 at most) and fit an AWG520; with none chosen, the first model, an AWG710.
		[Fact]
		public void ValidateRejectsAWaveformTooLongForTheModel()
		{
			m_objForm.m_nWaveformSize = 20000;
			WaveformView objView = NewRamp();
			m_objForm.InstrName = "AFG310";
			using (ModalAnswerer answerer = new ModalAnswerer(null))
			{
				objView.ExecuteToolbarCommands(Item("TB_Waveform", "tb_Validate"));
				m_objForm.InstrName = "AWG520";
				objView.ExecuteToolbarCommands(Item("TB_Waveform", "tb_Validate"));
				m_objForm.InstrName = null;
				objView.ExecuteToolbarCommands(Item("TB_Waveform", "tb_Validate"));
				Assert.Equal(3, answerer.Messages.Count);
				Assert.StartsWith("\n1005:Total number of points exceeds maximum memory", answerer.Messages[0]);
				Assert.Equal("The waveform is valid for AWG520.", answerer.Messages[1]);
				Assert.Equal("The waveform is valid for AWG710.", answerer.Messages[2]);
			}
		}
	}
}
