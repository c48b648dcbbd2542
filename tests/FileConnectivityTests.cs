using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ArbConnect;
using DevComponents.DotNetBar;
using Xunit;

namespace WaveExpress.Tests
{
	// The file transfer dialog as the main window opens it (MainForm.ArbFileTransfer), shown and
	// driven through its toolbar, trees, lists and buttons, against the simulated instrument found
	// through the VISA stand-in.
	[Collection("VISA instrument")]
	public class FileConnectivityTests : IDisposable
	{
		SimInstrument.SimInstrument m_instr;
		MainForm m_objMainForm;
		FileConnectivity m_objDlg;

		static object Field(object obj, string name)
		{
			return obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
		}

		static void Call(object obj, string name, params object[] args)
		{
			obj.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(obj, args);
		}

		static void Pump(Func<bool> done)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done() && watch.ElapsedMilliseconds < 10000)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
		}

		// The dialog opens as the main window opens it.
		void OpenDialog()
		{
			m_objMainForm = new MainForm(null, null);
			m_objMainForm.Show();
			ArbVisa visa = (ArbVisa)Field(m_objMainForm, "m_objArbVisa");
			CArbEther ether = (CArbEther)Field(m_objMainForm, "m_objArbEther");
			ArrayList connected = (ArrayList)Field(m_objMainForm, "m_ConnectedInstrList");
			ArrayList found = ArrayList.Synchronized((ArrayList)Field(m_objMainForm, "m_ArbList1"));
			m_objDlg = new FileConnectivity(m_objMainForm, ref visa, ref ether, ref connected, ref found, false);
			m_objDlg.Show();
			// the scan of the instruments runs on its own thread and reports to the window
			Pump(() => !FileConnectivity.t.IsAlive);
		}

		// The instrument is found through VISA, the dialog opens and scans, and the instrument's
		// interface node is selected.
		void Open(string model)
		{
			m_instr = SimInstrument.SimInstrument.Start(0, model);
			Environment.SetEnvironmentVariable("VISA_STUB_ADDR", "127.0.0.1:" + m_instr.Port);
			OpenDialog();
			TreeView instruments = (TreeView)Field(m_objDlg, "m_objInstTreeView");
			Pump(() => instruments.Nodes.Count == 2 && instruments.Nodes[1].Nodes.Count == 1);
			Assert.StartsWith("AWG Ethernet", instruments.Nodes[0].Text);
			Assert.Equal(model, instruments.Nodes[1].Text);
			instruments.SelectedNode = instruments.Nodes[1].Nodes[0];
			Assert.Equal("GPIB0::1::INSTR", instruments.SelectedNode.Text);
		}

		void Click(string item)
		{
			ToolStrip toolbar = null;
			foreach (Control site in m_objDlg.Controls)
				if (site.Controls.ContainsKey("Toolbar"))
					toolbar = (ToolStrip)site.Controls["Toolbar"];
			toolbar.Items[item].PerformClick();
		}

		public void Dispose()
		{
			if (m_objDlg != null)
				m_objDlg.Dispose();
			if (m_objMainForm != null)
				m_objMainForm.Dispose();
			Environment.SetEnvironmentVariable("VISA_STUB_ADDR", null);
			if (m_instr != null)
				m_instr.Dispose();
		}

		// The PC folder opened level by level from "/", each by a double-click in the PC files list,
		// which selects its (collapsed) node in the folder tree.
		void SelectFolder(string path)
		{
			TreeView folders = (TreeView)Field(m_objDlg, "m_objLocalDirTreeView");
			ListView files = (ListView)Field(m_objDlg, "m_objLocalDirListView");
			folders.SelectedNode = folders.Nodes[0];
			foreach (string name in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				files.Items.Cast<ListViewItem>().First(i => i.Text == name).Selected = true;
				typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(files, new object[] { EventArgs.Empty });
			}
			Assert.Equal(Path.GetFileName(path), folders.SelectedNode.Text);
		}

		// A sine saved as an AWG500 waveform file.
		static void SaveWaveform(string path)
		{
			double[] data = new double[1024];
			for (int i = 0; i < data.Length; i++)
				data[i] = Math.Sin(i / 50.0);
			INFO_WFM2 info = new INFO_WFM2();
			info.lSize = data.Length;
			info.dblClock = 1e8;
			int[] m1 = new int[data.Length], m2 = new int[data.Length];
			CFileManager saver = new CFileManager();
			saver.SetInfo_wfm2(ref info);
			saver.SetData(ref data, ref m1, ref m2);
			Assert.Equal(0, saver.FileSave(2, new StringBuilder(path), 1, 0));
		}

		// The waveform SaveWaveform writes, at path, read by ArbVisa and written to the AFG's edit
		// memory.
		ArbVisa WriteEditMemory(string path)
		{
			SaveWaveform(path);
			ArbVisa visa = (ArbVisa)Field(m_objMainForm, "m_objArbVisa");
			Assert.Equal(0u, visa.ReadFileData2(Path.GetFileName(path), Path.GetDirectoryName(path)));
			Assert.Equal(0u, visa.WriteFile2("", Path.GetFileName(path)));
			return visa;
		}

		// The /C start: the main window connects to the resource it was given before the dialog
		// shows, and keeps the connection when the dialog closes.
		[Fact]
		public void CommandLineResourceIsConnectedAtStart()
		{
			m_instr = SimInstrument.SimInstrument.Start(0, "AFG3102");
			Environment.SetEnvironmentVariable("VISA_STUB_ADDR", "127.0.0.1:" + m_instr.Port);
			string sStatus = null;
			Timer timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) =>
			{
				foreach (Form form in Application.OpenForms)
					if (form is FileConnectivity)
					{
						timer.Stop();
						sStatus = ((Label)Field(form, "m_InstStatusBar")).Text;
						form.Close();
						return;
					}
			};
			timer.Start();
			m_objMainForm = new MainForm("GPIB0::1::INSTR", null);
			m_objMainForm.Show();
			timer.Dispose();
			Assert.StartsWith("Instrument Connected:", sStatus);
			ArbVisa visa = (ArbVisa)Field(m_objMainForm, "m_objArbVisa");
			Assert.True(visa.GetConnectionStatus());
			Assert.Equal("AFG3102", visa.m_strInstrName);
		}

		// A /C start where no instrument answers: after 1601 the dialog closes, and the main window
		// goes on as after an ordinary open with no instrument.
		[Fact]
		public void FailedCommandLineConnectLeavesTheMainWindow()
		{
			using (ModalAnswerer answerer = new ModalAnswerer(form => form.Close()))
			{
				m_objMainForm = new MainForm("GPIB0::9::INSTR", null);
				m_objMainForm.Show();
				Assert.StartsWith("1601", answerer.Messages.Single());
			}
			Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form is FileConnectivity);
			Assert.True(m_objMainForm.Visible);
		}

		// An AWG520 waveform file goes from the PC to the instrument's main drive (dropped on the
		// instrument's file list) and back into another PC folder (Copy and Paste menus) unchanged.
		[Fact]
		public void CopiesAFileToTheInstrumentAndBack()
		{
			string from = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			string to = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(from);
			Directory.CreateDirectory(to);
			SaveWaveform(Path.Combine(from, "RAMP.WFM"));
			byte[] file = File.ReadAllBytes(Path.Combine(from, "RAMP.WFM"));
			// listed in the folder, and read where ArbVisa joins folder and name
			File.WriteAllBytes(from + "\\\\RAMP.WFM", file);
			try
			{
				Open("AWG520");
				Click("tb_Connect");
				TreeView remoteFolders = (TreeView)Field(m_objDlg, "m_objRemoteTreeView");
				Assert.Equal("MAIN", remoteFolders.SelectedNode.Text);

				SelectFolder(from);
				ListView pcFiles = (ListView)Field(m_objDlg, "m_objLocalDirListView");
				pcFiles.Items.Cast<ListViewItem>().First(i => i.Text == "RAMP.WFM").Selected = true;
				string drag = (string)m_objDlg.GetType().GetMethod("GetItemText", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m_objDlg, new object[] { pcFiles });
				ListView instrFiles = (ListView)Field(m_objDlg, "m_objRemoteListView");
				Call(m_objDlg, "m_objRemoteListView_DragDrop", instrFiles,
					new DragEventArgs(new DataObject(DataFormats.Text, drag), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
				ListViewItem copied = instrFiles.Items.Cast<ListViewItem>().First(i => i.Text == "RAMP.WFM");

				SelectFolder(to);
				copied.Selected = true;
				((MenuItem)Field(m_objDlg, "m_RemoteListVCopyctxmenu")).PerformClick();
				((MenuItem)Field(m_objDlg, "m_LocalListVPastectxmenu")).PerformClick();
				Assert.Equal(file, File.ReadAllBytes(to + "\\\\RAMP.WFM").Take(file.Length));
				Assert.Contains(pcFiles.Items.Cast<ListViewItem>(), i => i.Text == "RAMP.WFM");
			}
			finally
			{
				File.Delete(from + "\\\\RAMP.WFM");
				File.Delete(to + "\\\\RAMP.WFM");
				Directory.Delete(from, true);
				Directory.Delete(to, true);
			}
		}

		// Copy on an AFG's edit memory box, then Paste in the PC files list: the edit memory's points
		// are written to a file in the PC folder.
		[Fact]
		public void PastesTheAFGEditMemoryIntoThePCFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				Open("AFG3102");
				Click("tb_Connect");
				WriteEditMemory(Path.Combine(dir, "SINE.WFM"));

				SelectFolder(dir);
				((MenuItem)Field(m_objDlg, "m_EMEMCtxCopy")).PerformClick();
				MenuItem paste = (MenuItem)Field(m_objDlg, "m_LocalListVPastectxmenu");
				Assert.True(paste.Enabled);
				paste.PerformClick();
				string saved = dir + "\\EMEMFile.tfw";   // as ArbVisa joins folder and name
				CFileManager opener = new CFileManager(new CalibMDIDoc(null, saved, 2));
				opener.SetFilePath(saved);
				Assert.Equal(0, opener.FileDecode());
				Assert.Equal(1024, opener.GetFileData().Length);   // the points SaveWaveform writes
			}
			finally
			{
				Directory.Delete(dir, true);
				foreach (string stray in Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(dir) + "\\*"))
					File.Delete(stray);
			}
		}

		// The address set on the Ethernet node reaches the instrument's socket: an AFG there shows
		// its panel with its settings read back; the main window learns of the connection, and
		// Disconnect ends it.
		[Fact]
		public void ConnectsAndDisconnectsOverTheLAN()
		{
			m_instr = SimInstrument.SimInstrument.Start(0, "AFG3102");
			OpenDialog();
			TreeView instruments = (TreeView)Field(m_objDlg, "m_objInstTreeView");
			instruments.SelectedNode = instruments.Nodes[0];
			IPAddress setAddress = new IPAddress();
			setAddress.SetParent(m_objDlg);
			setAddress.Show();
			((TextBox)Field(setAddress, "m_txtIPAddress")).Text = "127.0.0.1:" + m_instr.Port;
			((Button)Field(setAddress, "m_btnOK")).PerformClick();
			setAddress.Dispose();
			Assert.Equal("AWG Ethernet -( 127.0.0.1:" + m_instr.Port + " )", instruments.Nodes[0].Text);
			Assert.StartsWith("Instrument Connected:     AFG3102", ((Label)Field(m_objDlg, "m_InstStatusBar")).Text);
			Assert.True(((Control)Field(m_objDlg, "AFGInstControlPanel")).Visible);
			Assert.Equal("1", ((domainUpDown)Field(m_objDlg, "AFGVoltagedomainUpDown")).Text);
			CONNECTEDINSTR_DETAILS connected = (CONNECTEDINSTR_DETAILS)((ArrayList)Field(m_objMainForm, "m_ConnectedInstrList"))[0];
			Assert.Equal("ETHERNET", connected.m_strConnectionType);
			Assert.Equal("LAN::127.0.0.1:" + m_instr.Port + "::INSTR", connected.m_strInterfaceString);

			Click("tb_Disconnect");
			Assert.False(connected.m_objArbRef.GetConnectionStatus());
			Assert.Equal("Instrument Disconnected", ((Label)Field(m_objDlg, "m_InstStatusBar")).Text);
		}

		[Fact]
		public void NoLANConnectionWhereNothingListens()
		{
			System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			listener.Start();
			int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			CArbEther ether = new CArbEther();
			Assert.False(ether.ConnectToServer("127.0.0.1:" + port));
			string model = "";
			Assert.NotEqual(0u, ether.GetIDN(ref model));
		}

		// Send Waveform > Channel 1 of the main window, with an AWG520 connected in the dialog:
		// the active Wave Book's file goes to the instrument and plays on channel 1.
		[Fact]
		public void SendsTheActiveWaveformToChannel1()
		{
			Open("AWG520");
			Click("tb_Connect");
			m_objDlg.Close();
			string path = Path.Combine(Path.GetTempPath(), "send" + Guid.NewGuid().ToString("N").Substring(0, 4) + ".wfm");
			SaveWaveform(path);
			// where ArbVisa joins folder and name
			string sent = Path.GetDirectoryName(path) + "\\\\" + Path.GetFileName(path);
			File.Copy(path, sent);
			try
			{
				Call(m_objMainForm, "Open_CmdLine", path);
				DotNetBarManager bars = (DotNetBarManager)Field(m_objMainForm, "dotNetBarManager1");
				BaseItem channel1 = bars.Bars["InstBar"].Items["tb_SendWfm"].SubItems["mnuCh 1"];
				Call(m_objMainForm, "dotNetBarManager1_ItemClick", channel1, EventArgs.Empty);
				ArbVisa visa = (ArbVisa)Field(m_objMainForm, "m_objArbVisa");
				string file = "", volts = "";
				Assert.True(visa.GetCurrentFile(1, ref file));
				Assert.Equal(Path.GetFileName(path), file);
				Assert.True(visa.GetVoltage(1, ref volts));
				WaveformView book = (WaveformView)m_objMainForm.ActiveMdiChild;
				Assert.Equal(book.GetDocument().GetWaveformSeries(0).Amplitude.ToString("f"), volts);
			}
			finally
			{
				File.Delete(path);
				File.Delete(sent);
			}
		}

		// An AFG connected from the instrument tree, its panel filled at connect: an amplitude typed
		// in its field is checked against the panel's range as the focus moves on, and the values
		// typed are sent by Apply, after which the panel reads the function and operating mode back.
		[Fact]
		public void TypedAFGAmplitudeAndOffsetAreCheckedAndApplied()
		{
			Open("AFG3102");
			Click("tb_Connect");
			domainUpDown amplitude = (domainUpDown)Field(m_objDlg, "AFGVoltagedomainUpDown");
			domainUpDown offset = (domainUpDown)Field(m_objDlg, "AFGVOffsetdomainUpDown");
			Button apply = (Button)Field(m_objDlg, "AFGApplybutton");
			amplitude.Focus();
			amplitude.Text = "20";
			offset.Focus();
			Assert.Equal("1614 : Invalid amplitude\nVoltage range supported is 0.05 - 10volts",
				((ErrorProvider)Field(m_objDlg, "errorProvider1")).GetError(amplitude));
			amplitude.Text = "0.5";
			offset.Focus();
			offset.Text = "0.1";
			apply.Focus();
			apply.PerformClick();
			ArbVisa visa = (ArbVisa)Field(m_objMainForm, "m_objArbVisa");
			string volts = "", offsetVolts = "";
			Assert.True(visa.GetVoltage(1, ref volts) && visa.GetOffset(1, ref offsetVolts));
			Assert.Equal("0.5", volts);
			Assert.Equal("0.1", offsetVolts);
			Assert.Equal("Sine", ((ComboBox)Field(m_objDlg, "FunctionComboBox")).Text);
			// each operating mode applied ends the one before and reads back in the list's wording
			ComboBox mode = (ComboBox)Field(m_objDlg, "OprtgModeComboBox");
			Assert.Equal("Continuous", mode.Text);
			foreach (string applied in new string[] { "Burst 1-Cycle", "Sweep", "Modulation AM", "Continuous" })
			{
				mode.SelectedIndex = mode.FindStringExact(applied);
				apply.PerformClick();
				Assert.Equal(applied, mode.Text);
			}
			// a waveform whose mode list is shorter keeps the chosen mode
			mode.SelectedIndex = mode.FindStringExact("Burst Gated");
			ComboBox function = (ComboBox)Field(m_objDlg, "FunctionComboBox");
			function.SelectedIndex = function.FindStringExact("Pulse");
			Assert.Equal("Burst Gated", mode.Text);
		}

		// An AFG320's frequency is checked against its 16 MHz on leaving the field, on the field's
		// own text, though the (hidden) AWG clock parses into the same value, as after an AWG's clock
		// was typed.
		[Fact]
		public void TheAFGFrequencyIsCheckedOnItsOwnText()
		{
			Open("AFG320");
			Click("tb_Connect");
			domainUpDown frequency = (domainUpDown)Field(m_objDlg, "OutputFrequencydomainUpDown");
			domainUpDown amplitude = (domainUpDown)Field(m_objDlg, "AFGVoltagedomainUpDown");
			ErrorProvider errors = (ErrorProvider)Field(m_objDlg, "errorProvider1");
			frequency.Focus();
			frequency.Text = "20M";
			amplitude.Focus();
			Assert.StartsWith("1619 : Invalid output frequency", errors.GetError(frequency));
			frequency.Text = "1K";
			((domainUpDown)Field(m_objDlg, "ClockdomainUpDown")).Text = "1G";
			amplitude.Focus();
			Assert.Equal("", errors.GetError(frequency));
		}

		// A drop on an AFG's USER memory whose text is not the three fields of a local file (here
		// a name with a comma) writes nothing to the instrument.
		[Fact]
		public void ADropThatIsNotALocalFileWritesNoUserMemory()
		{
			Open("AFG3102");
			Click("tb_Connect");
			string path = Path.Combine(Path.GetTempPath(), "EMEM" + Guid.NewGuid().ToString("N").Substring(0, 4) + ".WFM");
			ArbVisa visa = WriteEditMemory(path);
			File.Delete(path);
			typeof(FileConnectivity).GetField("m_bLocalItemDrgFlag", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(m_objDlg, true);
			DragEventArgs drop = new DragEventArgs(new DataObject(DataFormats.Text, "a,b.wfm,1,Local"), 0, 0, 0, DragDropEffects.All, DragDropEffects.All);
			using (new ModalAnswerer(null))
				Call(m_objDlg, "m_LabelAFGUSER1File_AFG3xxx_DragDrop", Field(m_objDlg, "m_LabelAFGUSER1File_AFG3xxx"), drop);
			string catalog = "";
			visa.SendCmd("DATA:CAT?", ref catalog);
			Assert.DoesNotContain("USER1", catalog);
		}

		// Only an Escape key-down closes the dialog: a timer numbered as the Escape key does not, nor
		// does a wheel turned down, whose WParam does not fit an int.
		[Fact]
		public void OnlyAnEscapeKeyDownClosesTheDialog()
		{
			OpenDialog();
			Message timer = Message.Create(m_objDlg.Handle, 0x113, new IntPtr(27), IntPtr.Zero);
			Message wheel = Message.Create(m_objDlg.Handle, 0x20A, new IntPtr(0xFF880000L), IntPtr.Zero);
			Message escape = Message.Create(m_objDlg.Handle, 0x100, new IntPtr(27), IntPtr.Zero);
			m_objDlg.PreFilterMessage(ref timer);
			m_objDlg.PreFilterMessage(ref wheel);
			Assert.True(m_objDlg.Visible);
			m_objDlg.PreFilterMessage(ref escape);
			Assert.False(m_objDlg.Visible);
		}

		// With the middle one of three instruments marked connected in the found list, the tree's
		// pruning walks past the connected node and removes every other instrument's node.
		[Fact]
		public void PruningTheTreeKeepsOnlyTheConnectedInstrument()
		{
			SimInstrument.SimInstrument first = SimInstrument.SimInstrument.Start(0, "AWG520");
			SimInstrument.SimInstrument last = SimInstrument.SimInstrument.Start(0, "AWG5014");
			try
			{
				m_instr = SimInstrument.SimInstrument.Start(0, "AWG2021");
				Environment.SetEnvironmentVariable("VISA_STUB_ADDR", "127.0.0.1:" + first.Port + ";127.0.0.1:" + m_instr.Port + ";127.0.0.1:" + last.Port);
				OpenDialog();
				TreeView instruments = (TreeView)Field(m_objDlg, "m_objInstTreeView");
				Pump(() => instruments.Nodes.Count == 4);
				Assert.Equal(new[] { "AWG520", "AWG2021", "AWG5014" }, instruments.Nodes.Cast<TreeNode>().Skip(1).Select(n => n.Text));
				ArrayList found = (ArrayList)Field(m_objDlg, "ArbList");
				int index = found.Cast<ARBLIST_DETAILS>().ToList().FindIndex(a => a.l_strInstrName == "AWG2021");
				ARBLIST_DETAILS connected = (ARBLIST_DETAILS)found[index];
				connected.l_bConnected = true;
				found[index] = connected;
				Call(m_objDlg, "ClearInstrTree");
				Assert.Equal(new[] { "AWG2021" }, instruments.Nodes.Cast<TreeNode>().Skip(1).Select(n => n.Text));
			}
			finally
			{
				first.Dispose();
				last.Dispose();
			}
		}
	}
}
