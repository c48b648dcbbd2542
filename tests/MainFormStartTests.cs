using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Xunit;

namespace WaveExpress.Tests
{
	// The program's start as Main takes it: the command line read through Arguments, the main window
	// made by its constructor and MainForm_Load, and its menus dispatched by dotNetBarManager1_ItemClick.
	[Collection("WinForms")]
	public class MainFormStartTests
	{
		static T Field<T>(MainForm form, string name)
		{
			return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		[Fact]
		public void CommandLineGivesAFileToOpenOrAResourceToConnect()
		{
			// Main opens args[0] as a waveform file when no C switch is read, an absolute path included.
			Assert.Null(new Arguments(new[] { "/home/user/sine.wfm" })["C"]);
			Assert.NotNull(new Arguments(new[] { "/C", "GPIB0::1::INSTR" })["C"]);
			Assert.NotNull(new Arguments(new[] { "-c", "TCPIP0::127.0.0.1::INSTR" })["C"]);
		}

		[Fact]
		public void MainWindowHasItsBarsAndItemsByNameAndLoadFillsTheExplorer()
		{
			using (MainForm form = new MainForm(null, null))
			{
				form.Show();
				DotNetBarManager manager = Field<DotNetBarManager>(form, "dotNetBarManager1");
				string[][] paths = {
					new[] { "mainmenu", "mnu_File", "mnu_SaveAs" },
					new[] { "mainmenu", "mnu_View", "mnu_PointDrawBar" },
					new[] { "mainmenu", "mnuCh_Edit", "mnuCh_PointDraw", "mnuCh_PD_DynCompile" },
					new[] { "mainmenu", "mnuCh_Display", "mnuCh_TimeScale" },
					new[] { "mainmenu", "mnu_Comm", "mnu_SendWfm" },
					new[] { "mainmenu", "mnu_Window", "mnu_CloseAll" },
					new[] { "TB_Standard", "tb_Paste" },
					new[] { "TB_Waveform", "tb_PD_Enable" },
					new[] { "TB_Zoom", "tb_Fit2Wnd" },
					new[] { "InstBar", "tb_SendWfm" },
					new[] { "TB_PointDraw_Bar", "tb_PD_Interpolation", "tb_PD_Inter_Staircase" },
					new[] { "Main_statusBar", "st_ScopeStatus" } };
				foreach (string[] path in paths)
				{
					BaseItem item = manager.Bars[path[0]].Items[path[1]];
					for (int i = 2; i < path.Length; i++)
						item = item.SubItems[path[i]];
					Assert.True(item != null, string.Join("/", path));
				}
				Assert.True(form.IsMdiContainer);
				// No Wave Book is open: the document commands are off.
				Assert.False(manager.Bars["TB_Standard"].Items["tb_Save"].Enabled);
				// MainForm_Load took the status labels that timer1 writes to.
				Assert.Same(manager.Bars["Main_statusBar"].Items["st_InstrStatus"], Field<LabelItem>(form, "m_objInstr_Status"));
				// The shortcut view got the explorer, with each panel in the group the code names.
				ExplorerBar explorer = (ExplorerBar)((DockContainerItem)manager.Bars["dockwindow4"].Items["Arb_xplorer"]).Control;
				Assert.Equal("panelEx_MultiWfm", ((ControlContainerItem)explorer.Groups[4].SubItems[0]).Control.Name);
				Assert.Equal("panelEx_Connec", ((ControlContainerItem)explorer.Groups[2].SubItems[0]).Control.Name);
			}
		}

		[Fact]
		public void ViewMenuClickReachesTheDispatcherAndHidesAndShowsItsToolbar()
		{
			using (MainForm form = new MainForm(null, null))
			{
				form.Show();
				DotNetBarManager manager = Field<DotNetBarManager>(form, "dotNetBarManager1");
				ToolStripItem stdTB = ((ToolStripMenuItem)form.MainMenuStrip.Items["mnu_View"]).DropDownItems["mnu_StdTB"];
				stdTB.PerformClick();
				Assert.False(manager.Bars["TB_Standard"].Visible);
				Assert.False(((ButtonItem)manager.Bars["mainmenu"].Items["mnu_View"].SubItems["mnu_StdTB"]).Checked);
				stdTB.PerformClick();
				Assert.True(manager.Bars["TB_Standard"].Visible);
			}
		}
	}
}
