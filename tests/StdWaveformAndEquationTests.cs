using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Xunit;

namespace WaveExpress.Tests
{
	// The standard waveform dialog and the equation editor as the main window opens them (File > New
	// and the Waveform toolbar through dotNetBarManager1_ItemClick), their fields filled and their
	// buttons pressed while the program waits on them.
	[Collection("WinForms")]
	public class StdWaveformAndEquationTests : IDisposable
	{
		readonly MainForm m_objForm;
		readonly DotNetBarManager m_objBars;

		public StdWaveformAndEquationTests()
		{
			MainForm.documentCount = 0;
			m_objForm = new MainForm(null, null);
			m_objForm.Show();
			m_objBars = (DotNetBarManager)typeof(MainForm).GetField("dotNetBarManager1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_objForm);
		}

		public void Dispose()
		{
			m_objForm.Dispose();
		}

		// Clicks the item and answers the dialog it opens with p_Answer, which runs while the
		// program waits on the dialog; what p_Answer throws is thrown here once the dialog is closed.
		void OpenAndAnswer(BaseItem p_objItem, Action<Form> p_Answer)
		{
			Exception objFailure = null;
			using (Timer objTimer = new Timer { Interval = 50 })
			{
				objTimer.Tick += delegate
				{
					foreach (Form form in new ArrayList(Application.OpenForms))
					{
						if (!form.Modal || !form.Visible)
							continue;
						objTimer.Stop();
						try { p_Answer(form); }
						catch (Exception e) { objFailure = e; form.Close(); }
					}
				};
				objTimer.Start();
				typeof(MainForm).GetMethod("dotNetBarManager1_ItemClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m_objForm, new object[] { p_objItem, EventArgs.Empty });
			}
			if (objFailure != null)
				throw objFailure;
		}

		static T Find<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		static void Press(Form form, string button)
		{
			Find<Button>(form, button).PerformClick();
		}

		// File > New Standard Waveform on an AWG520: a 1 MHz sine of 5 cycles is made at 100 points
		// a cycle (the basic mode's rate, 100 MS/s) with its amplitude and offset, in a new window.
		[Fact]
		public void SineOfGivenCyclesAndAmplitudeGivesItsSamplesInANewWindow()
		{
			m_objForm.InstrName = "AWG520";
			OpenAndAnswer(m_objBars.Bars["mainmenu"].Items["mnu_File"].SubItems["mnu_New_StdWfm"], form =>
			{
				Assert.Equal("Sine", Find<ComboBox>(form, "comboBox_Function").Text);
				Find<TextBox>(form, "textBox_Amplitude").Text = "1";
				Find<TextBox>(form, "textBox_Offset").Text = "0.25";
				Find<TextBox>(form, "textBox_Frequency").Text = "1M";
				Find<TextBox>(form, "textBox_Cycles").Text = "5";
				Press(form, "btn_OK");
			});

			WaveformView objView = (WaveformView)m_objForm.ActiveMdiChild;
			Assert.True(objView.Visible);
			double[] data = objView.GetWaveformData(0);
			Assert.Equal(500, data.Length);
			for (int i = 0; i < data.Length; i++)
				Assert.Equal(0.25 + 0.5 * Math.Sin(2 * Math.PI * 5 * i / 500), data[i], 9);
			Assert.Equal(1e8, objView.GetDocument().GetWaveformSeries(0).m_dbSamplingRate);
			Assert.Single(m_objForm.DocList);
		}

		// On an AFG3022 (up to 12.5 MHz, at least 2 points) the sine toolbar item's 20 MHz is refused
		// by its validator and the dialog stays open, as the noise item's does for 1 point; Cancel
		// then leaves no Wave Book behind.
		[Fact]
		public void FrequencyAndPointsBeyondTheModelAreRefusedAndCancelLeavesNoBook()
		{
			m_objForm.InstrName = "AFG3022";
			string sError = null, sPointsError = null;
			bool bStayedOpen = false;
			OpenAndAnswer(m_objBars.Bars["TB_Waveform"].Items["tb_Wfm_Basic"].SubItems["tb_Sine"], form =>
			{
				TextBox objFreq = Find<TextBox>(form, "textBox_T_RepFreq");
				objFreq.Text = "20M";
				Press(form, "btn_OK");
				sError = ((StdWaveform)form).errorProvider1.GetError(objFreq);
				bStayedOpen = form.Visible && form.DialogResult == DialogResult.None;
				Press(form, "btn_Cancel");
			});
			OpenAndAnswer(m_objBars.Bars["TB_Waveform"].Items["tb_Wfm_Basic"].SubItems["tb_Noise"], form =>
			{
				Find<TextBox>(form, "textBox_TotalPoints").Text = "1";
				Press(form, "btn_OK");
				sPointsError = ((StdWaveform)form).errorProvider1.GetError(Find<Label>(form, "label_Point_count"));
				bStayedOpen &= form.Visible && form.DialogResult == DialogResult.None;
				Press(form, "btn_Cancel");
			});

			Assert.StartsWith("1240:", sError);
			Assert.StartsWith("Total Points : 1", sPointsError);
			Assert.True(bStayedOpen);
			Assert.Empty(m_objForm.DocList);
			Assert.Equal(0, MainForm.documentCount);
			Assert.Null(m_objForm.ActiveMdiChild);
		}

		// File > New Equation: a syntax error is reported with its line, selected in the text, and the
		// editor stays open; the mended equation then gives its samples and marker at the clock. A
		// digit typed into the emptied sampling rate box is taken.
		[Fact]
		public void EquationErrorShowsItsLineAndTheMendedEquationGivesItsSamples()
		{
			m_objForm.InstrName = "AWG520";
			string sStatus = null, sSelected = null;
			bool bDigitTaken = false;
			OpenAndAnswer(m_objBars.Bars["mainmenu"].Items["mnu_File"].SubItems["mnu_New_EquEditor"], form =>
			{
				TextBox objRate = Find<TextBox>(form, "textBox_SamplingRate");
				objRate.Text = "";
				KeyPressEventArgs objKey = new KeyPressEventArgs('1');
				typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(objRate, new object[] { objKey });
				bDigitTaken = !objKey.Handled;
				objRate.Text = "1M";
				Find<TextBox>(form, "textBox_Points").Text = "1000";
				TextBox objEquation = Find<TextBox>(form, "textBox_Equation");
				objEquation.Text = "f = 5e3\n\n2 * sin(2 * pi * (f * t)\n";
				Press(form, "btn_OK");
				sStatus = Find<Label>(form, "label_Status").Text;
				sSelected = objEquation.SelectedText;
				objEquation.Text = "f = 5e3\nmarker1 = x < 0.5\n2 * sin(2 * pi * f * t)\n";
				Press(form, "btn_OK");
			});

			Assert.True(bDigitTaken);
			Assert.EndsWith("line 3", sStatus);
			Assert.Equal("2 * sin(2 * pi * (f * t)", sSelected);
			WaveformView objView = (WaveformView)m_objForm.ActiveMdiChild;
			double[] data = objView.GetWaveformData(0);
			int[] marker1 = objView.GetMarker1(0);
			Assert.Equal(1000, data.Length);
			for (int i = 0; i < data.Length; i++)
			{
				Assert.Equal(2 * Math.Sin(2 * Math.PI * 5e3 * i / 1e6), data[i], 9);
				Assert.Equal(i < 500 ? 1 : 0, marker1[i]);
			}
			Assert.Equal(1e6, objView.GetDocument().GetWaveformSeries(0).m_dbSamplingRate);
		}
	}
}
