using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ArbConnect;
using DevComponents.DotNetBar;

namespace WaveExpress
{
	/// <summary>
	/// The main window: an MDI container for the Wave Book windows, with its menu bar, toolbars,
	/// status bar and the shortcut (explorer) dock window, all kept by dotNetBarManager1 and found
	/// by name by the other parts of this class.
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form, IMessageFilter
	{
		#region Controls

		private System.ComponentModel.IContainer components;
		private DevComponents.DotNetBar.DotNetBarManager dotNetBarManager1;
		private DevComponents.DotNetBar.ExplorerBar explorerBar1;
		private DevComponents.DotNetBar.DockSite barLeftDockSite;
		private DevComponents.DotNetBar.DockSite barRightDockSite;
		private DevComponents.DotNetBar.DockSite barTopDockSite;
		private DevComponents.DotNetBar.DockSite barBottomDockSite;
		private DevComponents.DotNetBar.LabelItem m_objInstr_Name;
		private DevComponents.DotNetBar.LabelItem m_objInstr_Status;
		private DevComponents.DotNetBar.LabelItem m_objScope_Name;
		private DevComponents.DotNetBar.LabelItem m_objScope_Status;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Panel panelEx_Waveform;
		private System.Windows.Forms.LinkLabel lbl_StdWfm;
		private System.Windows.Forms.LinkLabel lbl_EquEditor;
		private System.Windows.Forms.LinkLabel lbl_Blank;
		private System.Windows.Forms.LinkLabel linkLabel_Properties;
		private System.Windows.Forms.Panel panelEx1;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.LinkLabel linkLabel_ScopeWizard;
		private System.Windows.Forms.Panel panelEx_Connec;
		private System.Windows.Forms.LinkLabel linkLabel_FT;
		private System.Windows.Forms.Panel panelEx_Shift;
		private ElmeVel.GradientButton gradientButton_Up;
		private ElmeVel.GradientButton gradientButton_Left;
		private ElmeVel.GradientButton gradientButton_Center;
		private ElmeVel.GradientButton gradientButton_Right;
		private ElmeVel.GradientButton gradientButton_Down;
		private System.Windows.Forms.Label label_Points;
		private System.Windows.Forms.TextBox textBox_Edit_Points;
		private System.Windows.Forms.Label label_Amp;
		private System.Windows.Forms.TextBox textBox_Edit_Amp;
		private System.Windows.Forms.RadioButton rb_Rotate;
		private System.Windows.Forms.RadioButton rb_Shift;
		private System.Windows.Forms.Panel panelEx_MultiWfm;
		private System.Windows.Forms.RadioButton rb_NewWnd;
		private System.Windows.Forms.RadioButton rb_ExistingWnd;
		private System.Windows.Forms.Panel panelEx_MultiWfm_Subpanel;
		private System.Windows.Forms.ComboBox CB_WaveBook;
		private System.Windows.Forms.RadioButton rb_Change_ClkIn;
		private System.Windows.Forms.RadioButton rb_Change_Clk_Existing;

		#endregion

		#region Fields

		/// <summary>
		/// Number of Wave Books open; the next book is numbered one more.
		/// </summary>
		public static int documentCount = 0;
		public ArrayList DocList;
		private ArrayList m_ArbList;
		private ArrayList m_ArbList1;
		private ArrayList m_ConnectedInstrList;
		private ArrayList m_ConnectedScopeList;
		private ArrayList m_ConnectedScopeList1;
		private CONNECTEDINSTR_DETAILS m_connectedInstrDetails;
		private CalibMDIDoc m_objExistingDoc;
		private IMdiChildMenuMerge m_LastMergedForm;
		private ArbVisa m_objArbVisa;
		private CArbEther m_objArbEther;
		private ScopeVisa m_TdsScope;
		private FileConnectivity m_objFTDlg;
		private FileTransferStatus m_objFileTransferDlg;
		private ScopeAcquistion l_objScopeAcq;
		private ScopeAcqSheet m_objScopeAcqSheet;
		private GlobalClass m_objGblClass;
		private ValidateUtil m_objValidateUtil;
		private EquValidateUtil m_objFormatUtil;
		/// <summary>
		/// The view whose display settings LoadNewVisualSettings reloads; nothing sets it yet.
		/// </summary>
		private WaveformView m_objViewSettings;

		/// <summary>
		/// Resource of the instrument given with /C on the command line, else null.
		/// </summary>
		private string m_strResource;
		/// <summary>
		/// Waveform file given on the command line, else null.
		/// </summary>
		private string m_sFilename;
		public string InstrName;
		private string m_sDirection = "UP";
		public int EditMode = (int)DrawMode.MODE_NONE;
		private int m_nInstr;
		private int m_nResample;
		public long m_nWaveformSize;
		public double m_dbSR = (int)Utils.SAMPLING_RATE.ONE_M_RATE;
		private uint m_nArbFail = ArbBase.m_nFail;
		private DateTime m_dt;

		public bool AppClose;
		/// <summary>
		/// Set while Exit runs Application.Exit.
		/// </summary>
		private bool m_bExitUnderWay;
		private bool m_bLayoutCalled;
		private bool m_bArbConnected;
		private bool m_bArbFlag;
		private bool m_bVisa;
		private bool m_bShowTimeScale;
		public bool ChangeExistingWfm;
		public bool option6Available;
		public bool FromStdwfmdlg;
		public bool FromEquEditor;
		/// <summary>
		/// Preferences (File > Preferences, stored under Preferences in the registry).
		/// </summary>
		public bool SaveSetFile;
		public bool NormOnSave;
		public bool ShowPasteType;
		public bool ChannelOutput;
		public bool MainTimeScale;
		public bool MainMarkerVisible;

		#endregion

		/// <summary>
		/// p_sResource is the instrument resource of a /C start, p_sWfmFile a waveform file to
		/// open; MainForm_Load acts on them. Either may be null.
		/// </summary>
		public MainForm(string p_sResource, string p_sWfmFile)
		{
			m_strResource = p_sResource;
			m_sFilename = p_sWfmFile;

			InitializeComponent();

			DocList = new ArrayList();
			m_ArbList1 = new ArrayList();
			m_ConnectedInstrList = new ArrayList();
			m_ConnectedScopeList1 = new ArrayList();
			m_objGblClass = new GlobalClass();
			m_objValidateUtil = new ValidateUtil();
			m_objFormatUtil = new EquValidateUtil();

			m_objArbVisa = new ArbVisa();
			m_objArbEther = new CArbEther();
			m_TdsScope = new ScopeVisa();
			m_bVisa = true;
			m_objArbVisa.VisaConnectEvent += new ArbVisa.ArbVisaStatusHandler(InstrumentConnect);
			m_objArbEther.EtherConnectEvent += new CArbEther.ArbEtherStatusHandler(InstrumentConnect);

			ReadfromRegistry();
			// No Wave Book is open yet.
			DisableItems();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The main window filters no message: every one goes on to its control.
		/// </summary>
		public bool PreFilterMessage(ref Message m)
		{
			return false;
		}

		/// <summary>
		/// Start with /C resource: opens the file transfer dialog set to connect to that
		/// instrument directly (FileConnectivity's direct-connect mode).
		/// </summary>
		private void DirectConnectThruApp(string p_sResource)
		{
			try
			{
				if (bArbConnect)
					return;
				m_ArbList = ArrayList.Synchronized(m_ArbList1);
				m_objFTDlg = new FileConnectivity(this, ref m_objArbVisa, ref m_objArbEther,
												  ref m_ConnectedInstrList, ref m_ArbList, false);
				m_objFTDlg.m_bDirectAppConnectFlag = true;
				m_objFTDlg.m_sDirectAppInstrRsrc = p_sResource;
				m_objFTDlg.DirectConnect();

				bArbConnect = true;
				m_objFTDlg.ShowDialog();
				bArbConnect = false;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Exception in MainForm->DirectConnectThruApp");
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the window: the bars of dotNetBarManager1 by name, the panels of the shortcut
		/// explorer and the event wiring.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.dotNetBarManager1 = new DevComponents.DotNetBar.DotNetBarManager(this.components);
			this.explorerBar1 = new DevComponents.DotNetBar.ExplorerBar();
			this.barLeftDockSite = new DevComponents.DotNetBar.DockSite();
			this.barRightDockSite = new DevComponents.DotNetBar.DockSite();
			this.barTopDockSite = new DevComponents.DotNetBar.DockSite();
			this.barBottomDockSite = new DevComponents.DotNetBar.DockSite();
			this.m_objInstr_Name = new DevComponents.DotNetBar.LabelItem("st_InstrName", "Arb: ");
			this.m_objInstr_Status = new DevComponents.DotNetBar.LabelItem("st_InstrStatus", "Status: Not Connected");
			this.m_objScope_Name = new DevComponents.DotNetBar.LabelItem("st_ScopeName", "Oscilloscope: ");
			this.m_objScope_Status = new DevComponents.DotNetBar.LabelItem("st_ScopeStatus", "Status: Not Connected");
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.panelEx_Waveform = new System.Windows.Forms.Panel();
			this.lbl_StdWfm = new System.Windows.Forms.LinkLabel();
			this.lbl_EquEditor = new System.Windows.Forms.LinkLabel();
			this.lbl_Blank = new System.Windows.Forms.LinkLabel();
			this.linkLabel_Properties = new System.Windows.Forms.LinkLabel();
			this.panelEx1 = new System.Windows.Forms.Panel();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.linkLabel_ScopeWizard = new System.Windows.Forms.LinkLabel();
			this.panelEx_Connec = new System.Windows.Forms.Panel();
			this.linkLabel_FT = new System.Windows.Forms.LinkLabel();
			this.panelEx_Shift = new System.Windows.Forms.Panel();
			this.gradientButton_Up = new ElmeVel.GradientButton();
			this.gradientButton_Left = new ElmeVel.GradientButton();
			this.gradientButton_Center = new ElmeVel.GradientButton();
			this.gradientButton_Right = new ElmeVel.GradientButton();
			this.gradientButton_Down = new ElmeVel.GradientButton();
			this.label_Points = new System.Windows.Forms.Label();
			this.textBox_Edit_Points = new System.Windows.Forms.TextBox();
			this.label_Amp = new System.Windows.Forms.Label();
			this.textBox_Edit_Amp = new System.Windows.Forms.TextBox();
			this.rb_Rotate = new System.Windows.Forms.RadioButton();
			this.rb_Shift = new System.Windows.Forms.RadioButton();
			this.panelEx_MultiWfm = new System.Windows.Forms.Panel();
			this.rb_NewWnd = new System.Windows.Forms.RadioButton();
			this.rb_ExistingWnd = new System.Windows.Forms.RadioButton();
			this.panelEx_MultiWfm_Subpanel = new System.Windows.Forms.Panel();
			this.CB_WaveBook = new System.Windows.Forms.ComboBox();
			this.rb_Change_ClkIn = new System.Windows.Forms.RadioButton();
			this.rb_Change_Clk_Existing = new System.Windows.Forms.RadioButton();
			this.panelEx_Waveform.SuspendLayout();
			this.panelEx1.SuspendLayout();
			this.panelEx_Connec.SuspendLayout();
			this.panelEx_Shift.SuspendLayout();
			this.panelEx_MultiWfm.SuspendLayout();
			this.panelEx_MultiWfm_Subpanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// dotNetBarManager1
			// 
			this.dotNetBarManager1.ItemClick += new System.EventHandler(this.dotNetBarManager1_ItemClick);
			this.dotNetBarManager1.ContainerLoadControl += new System.EventHandler(this.dotNetBarManager1_ContainerLoadControl);
			this.dotNetBarManager1.ExpandedChange += new System.EventHandler(this.dotNetBarManager1_ExpandedChange);
			this.dotNetBarManager1.LeftDockSite = this.barLeftDockSite;
			this.dotNetBarManager1.RightDockSite = this.barRightDockSite;
			this.dotNetBarManager1.TopDockSite = this.barTopDockSite;
			this.dotNetBarManager1.BottomDockSite = this.barBottomDockSite;
			// 
			// mainmenu
			// 
			DevComponents.DotNetBar.Bar barMainMenu = new DevComponents.DotNetBar.Bar("mainmenu", "Main Menu", DevComponents.DotNetBar.eBarType.MenuBar);
			DevComponents.DotNetBar.ButtonItem mnu_File = new DevComponents.DotNetBar.ButtonItem("mnu_File", "&File");
			mnu_File.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				new DevComponents.DotNetBar.ButtonItem("mnu_New_Blank", "New &Blank Waveform"),
				new DevComponents.DotNetBar.ButtonItem("mnu_New_StdWfm", "New &Standard Waveform..."),
				new DevComponents.DotNetBar.ButtonItem("mnu_New_EquEditor", "New &Equation..."),
				new DevComponents.DotNetBar.ButtonItem("mnu_Open", "&Open..."),
				new DevComponents.DotNetBar.ButtonItem("mnu_Close", "&Close"),
				new DevComponents.DotNetBar.ButtonItem("mnu_Save", "&Save"),
				new DevComponents.DotNetBar.ButtonItem("mnu_SaveAs", "Save &As..."),
				new DevComponents.DotNetBar.ButtonItem("mnu_Preferences", "&Preferences..."),
				new DevComponents.DotNetBar.ButtonItem("mnu_Exit", "E&xit")});
			DevComponents.DotNetBar.ButtonItem mnu_View = new DevComponents.DotNetBar.ButtonItem("mnu_View", "&View");
			mnu_View.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				NewCheckedItem("mnuCh_ShortCutView", "S&hortcut View", true),
				NewCheckedItem("mnu_StdTB", "&Standard Toolbar", true),
				NewCheckedItem("mnu_WfmTB", "&Waveform Toolbar", true),
				NewCheckedItem("mnu_ZoomBar", "&Zoom Toolbar", true),
				NewCheckedItem("mnu_InstBar", "&Instrument Toolbar", true),
				NewCheckedItem("mnu_PointDrawBar", "&Point Draw Toolbar", false),
				NewCheckedItem("mnu_StatusBar", "Status &Bar", true)});
			DevComponents.DotNetBar.ButtonItem mnuCh_PointDraw = new DevComponents.DotNetBar.ButtonItem("mnuCh_PointDraw", "&Point Draw");
			mnuCh_PointDraw.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				new DevComponents.DotNetBar.ButtonItem("mnuCh_EnablePtDraw", "&Enable Point Draw"),
				new DevComponents.DotNetBar.ButtonItem("mnuCh_PrevPDPoint", "P&revious Point"),
				new DevComponents.DotNetBar.ButtonItem("mnuCh_NextPDPoint", "&Next Point"),
				new DevComponents.DotNetBar.ButtonItem("mnuCh_EditPtDrawTable", "Edit Point &Table..."),
				new DevComponents.DotNetBar.ButtonItem("mnuCh_DeletePoint", "&Delete Point"),
				new DevComponents.DotNetBar.ButtonItem("mnuCh_PD_Linear", "&Linear Interpolation"),
				new DevComponents.DotNetBar.ButtonItem("mnuCh_PD_smooth", "&Smooth Interpolation"),
				new DevComponents.DotNetBar.ButtonItem("mnuCh_PD_Staircase", "St&aircase Interpolation"),
				new DevComponents.DotNetBar.ButtonItem("mnuCh_PD_DynCompile", "Compile on the &Fly"),
				new DevComponents.DotNetBar.ButtonItem("mnuCh_CompilePtDraw", "&Compile"),
				new DevComponents.DotNetBar.ButtonItem("mnuCh_PD_ClearAll", "Clear &All Points")});
			DevComponents.DotNetBar.ButtonItem mnuCh_Edit = new DevComponents.DotNetBar.ButtonItem("mnuCh_Edit", "&Edit");
			mnuCh_Edit.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				new DevComponents.DotNetBar.ButtonItem("mnuCh_Undo", "&Undo"),
				new DevComponents.DotNetBar.ButtonItem("mnuCh_Redo", "&Redo"),
				new DevComponents.DotNetBar.ButtonItem("mnuCh_Cut", "Cu&t"),
				new DevComponents.DotNetBar.ButtonItem("mnuCh_Paste", "&Paste"),
				new DevComponents.DotNetBar.ButtonItem("mnuCh_FreeHand", "&Free Hand Draw"),
				new DevComponents.DotNetBar.ButtonItem("mnuCh_HorDraw", "&Horizontal Line Draw"),
				new DevComponents.DotNetBar.ButtonItem("mnuCh_VerDraw", "&Vertical Line Draw"),
				mnuCh_PointDraw});
			DevComponents.DotNetBar.ButtonItem mnuCh_Display = new DevComponents.DotNetBar.ButtonItem("mnuCh_Display", "&Display");
			mnuCh_Display.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				new DevComponents.DotNetBar.ButtonItem("mnuCh_ZoomIn", "Zoom &In"),
				new DevComponents.DotNetBar.ButtonItem("mnuCh_HorZoomIn", "&Horizontal Zoom In"),
				new DevComponents.DotNetBar.ButtonItem("mnuCh_ZoomOut", "Zoom &Out"),
				new DevComponents.DotNetBar.ButtonItem("mnuCh_Fit2Wnd", "&Fit to Window"),
				new DevComponents.DotNetBar.ButtonItem("mnuCh_Graticule", "&Graticule"),
				new DevComponents.DotNetBar.ButtonItem("mnuCh_TimeScale", "&Time Scale"),
				new DevComponents.DotNetBar.ButtonItem("mnuCh_Marker", "&Markers"),
				new DevComponents.DotNetBar.ButtonItem("mnu_WaveformProp", "Waveform &Properties...")});
			DevComponents.DotNetBar.ButtonItem mnu_Waveform = new DevComponents.DotNetBar.ButtonItem("mnu_Waveform", "&Waveform");
			mnu_Waveform.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				new DevComponents.DotNetBar.ButtonItem("mnu_Sine", "&Sine..."),
				new DevComponents.DotNetBar.ButtonItem("mnu_Square", "S&quare..."),
				new DevComponents.DotNetBar.ButtonItem("mnu_Tri", "&Triangle..."),
				new DevComponents.DotNetBar.ButtonItem("mnu_Pulse", "&Pulse..."),
				new DevComponents.DotNetBar.ButtonItem("mnu_Noise", "&Noise..."),
				new DevComponents.DotNetBar.ButtonItem("mnu_Dc", "&DC..."),
				new DevComponents.DotNetBar.ButtonItem("mnu_ExpRise", "Exponential &Rise..."),
				new DevComponents.DotNetBar.ButtonItem("mnu_ExpDecay", "Exponential D&ecay..."),
				new DevComponents.DotNetBar.ButtonItem("mnu_Sinc", "Sin&c..."),
				new DevComponents.DotNetBar.ButtonItem("mnu_Lorentz", "&Lorentz..."),
				new DevComponents.DotNetBar.ButtonItem("mnu_Sweep", "S&weep..."),
				new DevComponents.DotNetBar.ButtonItem("mnu_MT", "&Multitone..."),
				new DevComponents.DotNetBar.ButtonItem("mnu_Equ", "E&quation Editor..."),
				new DevComponents.DotNetBar.ButtonItem("mnu_Waveform_Properties", "Waveform Pr&operties..."),
				new DevComponents.DotNetBar.ButtonItem("mnu_MultiWaveform", "M&ulti Waveform")});
			DevComponents.DotNetBar.ButtonItem mnu_Comm = new DevComponents.DotNetBar.ButtonItem("mnu_Comm", "&Communication");
			mnu_Comm.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				new DevComponents.DotNetBar.ButtonItem("mnu_FileTrans", "AWG/AFG &File Transfer and Control..."),
				new DevComponents.DotNetBar.ButtonItem("mnu_SendWfm", "&Send to Arb"),
				new DevComponents.DotNetBar.ButtonItem("mnu_ScopeAcq", "&Acquire from Oscilloscope..."),
				new DevComponents.DotNetBar.ButtonItem("mnu_ScopeAcqWizard", "Scope Acquisition &Wizard..."),
				new DevComponents.DotNetBar.ButtonItem("mnu_InstrControl", "&Instrument Control")});
			DevComponents.DotNetBar.ButtonItem mnu_Window = new DevComponents.DotNetBar.ButtonItem("mnu_Window", "W&indow");
			mnu_Window.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				new DevComponents.DotNetBar.ButtonItem("mnu_Cascade", "&Cascade"),
				new DevComponents.DotNetBar.ButtonItem("mnu_TileHor", "Tile &Horizontally"),
				new DevComponents.DotNetBar.ButtonItem("mnu_TileVer", "Tile &Vertically"),
				new DevComponents.DotNetBar.ButtonItem("mnu_CloseAll", "Close &All")});
			DevComponents.DotNetBar.ButtonItem mnu_Help = new DevComponents.DotNetBar.ButtonItem("mnu_Help", "&Help");
			mnu_Help.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				new DevComponents.DotNetBar.ButtonItem("mnu_HelpTopic", "&Help Topics"),
				new DevComponents.DotNetBar.ButtonItem("mnu_HelpWnd", "Help on this &Window"),
				new DevComponents.DotNetBar.ButtonItem("mnu_TechSupport", "&Copyright and Support"),
				new DevComponents.DotNetBar.ButtonItem("mnu_About", "&About WaveExpress...")});
			barMainMenu.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				mnu_File, mnu_View, mnuCh_Edit, mnuCh_Display, mnu_Waveform, mnu_Comm, mnu_Window, mnu_Help});
			// 
			// TB_Standard
			// 
			DevComponents.DotNetBar.Bar barStandard = new DevComponents.DotNetBar.Bar("TB_Standard", "Standard", DevComponents.DotNetBar.eBarType.Toolbar);
			barStandard.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				new DevComponents.DotNetBar.ButtonItem("tb_New", "New"),
				new DevComponents.DotNetBar.ButtonItem("tb_Open", "Open"),
				new DevComponents.DotNetBar.ButtonItem("tb_Save", "Save"),
				new DevComponents.DotNetBar.ButtonItem("tb_Cut", "Cut"),
				new DevComponents.DotNetBar.ButtonItem("tb_Copy", "Copy"),
				new DevComponents.DotNetBar.ButtonItem("tb_Paste", "Paste"),
				new DevComponents.DotNetBar.ButtonItem("tb_Undo", "Undo"),
				new DevComponents.DotNetBar.ButtonItem("tb_Redo", "Redo"),
				new DevComponents.DotNetBar.ButtonItem("tb_Help", "Help")});
			// 
			// TB_Waveform
			// 
			DevComponents.DotNetBar.Bar barWaveform = new DevComponents.DotNetBar.Bar("TB_Waveform", "Waveform", DevComponents.DotNetBar.eBarType.Toolbar);
			DevComponents.DotNetBar.ButtonItem tb_Wfm_Basic = new DevComponents.DotNetBar.ButtonItem("tb_Wfm_Basic", "Basic");
			tb_Wfm_Basic.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				new DevComponents.DotNetBar.ButtonItem("tb_Sine", "Sine"),
				new DevComponents.DotNetBar.ButtonItem("tb_Square", "Square"),
				new DevComponents.DotNetBar.ButtonItem("tb_Triangle", "Triangle"),
				new DevComponents.DotNetBar.ButtonItem("tb_Pulse", "Pulse"),
				new DevComponents.DotNetBar.ButtonItem("tb_Noise", "Noise"),
				new DevComponents.DotNetBar.ButtonItem("tb_Dc", "DC")});
			DevComponents.DotNetBar.ButtonItem tb_Wfm_Adv = new DevComponents.DotNetBar.ButtonItem("tb_Wfm_Adv", "Advanced");
			tb_Wfm_Adv.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				new DevComponents.DotNetBar.ButtonItem("tb_ExpRise", "Exponential Rise"),
				new DevComponents.DotNetBar.ButtonItem("tb_ExpDecay", "Exponential Decay"),
				new DevComponents.DotNetBar.ButtonItem("tb_Sinc", "Sinc"),
				new DevComponents.DotNetBar.ButtonItem("tb_Lorentz", "Lorentz"),
				new DevComponents.DotNetBar.ButtonItem("tb_Sweep", "Sweep"),
				new DevComponents.DotNetBar.ButtonItem("tb_MT", "Multitone")});
			barWaveform.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				tb_Wfm_Basic,
				tb_Wfm_Adv,
				new DevComponents.DotNetBar.ButtonItem("tb_EqnEditor", "Equation"),
				new DevComponents.DotNetBar.ButtonItem("tb_Cursor", "Cursor"),
				new DevComponents.DotNetBar.ButtonItem("tb_Marker", "Marker"),
				new DevComponents.DotNetBar.ButtonItem("tb_FreeHand", "Free Hand"),
				new DevComponents.DotNetBar.ButtonItem("tb_HorDraw", "Horizontal"),
				new DevComponents.DotNetBar.ButtonItem("tb_VerDraw", "Vertical"),
				new DevComponents.DotNetBar.ButtonItem("tb_PD_Enable", "Point Draw"),
				new DevComponents.DotNetBar.ButtonItem("tb_Validate", "Validate")});
			// 
			// TB_Zoom
			// 
			DevComponents.DotNetBar.Bar barZoom = new DevComponents.DotNetBar.Bar("TB_Zoom", "Zoom", DevComponents.DotNetBar.eBarType.Toolbar);
			barZoom.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				new DevComponents.DotNetBar.ButtonItem("tb_ZoomIn", "Zoom In"),
				new DevComponents.DotNetBar.ButtonItem("tb_HorZoomIn", "Horizontal Zoom"),
				new DevComponents.DotNetBar.ButtonItem("tb_ZoomOut", "Zoom Out"),
				new DevComponents.DotNetBar.ButtonItem("tb_Fit2Wnd", "Fit to Window")});
			// 
			// InstBar
			// 
			DevComponents.DotNetBar.Bar barInst = new DevComponents.DotNetBar.Bar("InstBar", "Instrument", DevComponents.DotNetBar.eBarType.Toolbar);
			barInst.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				new DevComponents.DotNetBar.ButtonItem("tb_FileTrans", "File Transfer"),
				new DevComponents.DotNetBar.ButtonItem("tb_SendWfm", "Send to Arb"),
				new DevComponents.DotNetBar.ButtonItem("tb_ScopeAcq", "Scope Acquisition"),
				new DevComponents.DotNetBar.ButtonItem("tb_ScopeWizard", "Scope Wizard"),
				new DevComponents.DotNetBar.ButtonItem("tb_InstCtl", "Instrument Control")});
			// 
			// TB_PointDraw_Bar: shown while point draw is on (EnablePD_Menu_ToolbarButtons)
			// 
			DevComponents.DotNetBar.Bar barPointDraw = new DevComponents.DotNetBar.Bar("TB_PointDraw_Bar", "Point Draw", DevComponents.DotNetBar.eBarType.Toolbar);
			DevComponents.DotNetBar.ButtonItem tb_PD_Interpolation = new DevComponents.DotNetBar.ButtonItem("tb_PD_Interpolation", "Interpolation");
			tb_PD_Interpolation.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				new DevComponents.DotNetBar.ButtonItem("tb_PD_Inter_Linear", "Linear"),
				new DevComponents.DotNetBar.ButtonItem("tb_PD_Inter_Smooth", "Smooth"),
				new DevComponents.DotNetBar.ButtonItem("tb_PD_Inter_Staircase", "Staircase")});
			barPointDraw.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				new DevComponents.DotNetBar.ButtonItem("tb_PD_Prev_Point", "Previous Point"),
				new DevComponents.DotNetBar.ButtonItem("tb_PD_Next_Point", "Next Point"),
				new DevComponents.DotNetBar.ButtonItem("tb_PD_Table", "Point Table"),
				new DevComponents.DotNetBar.ButtonItem("tb_PD_DeletePoint", "Delete Point"),
				new DevComponents.DotNetBar.ButtonItem("tb_PD_OntheFly_Enable", "Compile on the Fly"),
				new DevComponents.DotNetBar.ButtonItem("tb_PD_Compile", "Compile"),
				new DevComponents.DotNetBar.ButtonItem("tb_PD_ClearAll", "Clear All"),
				tb_PD_Interpolation});
			barPointDraw.Visible = false;
			// 
			// Main_statusBar
			// 
			DevComponents.DotNetBar.Bar barStatus = new DevComponents.DotNetBar.Bar("Main_statusBar", "Status", DevComponents.DotNetBar.eBarType.StatusBar);
			barStatus.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				this.m_objInstr_Name, this.m_objInstr_Status, this.m_objScope_Name, this.m_objScope_Status});
			// 
			// dockwindow4: the shortcut view; Arb_xplorer gets explorerBar1 in ContainerLoadControl
			// 
			DevComponents.DotNetBar.Bar barShortcuts = new DevComponents.DotNetBar.Bar("dockwindow4", "Shortcuts", DevComponents.DotNetBar.eBarType.DockWindow);
			barShortcuts.Items.Add(new DevComponents.DotNetBar.DockContainerItem("Arb_xplorer", "Shortcuts"));
			this.dotNetBarManager1.Bars.Add(barMainMenu);
			this.dotNetBarManager1.Bars.Add(barStandard);
			this.dotNetBarManager1.Bars.Add(barWaveform);
			this.dotNetBarManager1.Bars.Add(barZoom);
			this.dotNetBarManager1.Bars.Add(barInst);
			this.dotNetBarManager1.Bars.Add(barPointDraw);
			this.dotNetBarManager1.Bars.Add(barStatus);
			this.dotNetBarManager1.Bars.Add(barShortcuts);
			// 
			// dock sites: the shortcut view at the left, the menu bar and toolbars at the top, the
			// status bar at the bottom; top and bottom span the whole width
			// 
			this.barLeftDockSite.Dock = System.Windows.Forms.DockStyle.Left;
			this.barLeftDockSite.Name = "barLeftDockSite";
			this.barRightDockSite.Dock = System.Windows.Forms.DockStyle.Right;
			this.barRightDockSite.Name = "barRightDockSite";
			this.barTopDockSite.Dock = System.Windows.Forms.DockStyle.Top;
			this.barTopDockSite.Name = "barTopDockSite";
			this.barTopDockSite.Click += new System.EventHandler(this.barTopDockSite_Click);
			this.barBottomDockSite.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barBottomDockSite.Name = "barBottomDockSite";
			// 
			// explorerBar1: groups 0 waveform, 1 scope acquisition, 2 connectivity, 3 shift/rotate,
			// 4 multi-waveform (dotNetBarManager1_ContainerLoadControl fills 0, 1, 2 and 4)
			// 
			DevComponents.DotNetBar.ExplorerBarGroupItem grpShift = new DevComponents.DotNetBar.ExplorerBarGroupItem("grp_Shift", "Waveform Shift/Rotate");
			DevComponents.DotNetBar.ControlContainerItem shift_cci = new DevComponents.DotNetBar.ControlContainerItem();
			shift_cci.Control = this.panelEx_Shift;
			grpShift.SubItems.Add(shift_cci);
			this.explorerBar1.Groups.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				new DevComponents.DotNetBar.ExplorerBarGroupItem("grp_Waveform", "Create Waveform"),
				new DevComponents.DotNetBar.ExplorerBarGroupItem("grp_ScopeAcq", "Oscilloscope"),
				new DevComponents.DotNetBar.ExplorerBarGroupItem("grp_Connectivity", "Connectivity"),
				grpShift,
				new DevComponents.DotNetBar.ExplorerBarGroupItem("grp_MultiWfm", "Multi Waveform")});
			this.explorerBar1.Name = "explorerBar1";
			this.explorerBar1.Click += new System.EventHandler(this.explorerBar1_Click);
			// 
			// panelEx_Waveform
			// 
			this.panelEx_Waveform.Controls.Add(this.lbl_StdWfm);
			this.panelEx_Waveform.Controls.Add(this.lbl_EquEditor);
			this.panelEx_Waveform.Controls.Add(this.lbl_Blank);
			this.panelEx_Waveform.Controls.Add(this.linkLabel_Properties);
			this.panelEx_Waveform.Name = "panelEx_Waveform";
			this.panelEx_Waveform.Size = new System.Drawing.Size(190, 92);
			SetLink(this.lbl_StdWfm, "lbl_StdWfm", "Standard Waveform", 4);
			SetLink(this.lbl_EquEditor, "lbl_EquEditor", "Equation Editor", 26);
			SetLink(this.lbl_Blank, "lbl_Blank", "Blank Waveform", 48);
			SetLink(this.linkLabel_Properties, "linkLabel_Properties", "Waveform Properties", 70);
			this.lbl_StdWfm.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbl_StdWfm_LinkClicked);
			this.lbl_EquEditor.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbl_EquEditor_LinkClicked);
			this.lbl_Blank.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbl_Blank_LinkClicked);
			this.lbl_Blank.Click += new System.EventHandler(this.lbl_Blank_Click);
			this.linkLabel_Properties.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Properties_LinkClicked);
			// 
			// panelEx1
			// 
			this.panelEx1.Controls.Add(this.linkLabel1);
			this.panelEx1.Controls.Add(this.linkLabel_ScopeWizard);
			this.panelEx1.Name = "panelEx1";
			this.panelEx1.Size = new System.Drawing.Size(190, 48);
			SetLink(this.linkLabel1, "linkLabel1", "Acquire from Oscilloscope", 4);
			SetLink(this.linkLabel_ScopeWizard, "linkLabel_ScopeWizard", "Scope Acquisition Wizard", 26);
			this.linkLabel1.Click += new System.EventHandler(this.linkLabel1_Click);
			this.linkLabel_ScopeWizard.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_ScopeWizard_LinkClicked);
			// 
			// panelEx_Connec
			// 
			this.panelEx_Connec.Controls.Add(this.linkLabel_FT);
			this.panelEx_Connec.Name = "panelEx_Connec";
			this.panelEx_Connec.Size = new System.Drawing.Size(190, 40);
			SetLink(this.linkLabel_FT, "linkLabel_FT", "AWG/AFG File Transfer and Control", 4);
			this.linkLabel_FT.Height = 32;
			this.linkLabel_FT.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_FT_LinkClicked);
			// 
			// panelEx_Shift: arrows move the active waveform, the centre button opens Shift/Rotate
			// 
			this.panelEx_Shift.Controls.Add(this.gradientButton_Up);
			this.panelEx_Shift.Controls.Add(this.gradientButton_Left);
			this.panelEx_Shift.Controls.Add(this.gradientButton_Center);
			this.panelEx_Shift.Controls.Add(this.gradientButton_Right);
			this.panelEx_Shift.Controls.Add(this.gradientButton_Down);
			this.panelEx_Shift.Controls.Add(this.label_Points);
			this.panelEx_Shift.Controls.Add(this.textBox_Edit_Points);
			this.panelEx_Shift.Controls.Add(this.label_Amp);
			this.panelEx_Shift.Controls.Add(this.textBox_Edit_Amp);
			this.panelEx_Shift.Controls.Add(this.rb_Rotate);
			this.panelEx_Shift.Controls.Add(this.rb_Shift);
			this.panelEx_Shift.Name = "panelEx_Shift";
			this.panelEx_Shift.Size = new System.Drawing.Size(190, 112);
			SetArrow(this.gradientButton_Up, "gradientButton_Up", 1, 36, 4);
			SetArrow(this.gradientButton_Left, "gradientButton_Left", 0, 4, 36);
			SetArrow(this.gradientButton_Center, "gradientButton_Center", 4, 36, 36);
			SetArrow(this.gradientButton_Right, "gradientButton_Right", 2, 68, 36);
			SetArrow(this.gradientButton_Down, "gradientButton_Down", 3, 36, 68);
			this.gradientButton_Up.ButtonClickEvent += new ElmeVel.GradientButton.ButtonClickEventHandler(this.gradientButton_Up_ButtonClickEvent);
			this.gradientButton_Left.ButtonClickEvent += new ElmeVel.GradientButton.ButtonClickEventHandler(this.gradientButton_Left_ButtonClickEvent);
			this.gradientButton_Center.ButtonClickEvent += new ElmeVel.GradientButton.ButtonClickEventHandler(this.gradientButton_Center_ButtonClickEvent);
			this.gradientButton_Right.ButtonClickEvent += new ElmeVel.GradientButton.ButtonClickEventHandler(this.gradientButton_Right_ButtonClickEvent);
			this.gradientButton_Down.ButtonClickEvent += new ElmeVel.GradientButton.ButtonClickEventHandler(this.gradientButton_Down_ButtonClickEvent);
			this.label_Points.Location = new System.Drawing.Point(104, 6);
			this.label_Points.Name = "label_Points";
			this.label_Points.Size = new System.Drawing.Size(80, 16);
			this.label_Points.Text = "Points";
			this.textBox_Edit_Points.Location = new System.Drawing.Point(104, 22);
			this.textBox_Edit_Points.Name = "textBox_Edit_Points";
			this.textBox_Edit_Points.Size = new System.Drawing.Size(80, 20);
			this.textBox_Edit_Points.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Edit_Points_KeyPress);
			this.textBox_Edit_Points.Leave += new System.EventHandler(this.textBox_Edit_Points_Leave);
			this.label_Amp.Location = new System.Drawing.Point(104, 46);
			this.label_Amp.Name = "label_Amp";
			this.label_Amp.Size = new System.Drawing.Size(80, 16);
			this.label_Amp.Text = "Amplitude (V)";
			this.textBox_Edit_Amp.Location = new System.Drawing.Point(104, 62);
			this.textBox_Edit_Amp.Name = "textBox_Edit_Amp";
			this.textBox_Edit_Amp.Size = new System.Drawing.Size(80, 20);
			this.textBox_Edit_Amp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Edit_Amp_KeyPress);
			this.textBox_Edit_Amp.Leave += new System.EventHandler(this.textBox_Edit_Amp_Leave);
			this.rb_Rotate.Location = new System.Drawing.Point(4, 92);
			this.rb_Rotate.Name = "rb_Rotate";
			this.rb_Rotate.Size = new System.Drawing.Size(70, 18);
			this.rb_Rotate.Text = "Rotate";
			this.rb_Shift.Location = new System.Drawing.Point(80, 92);
			this.rb_Shift.Name = "rb_Shift";
			this.rb_Shift.Size = new System.Drawing.Size(70, 18);
			this.rb_Shift.Text = "Shift";
			// 
			// panelEx_MultiWfm: where an opened or new waveform goes
			// 
			this.panelEx_MultiWfm.Controls.Add(this.rb_NewWnd);
			this.panelEx_MultiWfm.Controls.Add(this.rb_ExistingWnd);
			this.panelEx_MultiWfm.Controls.Add(this.panelEx_MultiWfm_Subpanel);
			this.panelEx_MultiWfm.Name = "panelEx_MultiWfm";
			this.panelEx_MultiWfm.Size = new System.Drawing.Size(190, 124);
			this.rb_NewWnd.Checked = true;
			this.rb_NewWnd.Location = new System.Drawing.Point(4, 4);
			this.rb_NewWnd.Name = "rb_NewWnd";
			this.rb_NewWnd.Size = new System.Drawing.Size(180, 18);
			this.rb_NewWnd.Text = "New Window";
			this.rb_NewWnd.CheckedChanged += new System.EventHandler(this.rb_NewWnd_CheckedChanged);
			this.rb_ExistingWnd.Location = new System.Drawing.Point(4, 24);
			this.rb_ExistingWnd.Name = "rb_ExistingWnd";
			this.rb_ExistingWnd.Size = new System.Drawing.Size(180, 18);
			this.rb_ExistingWnd.Text = "Existing Wave Book";
			this.rb_ExistingWnd.CheckedChanged += new System.EventHandler(this.rb_ExistingWnd_CheckedChanged);
			this.panelEx_MultiWfm_Subpanel.Controls.Add(this.CB_WaveBook);
			this.panelEx_MultiWfm_Subpanel.Controls.Add(this.rb_Change_ClkIn);
			this.panelEx_MultiWfm_Subpanel.Controls.Add(this.rb_Change_Clk_Existing);
			this.panelEx_MultiWfm_Subpanel.Location = new System.Drawing.Point(16, 44);
			this.panelEx_MultiWfm_Subpanel.Name = "panelEx_MultiWfm_Subpanel";
			this.panelEx_MultiWfm_Subpanel.Size = new System.Drawing.Size(170, 76);
			this.CB_WaveBook.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CB_WaveBook.Location = new System.Drawing.Point(0, 2);
			this.CB_WaveBook.Name = "CB_WaveBook";
			this.CB_WaveBook.Size = new System.Drawing.Size(160, 21);
			this.CB_WaveBook.SelectedIndexChanged += new System.EventHandler(this.CB_WaveBook_SelectedIndexChanged);
			this.rb_Change_ClkIn.Checked = true;
			this.rb_Change_ClkIn.Location = new System.Drawing.Point(0, 30);
			this.rb_Change_ClkIn.Name = "rb_Change_ClkIn";
			this.rb_Change_ClkIn.Size = new System.Drawing.Size(168, 18);
			this.rb_Change_ClkIn.Text = "Keep Wave Book clock";
			this.rb_Change_ClkIn.CheckedChanged += new System.EventHandler(this.rb_Change_ClkIn_CheckedChanged);
			this.rb_Change_Clk_Existing.Location = new System.Drawing.Point(0, 52);
			this.rb_Change_Clk_Existing.Name = "rb_Change_Clk_Existing";
			this.rb_Change_Clk_Existing.Size = new System.Drawing.Size(168, 18);
			this.rb_Change_Clk_Existing.Text = "Use new waveform clock";
			this.rb_Change_Clk_Existing.CheckedChanged += new System.EventHandler(this.rb_Change_Clk_Existing_CheckedChanged);
			// 
			// timer1: refreshes the status bar
			// 
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(1000, 700);
			this.Controls.Add(this.barLeftDockSite);
			this.Controls.Add(this.barRightDockSite);
			this.Controls.Add(this.barTopDockSite);
			this.Controls.Add(this.barBottomDockSite);
			this.IsMdiContainer = true;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WaveExpress";
			this.dotNetBarManager1.ParentForm = this;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ClosingMainAppHandler);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.MainForm_Layout);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.MdiChildActivate += new System.EventHandler(this.MainForm_MdiChildActivate);
			this.panelEx_Waveform.ResumeLayout(false);
			this.panelEx1.ResumeLayout(false);
			this.panelEx_Connec.ResumeLayout(false);
			this.panelEx_Shift.ResumeLayout(false);
			this.panelEx_Shift.PerformLayout();
			this.panelEx_MultiWfm_Subpanel.ResumeLayout(false);
			this.panelEx_MultiWfm.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private static DevComponents.DotNetBar.ButtonItem NewCheckedItem(string p_sName, string p_sText, bool p_bChecked)
		{
			DevComponents.DotNetBar.ButtonItem objItem = new DevComponents.DotNetBar.ButtonItem(p_sName, p_sText);
			objItem.Checked = p_bChecked;
			return objItem;
		}

		private static void SetLink(System.Windows.Forms.LinkLabel p_objLink, string p_sName, string p_sText, int p_nTop)
		{
			p_objLink.Location = new System.Drawing.Point(8, p_nTop);
			p_objLink.Name = p_sName;
			p_objLink.Size = new System.Drawing.Size(180, 18);
			p_objLink.Text = p_sText;
		}

		/// <summary>
		/// p_nAllign is the GradientButton shape: 0 left, 1 up, 2 right, 3 down, 4 circle.
		/// </summary>
		private static void SetArrow(ElmeVel.GradientButton p_objButton, string p_sName, int p_nAllign, int p_nX, int p_nY)
		{
			p_objButton.ButtonAllign = p_nAllign;
			p_objButton.Location = new System.Drawing.Point(p_nX, p_nY);
			p_objButton.Name = p_sName;
			p_objButton.Size = new System.Drawing.Size(30, 30);
		}
		#endregion
	}
}
