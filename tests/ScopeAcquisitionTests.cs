using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using ScopeAcqPages;
using Xunit;

namespace WaveExpress.Tests
{
	// Scope acquisition as the main window opens it (Communication menu, modal) against the
	// simulated oscilloscope: the wizard and the Acquire from Oscilloscope dialog, driven from a
	// timer while they are open. Each acquisition takes some 5 s (WaveformDef waits for the scope).
	[Collection("VISA instrument")]
	public class ScopeAcquisitionTests : IDisposable
	{
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		readonly string m_sDir = Path.Combine(Path.GetTempPath(), "scopeacq" + Guid.NewGuid().ToString("N"));
		SimInstrument.SimInstrument m_instr;
		MainForm m_objForm;

		public ScopeAcquisitionTests()
		{
			Directory.CreateDirectory(m_sDir);
			MainForm.documentCount = 0;
			ScopeAcquistion.m_InstrScannerThread = null;
		}

		public void Dispose()
		{
			if (m_objForm != null)
				m_objForm.Dispose();
			Environment.SetEnvironmentVariable("VISA_STUB_ADDR", null);
			if (m_instr != null)
				m_instr.Dispose();
			Directory.Delete(m_sDir, true);
		}

		void Start(bool scope)
		{
			if (scope)
			{
				m_instr = SimInstrument.SimInstrument.Start(0, "TDS2024");
				Environment.SetEnvironmentVariable("VISA_STUB_ADDR", "127.0.0.1:" + m_instr.Port);
			}
			m_objForm = new MainForm(null, null);
			m_objForm.Show();
		}

		static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, Private).GetValue(o);
		}

		// The simulator's CHn over the 2500-point record: n sine periods, 100 levels of the
		// channel's volts a division / 25.
		static double Expected(int ch, int i)
		{
			return Math.Round(100 * Math.Sin(2 * Math.PI * ch * i / 2500)) * (ch == 1 ? 1 : 0.5) / 25;
		}

		static void Until(Func<bool> done)
		{
			DateTime end = DateTime.Now.AddSeconds(30);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			Assert.True(done());
		}

		static bool ScanDone()
		{
			return ScopeAcquistion.m_InstrScannerThread == null || !ScopeAcquistion.m_InstrScannerThread.IsAlive;
		}

		// Clicks the Communication menu item, which shows the window T modally, and drives that
		// window from a timer once its Load has started the scan (the dialog's Load handles window
		// messages before); the window is closed after.
		void RunModal<T>(string item, Action<T> drive) where T : Form
		{
			Exception error = null;
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
					if (form == null || ScopeAcquistion.m_InstrScannerThread == null)
						return;
					timer.Stop();
					try { drive(form); }
					catch (Exception e) { error = e; }
					form.Close();
				};
				timer.Start();
				BaseItem menuItem = Field<DotNetBarManager>(m_objForm, "dotNetBarManager1").Bars["mainmenu"].Items["mnu_Comm"].SubItems[item];
				typeof(MainForm).GetMethod("dotNetBarManager1_ItemClick", Private).Invoke(m_objForm, new object[] { menuItem, EventArgs.Empty });
			}
			if (error != null)
				throw error;
		}

		// The wizard lists the scope its scan finds, connects it, takes CH2 and the file from the
		// setup page, acquires and previews; the record rotated right by 100 points on the preview
		// page is what Finish saves and opens in a new Wave Book.
		[Fact]
		public void WizardAcquiresAChannelAndANewWaveBookHoldsItsSamples()
		{
			Start(true);
			string path = Path.Combine(m_sDir, "ch2.wfm");
			RunModal<ScopeAcqSheet>("mnu_ScopeAcqWizard", wizard =>
			{
				Button next = Field<Button>(wizard, "m_Next");
				Until(() => ScanDone() && Field<ListBox>(wizard, "m_TdsList").Items.Count == 1);
				next.PerformClick();
				SetupAcquisition setup = Field<SetupAcquisition>(wizard, "m_SetupAcquisition");
				Assert.True(setup.Visible);
				setup.SetDataSource("CH2");
				setup.SetFilePath(path);
				next.PerformClick();
				ReadytoImportWaveform ready = Field<ReadytoImportWaveform>(wizard, "m_ReadytoImport");
				Assert.True(ready.Visible);
				ready.SetRotatePoint(100);
				Field<Button>(ready, "Rotate").PerformClick();
				next.PerformClick();
			});

			WaveformView view = (WaveformView)m_objForm.ActiveMdiChild;
			Assert.Equal("Wave Book1-ch2.wfm", view.Text);
			double[] data = view.GetWaveformData(0);
			Assert.Equal(2500, data.Length);
			for (int i = 0; i < data.Length; i++)
				Assert.Equal(Expected(2, (i + 2400) % 2500), data[i], 9);
		}

		// The dialog connects the scope, pastes CH1 (Acquire, then Paste in the PC files list) into
		// the selected PC folder as TDS2024_CH1.wfm, and Open in New Window acquires it again and
		// imports it through the main window into a new Wave Book.
		[Fact]
		public void DialogPastesAChannelIntoAFileAndOpensItInANewWindow()
		{
			Start(true);
			string file = Path.Combine(m_sDir, "TDS2024_CH1.wfm");
			RunModal<ScopeAcquistion>("mnu_ScopeAcq", dialog =>
			{
				TreeView scopes = Field<TreeView>(dialog, "m_objInstTreeView");
				TreeView folders = Field<TreeView>(dialog, "m_objLocalDirTreeView");
				ToolStrip bar = (ToolStrip)dialog.Controls.Find("bar1", true)[0];
				Until(() => ScanDone() && scopes.Nodes.Count == 1);
				Select(scopes, scopes.Nodes[0]);
				bar.Items["tb_Connect"].PerformClick();
				Select(scopes, scopes.Nodes[0].Nodes[0].Nodes[0]);
				Assert.Equal("CH1", scopes.SelectedNode.Text);

				// The PC folder tree starts at the file system's root; a folder double-clicked in the
				// files list is selected in the tree (its collapsed parent expanded first), its path shown.
				folders.SelectedNode = folders.Nodes[0];
				Assert.Equal("/", folders.SelectedNode.Text);
				ListView files = Field<ListView>(dialog, "m_objLocalFilesListView");
				foreach (string name in m_sDir.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
				{
					files.Items.Cast<ListViewItem>().First(i => i.Text == name).Selected = true;
					typeof(Control).GetMethod("OnDoubleClick", Private).Invoke(files, new object[] { EventArgs.Empty });
				}
				Assert.Equal(Path.GetFileName(m_sDir), folders.SelectedNode.Text);
				Assert.EndsWith("Path : " + m_sDir, Field<Label>(dialog, "m_StatusBar").Text);
				Field<MenuItem>(dialog, "mnAcquire").PerformClick();
				Field<MenuItem>(dialog, "menuItem5").PerformClick();
				Assert.Equal("TDS2024_CH1.wfm", files.Items[0].Text);

				CFileManager opener = new CFileManager(new CalibMDIDoc(null, file, 2));
				opener.SetFilePath(file);
				Assert.Equal(0, opener.FileDecode());
				double[] saved = opener.GetFileData();
				Assert.Equal(2500, saved.Length);
				for (int i = 0; i < saved.Length; i++)
					Assert.Equal(Expected(1, i), saved[i], 9);

				bar.Items["tb_NewWindow"].PerformClick();
			});

			WaveformView view = (WaveformView)m_objForm.ActiveMdiChild;
			Assert.Equal("Wave Book1-TDS2024_CH1.wfm", view.Text);
			Assert.Equal(Expected(1, 600), view.GetWaveformData(0)[600], 9);
		}

		// A mouse click on a tree node, as the dialog's MouseDown/MouseUp handlers take it.
		static void Select(TreeView tree, TreeNode node)
		{
			System.Drawing.Rectangle bounds = node.Bounds;
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0);
			typeof(Control).GetMethod("OnMouseDown", Private).Invoke(tree, new object[] { e });
			typeof(Control).GetMethod("OnMouseUp", Private).Invoke(tree, new object[] { e });
		}

		// With no scope on the bus the wizard's scan ends with an empty list, says so, and Next
		// stays off.
		[Fact]
		public void WizardFindingNoScopeSaysSoAndCannotGoOn()
		{
			Start(false);
			RunModal<ScopeAcqSheet>("mnu_ScopeAcqWizard", wizard =>
			{
				Until(() => ScanDone() && Field<Button>(wizard, "m_Refresh").Enabled);
				Assert.Equal(0, Field<ListBox>(wizard, "m_TdsList").Items.Count);
				Assert.StartsWith("No oscilloscope found", Field<Label>(wizard, "m_ScanStatus").Text);
				Assert.False(Field<Button>(wizard, "m_Next").Enabled);
			});
		}
	}
}
