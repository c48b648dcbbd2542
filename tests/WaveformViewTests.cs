using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Xunit;

namespace WaveExpress.Tests
{
	// The Wave Book windows as the main window drives them: its menu and toolbar items through
	// dotNetBarManager1_ItemClick, a file named on the command line through Open_CmdLine, and the
	// modal boxes the program opens answered as a user would.
	[Collection("WinForms")]
	public class WaveformViewTests : IDisposable
	{
		readonly string m_sDir = Path.Combine(Path.GetTempPath(), "wfmview" + Guid.NewGuid().ToString("N"));
		readonly MainForm m_objForm;
		readonly DotNetBarManager m_objBars;

		public WaveformViewTests()
		{
			Directory.CreateDirectory(m_sDir);
			MainForm.documentCount = 0;
			m_objForm = new MainForm(null, null);
			m_objForm.Show();
			m_objBars = (DotNetBarManager)typeof(MainForm).GetField("dotNetBarManager1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_objForm);
		}

		public void Dispose()
		{
			m_objForm.Dispose();
			Directory.Delete(m_sDir, true);
		}

		object Call(string method, params object[] args)
		{
			return typeof(MainForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m_objForm, args);
		}

		void Click(BaseItem item)
		{
			Call("dotNetBarManager1_ItemClick", item, EventArgs.Empty);
		}

		WaveformView Active { get { return (WaveformView)m_objForm.ActiveMdiChild; } }

		string Write(string name, double clock, double[] data)
		{
			string path = Path.Combine(m_sDir, name);
			INFO_WFM2 info = new INFO_WFM2();
			info.lSize = data.Length;
			info.dblClock = clock;
			int[] m1 = new int[data.Length], m2 = new int[data.Length];
			CFileManager saver = new CFileManager();
			saver.SetInfo_wfm2(ref info);
			saver.SetData(ref data, ref m1, ref m2);
			Assert.Equal(0, saver.FileSave(2, new StringBuilder(path), 1, 0));
			return path;
		}

		static T Find<T>(Form form, string name) where T : Control
		{
			return (T)Array.Find(form.Controls.Find(name, true), c => c.Visible);
		}

		// File > New makes a blank Wave Book at the main window's clock; saved and opened from the
		// command line it comes back in a second window with the same samples and clock. Close All then
		// closes both saved books and turns the document commands off.
		[Fact]
		public void NewBlankSavedAndOpenedAgainGivesASecondWindowWithTheSameSamplesAndClock()
		{
			m_objForm.m_dbSR = 2.5e7;
			Click(m_objBars.Bars["TB_Standard"].Items["tb_New"]);
			WaveformView objBook1 = Active;
			Assert.Equal("Wave Book1-Waveform1.wfm", objBook1.Text);
			double[] data = objBook1.GetWaveformData(0);
			Assert.Equal(new double[1024], data);
			Assert.True(m_objBars.Bars["TB_Standard"].Items["tb_Save"].Enabled);
			Assert.StartsWith("Clock: 25MS/s   Points: 1024", m_objBars.Bars["Main_statusBar"].Items["st_WfmClock"].Text);

			for (int i = 0; i < data.Length; i++)
				data[i] = Math.Sin(i / 50.0);
			// What Save As does with the file chosen in its dialog; Save then writes that file again.
			string path = Path.Combine(m_sDir, "book1.wfm"), caption = "";
			objBook1.GetDocument().SaveDocumentAs(0, path, "wfm", 2, ref caption);
			data[5] = 0.5;
			Click(m_objBars.Bars["TB_Standard"].Items["tb_Save"]);
			Assert.Equal("Wave Book1-book1.wfm", objBook1.Text);

			Call("Open_CmdLine", path);
			WaveformView objBook2 = Active;
			Assert.NotSame(objBook1, objBook2);
			Assert.Equal("Wave Book2-book1.wfm", objBook2.Text);
			Assert.Equal(data, objBook2.GetWaveformData(0));
			Assert.Equal(2.5e7, objBook2.GetDocument().GetWaveformSeries(0).m_dbSamplingRate);

			Click(m_objBars.Bars["mainmenu"].Items["mnu_Window"].SubItems["mnu_CloseAll"]);
			Assert.Null(m_objForm.ActiveMdiChild);
			Assert.Empty(m_objForm.DocList);
			Assert.Equal(0, MainForm.documentCount);
			Assert.False(m_objBars.Bars["TB_Standard"].Items["tb_Save"].Enabled);
		}

		// Closing a book with an unsaved waveform asks first; cancelling the question keeps the book
		// and ends Close All (which would otherwise try the same window again and again).
		[Fact]
		public void CloseAllStopsAtAnUnsavedBookWhoseQuestionIsCancelled()
		{
			Click(m_objBars.Bars["TB_Standard"].Items["tb_New"]);
			WaveformView objView = Active;
			using (ModalAnswerer answerer = new ModalAnswerer(null))
			{
				Click(m_objBars.Bars["mainmenu"].Items["mnu_Window"].SubItems["mnu_CloseAll"]);
				Assert.Equal(new[] { "Save changes to Wave Book1-Waveform1.wfm?" }, answerer.Messages);
			}
			Assert.Same(objView, Active);
			Assert.Single(m_objForm.DocList);
		}

		// File > Exit stops at a book whose question is cancelled, as Close All does: the book after
		// it, with nothing to ask, is not closed and the program goes on.
		[Fact]
		public void ExitStopsAtAnUnsavedBookWhoseQuestionIsCancelled()
		{
			Click(m_objBars.Bars["TB_Standard"].Items["tb_New"]);
			Click(m_objBars.Bars["TB_Standard"].Items["tb_New"]);
			Active.GetDocument().isDirty[0] = false;
			using (ModalAnswerer answerer = new ModalAnswerer(null))
			{
				Click(m_objBars.Bars["mainmenu"].Items["mnu_File"].SubItems["mnu_Exit"]);
				Assert.Equal(new[] { "Save changes to Wave Book1-Waveform1.wfm?" }, answerer.Messages);
			}
			Assert.Equal(2, m_objForm.MdiChildren.Length);
		}

		// Closing the active book leaves the other one active, and the main window takes it up (its
		// points in the status bar): under Mono that activation raises no MdiChildActivate.
		[Fact]
		public void ClosingTheActiveBookHandsTheMainWindowToTheBookLeft()
		{
			m_objForm.m_nWaveformSize = 2000;
			Click(m_objBars.Bars["TB_Standard"].Items["tb_New"]);
			WaveformView objBook1 = Active;
			m_objForm.m_nWaveformSize = 1024;
			Click(m_objBars.Bars["TB_Standard"].Items["tb_New"]);
			Active.GetDocument().isDirty[0] = false;
			Active.Close();
			Assert.Same(objBook1, Active);
			Assert.StartsWith("Clock: 1MS/s   Points: 2000", m_objBars.Bars["Main_statusBar"].Items["st_WfmClock"].Text);

			// A book made after an earlier one closed takes a number that no open book holds.
			Click(m_objBars.Bars["TB_Standard"].Items["tb_New"]);
			WaveformView objBook2 = Active;
			objBook1.GetDocument().isDirty[0] = false;
			objBook1.Close();
			Click(m_objBars.Bars["TB_Standard"].Items["tb_New"]);
			Assert.NotEqual(objBook2.GetDocument().docID, Active.GetDocument().docID);
			Assert.NotEqual(objBook2.Text, Active.Text);
		}

		// A book whose title bar is clicked (Mono's window manager hands it to MdiClient.ActivateChild)
		// after a control of the Shortcuts panel had the focus is the one the main window takes up,
		// also when it was the active book before that control.
		[Fact]
		public void TheBookClickedAfterTheShortcutsPanelHadTheFocusIsTakenUp()
		{
			List<WaveformView> books = new List<WaveformView>();
			foreach (int size in new int[] { 1000, 1400 })
			{
				m_objForm.m_nWaveformSize = size;
				Click(m_objBars.Bars["TB_Standard"].Items["tb_New"]);
				books.Add(Active);
			}
			m_objForm.ActiveControl = (Control)typeof(MainForm).GetField("textBox_Edit_Points", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_objForm);
			MdiClient client = (MdiClient)Array.Find(m_objForm.Controls.Cast<Control>().ToArray(), c => c is MdiClient);
			MethodInfo titleClick = typeof(MdiClient).GetMethod("ActivateChild", BindingFlags.NonPublic | BindingFlags.Instance);
			titleClick.Invoke(client, new object[] { books[0] });
			titleClick.Invoke(client, new object[] { books[1] });
			Assert.Same(books[1], Active);
			Assert.StartsWith("Clock: 1MS/s   Points: 1400", m_objBars.Bars["Main_statusBar"].Items["st_WfmClock"].Text);
		}

		// With the time axis read from the settings at start (MainTimeScale), a new book starts on it,
		// though the display's load sets the axis to samples.
		[Fact]
		public void ANewBookStartsOnTheTimeAxisReadAtStart()
		{
			m_objForm.MainTimeScale = true;
			Click(m_objBars.Bars["TB_Standard"].Items["tb_New"]);
			Assert.Equal((int)DisplayComponent.ArbDisplayWfm.XUnitType.UNIT_TIME, Active.arbDisplayWfm1.GetXUnitType());
		}

		// An edit after a save counts as a change: closing asks again (cancelled, the book stays).
		// Saved again, the book closes without a question though the display reports its undo state.
		// A save the file library fails (its folder is not there) leaves the waveform unsaved.
		[Fact]
		public void AnEditAfterASaveIsAskedAboutOnCloseAndAReportedUndoStateIsNot()
		{
			Click(m_objBars.Bars["TB_Standard"].Items["tb_New"]);
			WaveformView objView = Active;
			string caption = "";
			objView.GetDocument().SaveDocumentAs(0, Path.Combine(m_sDir, "none", "a.wfm"), "wfm", 2, ref caption);
			Assert.True(objView.GetDocument().GetWaveformSeries(0).IsNewWaveform);
			objView.GetDocument().SaveDocumentAs(0, Path.Combine(m_sDir, "a.wfm"), "wfm", 2, ref caption);
			objView.arbDisplayWfm1.SetCursorPosition(10, 20);
			objView.ExecuteToolbarCommands(m_objBars.Bars["TB_Standard"].Items["tb_Cut"]);
			using (ModalAnswerer answerer = new ModalAnswerer(null))
			{
				objView.Close();
				Assert.Single(answerer.Messages);
				Assert.Same(objView, Active);
				Click(m_objBars.Bars["TB_Standard"].Items["tb_Save"]);
				objView.UpdateState();
				objView.Close();
				Assert.Single(answerer.Messages);
			}
			Assert.Null(m_objForm.ActiveMdiChild);
		}

		// With the Multi Waveform choice set to the open book and the new waveform's clock, a second
		// file goes into the same window as waveform 2 and the book takes its clock.
		[Fact]
		public void OpenIntoTheChosenBookAddsTheSecondWaveformAndTakesItsClock()
		{
			double[] a = { 0, 1, 2, 3 }, b = { 0.5, -0.5, 0.25, -0.25 };
			Call("Open_CmdLine", Write("a.wfm", 1e6, a));
			WaveformView objView = Active;
			m_objForm.SetMultiWfmProp(1, "Wave Book1", 1);
			Call("Open_CmdLine", Write("b.wfm", 4e6, b));

			Assert.Same(objView, Active);
			Assert.Equal(2, objView.GetDocument().WfmSeriesList.Count);
			Assert.True(objView.IsMultipleWaveformPresent());
			Assert.Equal(1, objView.ActiveWaveform);
			Assert.Equal(a, objView.GetWaveformData(0));
			Assert.Equal(b, objView.GetWaveformData(1));
			Assert.Equal(4e6, objView.GetDocument().GetWaveformSeries(0).m_dbSamplingRate);
			Assert.Equal("Wave Book1-a.wfm, b.wfm", objView.Text);
		}

		// Waveform Properties (the sheet's Waveform page) resizes the active book by linear
		// interpolation at the new clock; the old waveform stays on the undo stack.
		[Fact]
		public void WaveformPropertiesResizeTheBookAndTheResizeCanBeUndone()
		{
			double[] ramp = { 0, 1, 2, 3, 4, 5, 6, 7 };
			Call("Open_CmdLine", Write("ramp.wfm", 1e6, ramp));
			WaveformView objView = Active;
			using (new ModalAnswerer(form =>
			{
				Find<ComboBox>(form, "cmb_Instrument").SelectedItem = "AWG520";
				Find<TextBox>(form, "txt_Points").Text = "16";
				Find<TextBox>(form, "txt_Clock").Text = "2M";
				Find<RadioButton>(form, "rb_Linear").Checked = true;
				Find<Button>(form, "btn_Ok").PerformClick();
			}))
				Click(m_objBars.Bars["mainmenu"].Items["mnuCh_Display"].SubItems["mnu_WaveformProp"]);

			double[] data = objView.GetWaveformData(0);
			Assert.Equal(16, data.Length);
			Assert.Equal(1.5, data[3]);
			Assert.Equal(7, data[15]);
			Assert.Equal(2e6, objView.GetDocument().GetWaveformSeries(0).m_dbSamplingRate);
			Assert.Equal((int)SSPL_INSTRUMENTS.AWG520, objView.GetDocument().GetWaveformSeries(0).InstrumentID);

			objView.arbDisplayWfm1.ArbWfmUndo();
			Assert.Equal(ramp, objView.GetWaveformData(0));
		}

		// A text file in no known layout is opened in the layout chosen in the CSV prompt; a file
		// with no points shows the program's 7001 message and leaves no new book behind.
		[Fact]
		public void UnknownTextAsksItsLayoutAndAFileWithoutPointsShowsTheError()
		{
			string text = Path.Combine(m_sDir, "scope.txt");
			File.WriteAllText(text, "0,0.5\n1e-6,-0.5\n2e-6,0.25\n");
			using (new ModalAnswerer(form =>
			{
				Find<RadioButton>(form, "rb_TimeVolt").Checked = true;
				Find<Button>(form, "btn_Ok").PerformClick();
			}))
				Call("Open_CmdLine", text);
			WaveformView objView = Active;
			Assert.Equal(new[] { 0.5, -0.5, 0.25 }, objView.GetWaveformData(0));

			string empty = Path.Combine(m_sDir, "empty.wfm");
			File.WriteAllText(empty, "ARBWFM 2 0 1e6 8 1 0 0\n");
			using (ModalAnswerer answerer = new ModalAnswerer(null))
			{
				Call("Open_CmdLine", empty);
				Assert.Equal(new[] { "7001: Invalid file or no data points available" }, answerer.Messages);
			}
			Assert.Same(objView, Active);
			Assert.Single(m_objForm.DocList);
			Assert.Equal(1, MainForm.documentCount);
		}
	}
}
