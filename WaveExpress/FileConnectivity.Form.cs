/*
 * Builds the file transfer and instrument control window in code and holds the state its handlers
 * share. The constructor lays out the controls and keeps the main window's VISA and LAN objects
 * and instrument lists. It then starts the file filter, hooks the progress and connection events,
 * fills the PC folder tree and installs the dialog as a message filter; OnClosed undoes the hooks
 * and the filter. Once an instrument is connected, m_ObjInstr is the object the instrument calls
 * go through, and m_bAFGFlag chooses which channel list and control panel apply. Drags between the
 * two file lists carry a "name,size,side" text that the drop handlers check before copying through
 * the Copy and Paste paths.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using ArbConnect;

namespace WaveExpress
{
	/// <summary>
	/// The designer part of the "AWG/AFG File Transfer and Control" dialog: its constructor,
	/// controls and fields, and the methods its other parts call that no file holds. The PC's
	/// folders and files are on the left; on the right the instruments found (the "AWG Ethernet"
	/// node first), and below them the connected instrument's folders and files, or an AFG's
	/// edit and user memories; the AWG or AFG control panel is at the bottom.
	/// </summary>
	public partial class FileConnectivity : System.Windows.Forms.Form, IMessageFilter
	{
		#region Controls

		/// <summary>
		/// The toolbar manager and the error provider are created with this container as their
		/// owner.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private DevComponents.DotNetBar.DotNetBarManager dotNetBarMgr1;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.TreeView m_objInstTreeView;
		private System.Windows.Forms.TreeView m_objLocalDirTreeView;
		private System.Windows.Forms.TreeView m_objRemoteTreeView;
		private System.Windows.Forms.ListView m_objLocalDirListView;
		private System.Windows.Forms.ListView m_objRemoteListView;
		private WaveExpress.domainUpDown VoltagedomainUpDown;
		private WaveExpress.domainUpDown VOffsetdomainUpDown;
		private WaveExpress.domainUpDown ClockdomainUpDown;
		private WaveExpress.domainUpDown Marker1HighdomainUpDown;
		private WaveExpress.domainUpDown Marker1LowdomainUpDown;
		private WaveExpress.domainUpDown Marker2HighdomainUpDown;
		private WaveExpress.domainUpDown Marker2LowdomainUpDown;
		private WaveExpress.domainUpDown AFGVoltagedomainUpDown;
		private WaveExpress.domainUpDown AFGVOffsetdomainUpDown;
		private WaveExpress.domainUpDown OutputFrequencydomainUpDown;
		private WaveExpress.domainUpDown PhasedomainUpDown;
		private WaveExpress.domainUpDown EMEMSizedomainUpDown;
		/// <summary>
		/// The AFG setup memory number; Save and Recall pass its text on as it stands.
		/// </summary>
		private WaveExpress.domainUpDown m_objdomainUpDown;
		private System.Windows.Forms.ComboBox ChannelComboBox;
		private System.Windows.Forms.ComboBox AFGChannelComboBox;
		private System.Windows.Forms.ComboBox FilterComboBox;
		private System.Windows.Forms.ComboBox FunctionComboBox;
		private System.Windows.Forms.ComboBox OprtgModeComboBox;
		private System.Windows.Forms.CheckBox OnOffCheckBox;
		private System.Windows.Forms.CheckBox AFGOnOffCheckBox;
		private System.Windows.Forms.CheckBox ckMarker1On;
		private System.Windows.Forms.CheckBox ckMarker2On;
		/// <summary>
		/// The AFG3000 memory slots are read-only text boxes, while the AFG310/320 slots are the
		/// bordered labels declared further down. InitializeAFGMemoryPane builds both sets and
		/// ShowPanelOfInstrument shows one of them.
		/// </summary>
		private System.Windows.Forms.TextBox m_LabelAFGEMEMFile_AFG3xxx;
		private System.Windows.Forms.TextBox m_LabelAFGUSER1File_AFG3xxx;
		private System.Windows.Forms.TextBox m_LabelAFGUSER2File_AFG3xxx;
		private System.Windows.Forms.TextBox m_LabelAFGUSER3File_AFG3xxx;
		private System.Windows.Forms.TextBox m_LabelAFGUSER4File_AFG3xxx;
		private System.Windows.Forms.TextBox LoadFileTextBox;
		/// <summary>
		/// A bordered label docked at the bottom that serves as the status line;
		/// CheckConnectedInstronArbList writes the instrument's name and interface into it.
		/// </summary>
		private System.Windows.Forms.Label m_InstStatusBar;
		private System.Windows.Forms.Panel AWGInstControlPanel;
		private System.Windows.Forms.Panel AFGInstControlPanel;
		private System.Windows.Forms.Panel m_objAFGRemotePane;
		/// <summary>
		/// panel6 holds the AWG folder and file panes (panel9, panel10) and the AFG memory pane,
		/// and it starts hidden.
		/// </summary>
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel9;
		private System.Windows.Forms.Panel panel10;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Splitter splitter3;
		private System.Windows.Forms.Splitter splitter5;
		private System.Windows.Forms.PictureBox pictureBox3xx;
		private System.Windows.Forms.PictureBox pictureBox3xxx;
		/// <summary>
		/// The first menu belongs to the LAN node (connect, disconnect, IP address, properties) and
		/// the second to a VISA instrument's node; both Properties items share one handler.
		/// </summary>
		private System.Windows.Forms.ContextMenu m_objInstListContextMenu;
		private System.Windows.Forms.ContextMenu m_objInstListContextMenu2;
		private System.Windows.Forms.ContextMenu EMEMContxtMenu;
		private System.Windows.Forms.ContextMenu User1CtxMenu;
		private System.Windows.Forms.ContextMenu User2CtxMenu;
		private System.Windows.Forms.ContextMenu User3CtxMenu;
		private System.Windows.Forms.ContextMenu User4CtxMenu;
		private System.Windows.Forms.MenuItem mnConnectLAN;
		private System.Windows.Forms.MenuItem mnDisconnectLAN;
		private System.Windows.Forms.MenuItem mnSetIPAddress;
		private System.Windows.Forms.MenuItem mnConnectVISA;
		private System.Windows.Forms.MenuItem mnDisconnectVISA;
		private System.Windows.Forms.MenuItem m_EMEMCtxCopy;
		private System.Windows.Forms.MenuItem m_EMEMCtxPaste;
		private System.Windows.Forms.MenuItem m_User1CtxPaste;
		private System.Windows.Forms.MenuItem m_User2CtxPaste;
		private System.Windows.Forms.MenuItem m_User3CtxPaste;
		private System.Windows.Forms.MenuItem m_User4CtxPaste;
		private System.Windows.Forms.MenuItem m_LocalListVPastectxmenu;

		private System.Windows.Forms.Panel m_objMainPane;
		private System.Windows.Forms.Panel m_objPCPane;
		private System.Windows.Forms.Panel m_objInstrPane;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Splitter splitter4;
		private System.Windows.Forms.Button LoadFileButton;
		private System.Windows.Forms.Button AWGApplybutton;
		private System.Windows.Forms.Button AFGApplybutton;
		private System.Windows.Forms.Button awgCloseButton;
		private System.Windows.Forms.Button afgCloseButton;
		private System.Windows.Forms.Button awgHelpButton;
		private System.Windows.Forms.Button afgHelpButton;
		private System.Windows.Forms.Button m_btnSaveSetup;
		private System.Windows.Forms.Button m_btnRecallSetup;
		private System.Windows.Forms.Label m_LabelAFGEMEMFile;
		private System.Windows.Forms.Label m_LabelAFGUSER1File;
		private System.Windows.Forms.Label m_LabelAFGUSER2File;
		private System.Windows.Forms.Label m_LabelAFGUSER3File;
		private System.Windows.Forms.Label m_LabelAFGUSER4File;
		private System.Windows.Forms.ContextMenu m_objLocalListContextMenu;
		private System.Windows.Forms.ContextMenu m_objRemoteListContextMenu;
		private System.Windows.Forms.MenuItem m_LocalListVCopyctxmenu;
		private System.Windows.Forms.MenuItem m_RemoteListVCopyctxmenu;
		private System.Windows.Forms.MenuItem m_RemoteListVPastectxmenu;
		private System.Windows.Forms.MenuItem mnu_RemoteList_CreateFolder;
		private System.Windows.Forms.MenuItem mnu_RemoteList_DeleteFolder;
		private System.Windows.Forms.MenuItem mnPropertiesLAN;
		private System.Windows.Forms.MenuItem mnPropertiesVISA;

		#endregion

		#region Fields

		private MainForm m_objMainForm;
		/// <summary>
		/// The same objects the main window uses. The dialog subscribes to their events, so
		/// OnClosed must remove those handlers or the objects would keep calling into a closed
		/// form.
		/// </summary>
		private ArbVisa m_objArbVisa;
		private CArbEther m_objArbEther;
		/// <summary>
		/// The connected instrument, or null while none is connected; UpdateRemoteViews,
		/// LoadFileinAWG, Open and InitializeDrivesInRemoteFoldersTreeView return early when it is
		/// null.
		/// </summary>
		private ArbBase m_ObjInstr;
		private ArbBase m_objInstrTemp;
		/// <summary>
		/// The instruments found, as ARBLIST_DETAILS entries. This is the very ArrayList the main
		/// window passed in, so entries changed here are seen there.
		/// </summary>
		private ArrayList ArbList;
		/// <summary>
		/// The constructor assigns the same connected-instrument ArrayList to both fields, so
		/// either name reads the same entries.
		/// </summary>
		private ArrayList m_ConnectedInstrList;
		private ArrayList m_MnFrmconnectedInstrDetails;
		/// <summary>
		/// A list of the dialog's own, new and empty at construction and not shared with the main
		/// window.
		/// </summary>
		private ArrayList m_structConnectedInstrList;
		private TreeNode ArbDiskRootNode;
		private TreeNode ArbMainRootNode;
		private FileTransferStatus m_objFileTransferDlg;
		/// <summary>
		/// Bound to FTUpdateCursorMethod in the constructor.
		/// </summary>
		public FTUpdateCursor m_FTUpdateCursorDelegate;
		/// <summary>
		/// Hides the inherited Disposed event with a bool of the same name, so code in this class
		/// that reads Disposed gets this flag and not the event.
		/// </summary>
		private new bool Disposed;

		/// <summary>
		/// Internal so that code outside the class can set up the /C start before DirectConnect
		/// reads the resource string.
		/// </summary>
		internal bool m_bDirectAppConnectFlag;
		internal string m_sDirectAppInstrRsrc = "";
		private bool m_bShowInstrumentControl;
		/// <summary>
		/// True while the connected instrument reports type 1 from GetInstrType; it makes
		/// GetChannelSelected read the AFG channel list instead of the AWG one.
		/// </summary>
		private bool m_bAFGFlag;
		private bool m_bAbortFlag;
		private bool m_bAutomaticUpdateFlag;
		private bool m_bConnectionSuccessful;
		private bool m_bDlgPopupFlag;
		private bool m_bEMEMFileCopyFlag_AFG3xxx;
		private bool m_bFilterOn;
		private bool m_bLANConnetedFlag;
		private bool m_bLFLVCopyFlag;
		private bool m_bRFLVCopyFlag;
		private bool m_bLocalItemDrgFlag;
		private bool m_bSetIPAddrFlag;
		private bool m_bGCharPresentFlag;
		private bool m_bKCharPresentFlag;
		private bool m_bMCharPresentFlag;
		private bool m_bmCharPresentFlag;
		private bool m_beCharPresentFlag;
		private bool m_bdotCharPresentFlag;
		private bool m_bMinusCharPresentFlag;
		private bool m_bPlusCharPresentFlag;
		/// <summary>
		/// Nine entries, indexed in the same order as ConnectivityFilterSetup's check boxes; entry
		/// 8 (all files) overrides the others in IsFileFiltered.
		/// </summary>
		private bool[] m_bWaveformSel;
		private short m_CurrCh;
		private int m_CurrentResource;
		private uint m_nTotalResources;
		/// <summary>
		/// Status codes: m_nSuccess (0) is what a successful instrument call returns, and m_nFail
		/// is ArbBase's failure value.
		/// </summary>
		private uint m_nFail = ArbBase.m_nFail;
		private uint m_nSuccess = 0;
		private uint m_nAFG3000Series = 30;
		private int m_nFileDataSizeDigits;
		private uint m_nEMEMSize;
		private int m_nPhase;
		private const int m_nRES_LEN = 64;
		// the AFG amplitude (Vpp) and offset (V) limits that the panel's own formulas imply
		private double m_dbAFGMAXAMP = 10;
		private double m_dbAFGMINAMP = 0.05;
		private double m_dbAFGMAXOFFSET = 5;
		private double m_dbAFGMINOFFSET = -5;
		private double m_dbFreq;
		private double m_dbVoltage;
		private double m_dbVOffset;
		private string m_strInstrName = "";
		/// <summary>
		/// The connected LAN address, which ShowAWGEthernetNode shows while m_bLANConnetedFlag is
		/// set; otherwise the registry's address is shown.
		/// </summary>
		internal string m_strIPAddress = "";
		private string m_strLFileName = "";
		private string m_strLFilePath = "";
		private string m_strLFileSize = "";
		private string m_strRFileName = "";
		/// <summary>
		/// The instrument folder below its drive, as RemoveAWGxxxxstrg gives it, set by
		/// UpdateRemoteViews.
		/// </summary>
		private string m_strRFilePath = "";
		private string m_strRFileSize = "";
		/// <summary>
		/// Set when the instrument list's menu pops up, so the menu's handlers see the item that
		/// was selected when it opened.
		/// </summary>
		private string m_strRemoteSelectedItem = "";
		/// <summary>
		/// Written by CreateFolderDlg's OK button; it is "" when the name given was blank.
		/// </summary>
		public string m_sNewFolderName = "";
		private string m_sErrorMsg = "";

		#endregion

		/// <summary>
		/// The dialog works on the main window's instrument objects and lists: the VISA and the LAN
		/// instrument, the instruments connected (CONNECTEDINSTR_DETAILS) and the instruments found
		/// (ARBLIST_DETAILS). p_bHideInstrControl opens it without the control panels.
		/// </summary>
		public FileConnectivity(MainForm p_objMainForm, ref ArbVisa p_objArbVisa, ref CArbEther p_objArbEther,
								ref ArrayList p_ConnectedInstrList, ref ArrayList p_ArbList, bool p_bHideInstrControl)
		{
			// Must run first, because everything below hooks events on or fills controls that it
			// creates.
			InitializeComponent();

			m_objMainForm = p_objMainForm;
			m_objArbVisa = p_objArbVisa;
			m_objArbEther = p_objArbEther;
			// The ref parameters are only read, so the fields hold the very list objects the
			// caller passed and the caller's own variables are never replaced.
			m_ConnectedInstrList = p_ConnectedInstrList;
			m_MnFrmconnectedInstrDetails = p_ConnectedInstrList;
			ArbList = p_ArbList;
			m_bShowInstrumentControl = !p_bHideInstrControl;
			m_structConnectedInstrList = new ArrayList();

			// The filter starts on, showing the waveform, pattern, text, equation, setup and scope
			// files (0 to 7) and not all files (8).
			m_bFilterOn = true;
			m_bWaveformSel = new bool[9];
			for (int nIndex = 0; nIndex < 8; nIndex++)
			{
				m_bWaveformSel[nIndex] = true;
			}

			// Bound once, so other code can invoke FTUpdateCursorMethod through the public field.
			m_FTUpdateCursorDelegate = new FTUpdateCursor(FTUpdateCursorMethod);
			// UpdateProgress receives the VISA object's file-transfer progress while the dialog is
			// open. OnClosed removes it with a new delegate, which works because delegates are
			// equal when their target and method match.
			m_objArbVisa.VisaFileTransferEvent += new ArbVisa.ArbVisaFileTransferEventHandler(UpdateProgress);
			// MainForm.InstrumentConnect acts on every other call it gets: while the dialog is
			// open each connection reaches it twice, through the main window's subscription and
			// this one.
			m_objArbVisa.VisaConnectEvent += new ArbVisa.ArbVisaStatusHandler(m_objMainForm.InstrumentConnect);
			// The LAN object's connection event reaches the main window's handler in the same way.
			m_objArbEther.EtherConnectEvent += new CArbEther.ArbEtherStatusHandler(m_objMainForm.InstrumentConnect);

			Fillm_objLocalDirTreeView();
			// As a message filter the dialog sees the thread's messages, key presses included,
			// before they are dispatched to any window; OnClosed removes it.
			Application.AddMessageFilter(this);
		}

		/// <summary>
		/// The /C start: before the dialog shows, it connects to the resource the main window was
		/// given, a VISA resource string or else a LAN address; Load then shows it connected.
		/// </summary>
		internal void DirectConnect()
		{
			// A VISA resource string contains "::" between its parts; any text without it, such as
			// a plain network address, is taken as a LAN address.
			if (m_sDirectAppInstrRsrc.IndexOf("::") >= 0)
				ConnectThruVisa();
			else
				ConnectThruLan();
		}

		/// <summary>
		/// The main window's instruments outlive the dialog: their progress, their connections and
		/// the Esc key stop reaching the dialog when it closes.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			Application.RemoveMessageFilter(this);
			// The filter is removed before the events are. Each -= builds a delegate equal to the
			// one added in the constructor, so exactly that subscription goes.
			m_objArbVisa.VisaFileTransferEvent -= new ArbVisa.ArbVisaFileTransferEventHandler(UpdateProgress);
			m_objArbVisa.VisaConnectEvent -= new ArbVisa.ArbVisaStatusHandler(m_objMainForm.InstrumentConnect);
			m_objArbEther.EtherConnectEvent -= new CArbEther.ArbEtherStatusHandler(m_objMainForm.InstrumentConnect);
			// The base call raises Closed for any subscribers once all the unhooking is done.
			base.OnClosed(e);
		}

		/// <summary>
		/// The dialog closes whatever its fields hold: they are checked as they are left, each
		/// against the one value the last field parsed, so checking them all again on closing (as
		/// Mono does) would keep it open.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Only a cancel set before this override is undone. The base call then raises
			// FormClosing, whose handlers can still cancel the close themselves.
			e.Cancel = false;
			base.OnFormClosing(e);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Builds the whole layout in code. Docked controls are added in the reverse of how they
		/// stack, because the last one added is docked first. So each pane adds its Fill control
		/// first and its header label last, which puts the header in the top strip and lets the
		/// Fill control take what is left. Layout is suspended while children are added and resumed
		/// once at the end; Load and Closing are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.dotNetBarMgr1 = new DevComponents.DotNetBar.DotNetBarManager(this.components);
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.m_objMainPane = new System.Windows.Forms.Panel();
			this.m_objPCPane = new System.Windows.Forms.Panel();
			this.m_objInstrPane = new System.Windows.Forms.Panel();
			this.m_objInstTreeView = new System.Windows.Forms.TreeView();
			this.m_objLocalDirTreeView = new System.Windows.Forms.TreeView();
			this.m_objRemoteTreeView = new System.Windows.Forms.TreeView();
			this.m_objLocalDirListView = new System.Windows.Forms.ListView();
			this.m_objRemoteListView = new System.Windows.Forms.ListView();
			this.panel6 = new System.Windows.Forms.Panel();
			this.panel9 = new System.Windows.Forms.Panel();
			this.panel10 = new System.Windows.Forms.Panel();
			this.m_objAFGRemotePane = new System.Windows.Forms.Panel();
			this.pictureBox3xx = new System.Windows.Forms.PictureBox();
			this.pictureBox3xxx = new System.Windows.Forms.PictureBox();
			this.AWGInstControlPanel = new System.Windows.Forms.Panel();
			this.AFGInstControlPanel = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.splitter3 = new System.Windows.Forms.Splitter();
			this.splitter4 = new System.Windows.Forms.Splitter();
			this.splitter5 = new System.Windows.Forms.Splitter();
			this.m_InstStatusBar = new System.Windows.Forms.Label();
			this.VoltagedomainUpDown = new WaveExpress.domainUpDown();
			this.VOffsetdomainUpDown = new WaveExpress.domainUpDown();
			this.ClockdomainUpDown = new WaveExpress.domainUpDown();
			this.Marker1HighdomainUpDown = new WaveExpress.domainUpDown();
			this.Marker1LowdomainUpDown = new WaveExpress.domainUpDown();
			this.Marker2HighdomainUpDown = new WaveExpress.domainUpDown();
			this.Marker2LowdomainUpDown = new WaveExpress.domainUpDown();
			this.AFGVoltagedomainUpDown = new WaveExpress.domainUpDown();
			this.AFGVOffsetdomainUpDown = new WaveExpress.domainUpDown();
			this.OutputFrequencydomainUpDown = new WaveExpress.domainUpDown();
			this.PhasedomainUpDown = new WaveExpress.domainUpDown();
			this.EMEMSizedomainUpDown = new WaveExpress.domainUpDown();
			this.m_objdomainUpDown = new WaveExpress.domainUpDown();
			this.ChannelComboBox = new System.Windows.Forms.ComboBox();
			this.AFGChannelComboBox = new System.Windows.Forms.ComboBox();
			this.FilterComboBox = new System.Windows.Forms.ComboBox();
			this.FunctionComboBox = new System.Windows.Forms.ComboBox();
			this.OprtgModeComboBox = new System.Windows.Forms.ComboBox();
			this.OnOffCheckBox = new System.Windows.Forms.CheckBox();
			this.AFGOnOffCheckBox = new System.Windows.Forms.CheckBox();
			this.ckMarker1On = new System.Windows.Forms.CheckBox();
			this.ckMarker2On = new System.Windows.Forms.CheckBox();
			this.LoadFileTextBox = new System.Windows.Forms.TextBox();
			this.LoadFileButton = new System.Windows.Forms.Button();
			this.AWGApplybutton = new System.Windows.Forms.Button();
			this.AFGApplybutton = new System.Windows.Forms.Button();
			this.awgCloseButton = new System.Windows.Forms.Button();
			this.afgCloseButton = new System.Windows.Forms.Button();
			this.awgHelpButton = new System.Windows.Forms.Button();
			this.afgHelpButton = new System.Windows.Forms.Button();
			this.m_btnSaveSetup = new System.Windows.Forms.Button();
			this.m_btnRecallSetup = new System.Windows.Forms.Button();
			this.m_LabelAFGEMEMFile_AFG3xxx = new System.Windows.Forms.TextBox();
			this.m_LabelAFGUSER1File_AFG3xxx = new System.Windows.Forms.TextBox();
			this.m_LabelAFGUSER2File_AFG3xxx = new System.Windows.Forms.TextBox();
			this.m_LabelAFGUSER3File_AFG3xxx = new System.Windows.Forms.TextBox();
			this.m_LabelAFGUSER4File_AFG3xxx = new System.Windows.Forms.TextBox();
			this.m_LabelAFGEMEMFile = new System.Windows.Forms.Label();
			this.m_LabelAFGUSER1File = new System.Windows.Forms.Label();
			this.m_LabelAFGUSER2File = new System.Windows.Forms.Label();
			this.m_LabelAFGUSER3File = new System.Windows.Forms.Label();
			this.m_LabelAFGUSER4File = new System.Windows.Forms.Label();
			this.m_objInstListContextMenu = new System.Windows.Forms.ContextMenu();
			this.m_objInstListContextMenu2 = new System.Windows.Forms.ContextMenu();
			this.m_objLocalListContextMenu = new System.Windows.Forms.ContextMenu();
			this.m_objRemoteListContextMenu = new System.Windows.Forms.ContextMenu();
			this.EMEMContxtMenu = new System.Windows.Forms.ContextMenu();
			this.User1CtxMenu = new System.Windows.Forms.ContextMenu();
			this.User2CtxMenu = new System.Windows.Forms.ContextMenu();
			this.User3CtxMenu = new System.Windows.Forms.ContextMenu();
			this.User4CtxMenu = new System.Windows.Forms.ContextMenu();
			this.mnConnectLAN = new System.Windows.Forms.MenuItem("Connect");
			this.mnDisconnectLAN = new System.Windows.Forms.MenuItem("Disconnect");
			this.mnSetIPAddress = new System.Windows.Forms.MenuItem("Set IP Address...");
			this.mnPropertiesLAN = new System.Windows.Forms.MenuItem("Properties");
			this.mnConnectVISA = new System.Windows.Forms.MenuItem("Connect");
			this.mnDisconnectVISA = new System.Windows.Forms.MenuItem("Disconnect");
			this.mnPropertiesVISA = new System.Windows.Forms.MenuItem("Properties");
			this.m_LocalListVCopyctxmenu = new System.Windows.Forms.MenuItem("Copy");
			this.m_LocalListVPastectxmenu = new System.Windows.Forms.MenuItem("Paste");
			this.m_RemoteListVCopyctxmenu = new System.Windows.Forms.MenuItem("Copy");
			this.m_RemoteListVPastectxmenu = new System.Windows.Forms.MenuItem("Paste");
			this.mnu_RemoteList_CreateFolder = new System.Windows.Forms.MenuItem("New Folder...");
			this.mnu_RemoteList_DeleteFolder = new System.Windows.Forms.MenuItem("Delete");
			this.m_EMEMCtxCopy = new System.Windows.Forms.MenuItem("Copy");
			this.m_EMEMCtxPaste = new System.Windows.Forms.MenuItem("Paste");
			this.m_User1CtxPaste = new System.Windows.Forms.MenuItem("Paste");
			this.m_User2CtxPaste = new System.Windows.Forms.MenuItem("Paste");
			this.m_User3CtxPaste = new System.Windows.Forms.MenuItem("Paste");
			this.m_User4CtxPaste = new System.Windows.Forms.MenuItem("Paste");
			this.m_objMainPane.SuspendLayout();
			this.m_objPCPane.SuspendLayout();
			this.m_objInstrPane.SuspendLayout();
			this.panel6.SuspendLayout();
			this.AWGInstControlPanel.SuspendLayout();
			this.AFGInstControlPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// dotNetBarMgr1: the toolbar
			// 
			DevComponents.DotNetBar.Bar objToolbar = new DevComponents.DotNetBar.Bar("Toolbar", "Toolbar", DevComponents.DotNetBar.eBarType.Toolbar);
			objToolbar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				new DevComponents.DotNetBar.ButtonItem("tb_Refresh", "Refresh"),
				new DevComponents.DotNetBar.ButtonItem("tb_Connect", "Connect"),
				new DevComponents.DotNetBar.ButtonItem("tb_Disconnect", "Disconnect"),
				new DevComponents.DotNetBar.ButtonItem("tb_Properties", "Properties"),
				new DevComponents.DotNetBar.ButtonItem("tb_Filter", "Filter..."),
				new DevComponents.DotNetBar.ButtonItem("tb_Filter_ON_OFF", "Filter On/Off"),
				new DevComponents.DotNetBar.ButtonItem("tb_Instr_Control", "Instrument Control"),
				new DevComponents.DotNetBar.ButtonItem("tb_Help", "Help")});
			this.dotNetBarMgr1.Bars.Add(objToolbar);
			this.dotNetBarMgr1.ItemClick += new System.EventHandler(this.dotNetBarMgr_ItemClick);
			this.dotNetBarMgr1.ParentForm = this;
			// 
			// m_objPCPane: the PC's folders and files
			// 
			this.m_objLocalDirTreeView.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_objLocalDirTreeView.HideSelection = false;
			this.m_objLocalDirTreeView.Name = "m_objLocalDirTreeView";
			this.m_objLocalDirTreeView.PathSeparator = System.IO.Path.DirectorySeparatorChar.ToString();
			this.m_objLocalDirTreeView.Width = 200;
			this.m_objLocalDirTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_objLocalDirTreeView_AfterSelect);
			this.m_objLocalDirTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.m_objLocalDirTreeView_BeforeExpand);
			this.splitter4.Dock = System.Windows.Forms.DockStyle.Left;
			this.splitter4.Name = "splitter4";
			SetListView(this.m_objLocalDirListView, "m_objLocalDirListView", this.m_objLocalListContextMenu);
			this.m_objLocalDirListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.m_objLocalDirListView_ItemDrag);
			this.m_objLocalDirListView.DoubleClick += new System.EventHandler(this.m_objLocalDirListView_DoubleClick);
			this.m_objLocalDirListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_LabelAFGEMEMFile_DragEnter);
			this.m_objLocalDirListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_objLocalDirListView_DragDrop);
			this.m_objPCPane.Controls.Add(this.m_objLocalDirListView);
			this.m_objPCPane.Controls.Add(this.splitter4);
			this.m_objPCPane.Controls.Add(this.m_objLocalDirTreeView);
			this.m_objPCPane.Controls.Add(NewHeader("PC folders and files"));
			this.m_objPCPane.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_objPCPane.Name = "m_objPCPane";
			this.m_objPCPane.Width = 500;
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Left;
			this.splitter2.Name = "splitter2";
			// 
			// m_objInstrPane: the instruments, then the connected instrument's folders and files
			// (panel9, panel10) or an AFG's memories (m_objAFGRemotePane)
			// 
			this.m_objInstTreeView.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_objInstTreeView.HideSelection = false;
			this.m_objInstTreeView.Height = 140;
			this.m_objInstTreeView.Name = "m_objInstTreeView";
			this.m_objInstTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_objInstTreeView_AfterSelect);
			this.m_objInstTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_objInstTreeView_MouseDown);
			this.splitter3.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter3.Name = "splitter3";
			this.splitter3.Visible = false;
			this.m_objRemoteTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_objRemoteTreeView.HideSelection = false;
			this.m_objRemoteTreeView.Name = "m_objRemoteTreeView";
			this.m_objRemoteTreeView.PathSeparator = "/";
			this.m_objRemoteTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_objRemoteTreeView_AfterSelect);
			this.panel9.Controls.Add(this.m_objRemoteTreeView);
			this.panel9.Controls.Add(NewHeader("Instrument folders"));
			this.panel9.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel9.Name = "panel9";
			this.panel9.Width = 180;
			this.splitter5.Dock = System.Windows.Forms.DockStyle.Left;
			this.splitter5.Name = "splitter5";
			SetListView(this.m_objRemoteListView, "m_objRemoteListView", this.m_objRemoteListContextMenu);
			this.m_objRemoteListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.m_objRemoteListView_ItemDrag);
			this.m_objRemoteListView.Click += new System.EventHandler(this.m_objRemoteListView_Click);
			this.m_objRemoteListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_LabelAFGEMEMFile_DragEnter);
			this.m_objRemoteListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_objRemoteListView_DragDrop);
			this.panel10.Controls.Add(this.m_objRemoteListView);
			this.panel10.Controls.Add(NewHeader("Instrument files"));
			this.panel10.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel10.Name = "panel10";
			InitializeAFGMemoryPane();
			this.panel6.Controls.Add(this.panel10);
			this.panel6.Controls.Add(this.splitter5);
			this.panel6.Controls.Add(this.panel9);
			this.panel6.Controls.Add(this.m_objAFGRemotePane);
			this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel6.Name = "panel6";
			this.panel6.Visible = false;
			this.m_objInstrPane.Controls.Add(this.panel6);
			this.m_objInstrPane.Controls.Add(this.splitter3);
			this.m_objInstrPane.Controls.Add(this.m_objInstTreeView);
			this.m_objInstrPane.Controls.Add(NewHeader("Instruments"));
			this.m_objInstrPane.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_objInstrPane.Name = "m_objInstrPane";
			this.m_objMainPane.Controls.Add(this.m_objInstrPane);
			this.m_objMainPane.Controls.Add(this.splitter2);
			this.m_objMainPane.Controls.Add(this.m_objPCPane);
			this.m_objMainPane.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_objMainPane.Name = "m_objMainPane";
			// 
			// the instrument tree's menus: the LAN node's and a VISA instrument's
			// 
			this.m_objInstListContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mnConnectLAN, this.mnDisconnectLAN, this.mnSetIPAddress, this.mnPropertiesLAN});
			this.m_objInstListContextMenu2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mnConnectVISA, this.mnDisconnectVISA, this.mnPropertiesVISA});
			this.mnConnectLAN.Click += new System.EventHandler(this.mnConnectLAN_Click);
			this.mnDisconnectLAN.Click += new System.EventHandler(this.mnDisconnectLAN_Click);
			this.mnSetIPAddress.Click += new System.EventHandler(this.menuItem4_Click);
			this.mnPropertiesLAN.Click += new System.EventHandler(this.menuItem2_Click);
			this.mnConnectVISA.Click += new System.EventHandler(this.menuItem15_Click);
			this.mnDisconnectVISA.Click += new System.EventHandler(this.mnDisconnectVISA_Click);
			this.mnPropertiesVISA.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// the file lists' menus: copy and paste between the PC and the instrument, and the
			// instrument's folders
			// 
			this.m_objLocalListContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.m_LocalListVCopyctxmenu, this.m_LocalListVPastectxmenu});
			this.m_LocalListVCopyctxmenu.Click += delegate { ListViewCopy(); };
			this.m_LocalListVPastectxmenu.Enabled = false;
			this.m_LocalListVPastectxmenu.Click += delegate { LocalViewPaste(); };
			this.m_objRemoteListContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.m_RemoteListVCopyctxmenu, this.m_RemoteListVPastectxmenu, this.mnu_RemoteList_CreateFolder, this.mnu_RemoteList_DeleteFolder});
			this.m_objRemoteListContextMenu.Popup += delegate { m_strRemoteSelectedItem = GetRFLVSelectedItemName(); };
			this.m_RemoteListVCopyctxmenu.Click += delegate { RemoteViewCopy(); };
			this.m_RemoteListVPastectxmenu.Click += delegate { RemoteViewPaste(); };
			this.mnu_RemoteList_CreateFolder.Click += new System.EventHandler(this.mnu_RemoteList_CreateFolder_Click);
			this.mnu_RemoteList_DeleteFolder.Click += new System.EventHandler(this.mnu_RemoteList_DeleteFolder_Click);
			InitializeAWGControlPanel();
			InitializeAFGControlPanel();
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Name = "splitter1";
			this.splitter1.Visible = false;
			// 
			// m_InstStatusBar
			// 
			this.m_InstStatusBar.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_InstStatusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_InstStatusBar.Height = 22;
			this.m_InstStatusBar.Name = "m_InstStatusBar";
			this.m_InstStatusBar.Text = "Instrument Disconnected";
			this.m_InstStatusBar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FileConnectivity
			// 
			this.ClientSize = new System.Drawing.Size(1000, 680);
			this.Controls.Add(this.m_objMainPane);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.AWGInstControlPanel);
			this.Controls.Add(this.AFGInstControlPanel);
			this.Controls.Add(this.m_InstStatusBar);
			this.MinimizeBox = false;
			this.Name = "FileConnectivity";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "AWG/AFG File Transfer and Control";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FileConnectivity_Closing);
			this.Load += new System.EventHandler(this.FileConnectivity_Load);
			this.m_objMainPane.ResumeLayout(false);
			this.m_objPCPane.ResumeLayout(false);
			this.m_objInstrPane.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			this.AWGInstControlPanel.ResumeLayout(false);
			this.AFGInstControlPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The AWG's channel settings: output, filter, clock, amplitude, offset and markers, and
		/// the file to load into the channel.
		/// </summary>
		private void InitializeAWGControlPanel()
		{
			Panel objPanel = this.AWGInstControlPanel;
			objPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			objPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			// Height 150 fits four rows of 33 pixels starting at y 10: row 3 starts at 10 + 3*33 =
			// 109, and a 20-pixel field there ends at 129.
			objPanel.Height = 150;
			objPanel.Name = "AWGInstControlPanel";
			// Hidden until ShowPanelOfInstrument shows it through AWGControlsVisible for a
			// connected AWG.
			objPanel.Visible = false;
			PlaceField(objPanel, "Channel", this.ChannelComboBox, "ChannelComboBox", 0, 0);
			this.ChannelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// SelectedIndex 0 is channel 1, so the panel is refreshed for SelectedIndex + 1. The
			// cast is needed because UpdateControls takes a short and the sum is an int.
			this.ChannelComboBox.SelectedIndexChanged += delegate { UpdateControls((short)(ChannelComboBox.SelectedIndex + 1)); };
			PlaceCheckBox(objPanel, "Output On", this.OnOffCheckBox, "OnOffCheckBox", 1, 0);
			this.OnOffCheckBox.CheckedChanged += new System.EventHandler(this.OnOffCheckBox_CheckedChanged);
			PlaceField(objPanel, "Filter", this.FilterComboBox, "FilterComboBox", 2, 0);
			this.FilterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			PlaceField(objPanel, "Clock", this.ClockdomainUpDown, "ClockdomainUpDown", 3, 0);
			PlaceField(objPanel, "Amplitude", this.VoltagedomainUpDown, "VoltagedomainUpDown", 0, 1);
			PlaceField(objPanel, "Offset", this.VOffsetdomainUpDown, "VOffsetdomainUpDown", 1, 1);
			PlaceCheckBox(objPanel, "Marker 1 On", this.ckMarker1On, "ckMarker1On", 2, 1);
			this.ckMarker1On.CheckedChanged += new System.EventHandler(this.ckMarker1On_CheckedChanged);
			PlaceCheckBox(objPanel, "Marker 2 On", this.ckMarker2On, "ckMarker2On", 3, 1);
			this.ckMarker2On.CheckedChanged += new System.EventHandler(this.ckMarker2On_CheckedChanged);
			PlaceField(objPanel, "Marker 1 High", this.Marker1HighdomainUpDown, "Marker1HighdomainUpDown", 0, 2);
			PlaceField(objPanel, "Marker 1 Low", this.Marker1LowdomainUpDown, "Marker1LowdomainUpDown", 1, 2);
			PlaceField(objPanel, "Marker 2 High", this.Marker2HighdomainUpDown, "Marker2HighdomainUpDown", 2, 2);
			PlaceField(objPanel, "Marker 2 Low", this.Marker2LowdomainUpDown, "Marker2LowdomainUpDown", 3, 2);
			PlaceField(objPanel, "Load file", this.LoadFileTextBox, "LoadFileTextBox", 0, 3);
			// Lets a file name be dropped onto the box; the DragEnter and DragDrop handlers below
			// take it.
			this.LoadFileTextBox.AllowDrop = true;
			this.LoadFileTextBox.Width = 210;
			this.LoadFileTextBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.LoadFileTextBox_DragEnter);
			this.LoadFileTextBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.LoadFileTextBox_DragDrop_1);
			PlaceButton(objPanel, "Load", this.LoadFileButton, "LoadFileButton", 1, 3);
			// PlaceButton put Load at x 157 + 245 = 402. Moving it to x 320 sets it just right of
			// the widened load box, which runs from 102 to 102 + 210 = 312.
			this.LoadFileButton.Left = 320;
			this.LoadFileButton.Click += new System.EventHandler(this.LoadFileButton_Click_1);
			// Apply, Help and Close are all placed in cell (3, 3) at x 157 + 3*245 = 892. Apply
			// then moves 180 left to 712 and Help 90 left to 802, while Close stays at 892, so the
			// three 80-wide buttons sit 10 pixels apart.
			PlaceButton(objPanel, "Apply", this.AWGApplybutton, "AWGApplybutton", 3, 3);
			this.AWGApplybutton.Left -= 180;
			this.AWGApplybutton.Click += new System.EventHandler(this.AWGApplybutton_Click);
			PlaceButton(objPanel, "Help", this.awgHelpButton, "awgHelpButton", 3, 3);
			this.awgHelpButton.Left -= 90;
			this.awgHelpButton.Click += new System.EventHandler(this.awgHelpButton_Click);
			PlaceButton(objPanel, "Close", this.awgCloseButton, "awgCloseButton", 3, 3);
			this.awgCloseButton.Click += new System.EventHandler(this.awgCloseButton_Click);

			// Every numeric field gets the same six handlers. Validating runs when focus leaves
			// for a control whose CausesValidation is true, so moving to Close or Help does not
			// run it.
			this.VoltagedomainUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.VoltagedomainUpDown_KeyPress);
			this.VoltagedomainUpDown.Enter += new System.EventHandler(this.VoltagedomainUpDown_Enter);
			this.VoltagedomainUpDown.Leave += new System.EventHandler(this.VoltagedomainUpDown_Leave);
			this.VoltagedomainUpDown.TextChanged += new System.EventHandler(this.VoltagedomainUpDown_TextChanged);
			this.VoltagedomainUpDown.Validating += new System.ComponentModel.CancelEventHandler(this.VoltagedomainUpDown_Validating);
			this.VoltagedomainUpDown.Validated += new System.EventHandler(this.VoltagedomainUpDown_Validated);
			this.VOffsetdomainUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.VOffsetdomainUpDown_KeyPress);
			this.VOffsetdomainUpDown.Enter += new System.EventHandler(this.VOffsetdomainUpDown_Enter);
			this.VOffsetdomainUpDown.Leave += new System.EventHandler(this.VOffsetdomainUpDown_Leave);
			this.VOffsetdomainUpDown.TextChanged += new System.EventHandler(this.VOffsetdomainUpDown_TextChanged);
			this.VOffsetdomainUpDown.Validating += new System.ComponentModel.CancelEventHandler(this.VOffsetdomainUpDown_Validating);
			this.VOffsetdomainUpDown.Validated += new System.EventHandler(this.VOffsetdomainUpDown_Validated);
			this.ClockdomainUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ClockdomainUpDown_KeyPress);
			this.ClockdomainUpDown.Enter += new System.EventHandler(this.ClockdomainUpDown_Enter);
			this.ClockdomainUpDown.Leave += new System.EventHandler(this.ClockdomainUpDown_Leave);
			this.ClockdomainUpDown.TextChanged += new System.EventHandler(this.ClockdomainUpDown_TextChanged);
			this.ClockdomainUpDown.Validating += new System.ComponentModel.CancelEventHandler(this.ClockdomainUpDown_Validating);
			this.ClockdomainUpDown.Validated += new System.EventHandler(this.ClockdomainUpDown_Validated);
			this.Marker1HighdomainUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Marker1HighdomainUpDown_KeyPress);
			this.Marker1HighdomainUpDown.Enter += new System.EventHandler(this.Marker1HighdomainUpDown_Enter);
			this.Marker1HighdomainUpDown.Leave += new System.EventHandler(this.Marker1HighdomainUpDown_Leave);
			this.Marker1HighdomainUpDown.TextChanged += new System.EventHandler(this.Marker1HighdomainUpDown_TextChanged);
			this.Marker1HighdomainUpDown.Validating += new System.ComponentModel.CancelEventHandler(this.Marker1HighdomainUpDown_Validating);
			this.Marker1HighdomainUpDown.Validated += new System.EventHandler(this.Marker1HighdomainUpDown_Validated);
			this.Marker1LowdomainUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Marker1LowdomainUpDown_KeyPress);
			this.Marker1LowdomainUpDown.Enter += new System.EventHandler(this.Marker1LowdomainUpDown_Enter);
			this.Marker1LowdomainUpDown.Leave += new System.EventHandler(this.Marker1LowdomainUpDown_Leave);
			this.Marker1LowdomainUpDown.TextChanged += new System.EventHandler(this.Marker1LowdomainUpDown_TextChanged);
			this.Marker1LowdomainUpDown.Validating += new System.ComponentModel.CancelEventHandler(this.Marker1LowdomainUpDown_Validating);
			this.Marker1LowdomainUpDown.Validated += new System.EventHandler(this.Marker1LowdomainUpDown_Validated);
			this.Marker2HighdomainUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Marker2HighdomainUpDown_KeyPress);
			this.Marker2HighdomainUpDown.Enter += new System.EventHandler(this.Marker2HighdomainUpDown_Enter);
			this.Marker2HighdomainUpDown.Leave += new System.EventHandler(this.Marker2HighdomainUpDown_Leave);
			this.Marker2HighdomainUpDown.TextChanged += new System.EventHandler(this.Marker2HighdomainUpDown_TextChanged);
			this.Marker2HighdomainUpDown.Validating += new System.ComponentModel.CancelEventHandler(this.Marker2HighdomainUpDown_Validating);
			this.Marker2HighdomainUpDown.Validated += new System.EventHandler(this.Marker2HighdomainUpDown_Validated);
			this.Marker2LowdomainUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Marker2LowdomainUpDown_KeyPress);
			this.Marker2LowdomainUpDown.Enter += new System.EventHandler(this.Marker2LowdomainUpDown_Enter);
			this.Marker2LowdomainUpDown.Leave += new System.EventHandler(this.Marker2LowdomainUpDown_Leave);
			this.Marker2LowdomainUpDown.TextChanged += new System.EventHandler(this.Marker2LowdomainUpDown_TextChanged);
			this.Marker2LowdomainUpDown.Validating += new System.ComponentModel.CancelEventHandler(this.Marker2LowdomainUpDown_Validating);
			this.Marker2LowdomainUpDown.Validated += new System.EventHandler(this.Marker2LowdomainUpDown_Validated);
		}

		/// <summary>
		/// The AFG's channel settings: output, function, operating mode, frequency, phase, edit
		/// memory size, amplitude and offset, and the setup memories.
		/// </summary>
		private void InitializeAFGControlPanel()
		{
			Panel objPanel = this.AFGInstControlPanel;
			objPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			objPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			objPanel.Height = 150;
			objPanel.Name = "AFGInstControlPanel";
			objPanel.Visible = false;
			PlaceField(objPanel, "Channel", this.AFGChannelComboBox, "AFGChannelComboBox", 0, 0);
			this.AFGChannelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.AFGChannelComboBox.SelectedIndexChanged += new System.EventHandler(this.AFGChannelComboBox_SelectedIndexChanged);
			PlaceCheckBox(objPanel, "Output On", this.AFGOnOffCheckBox, "AFGOnOffCheckBox", 1, 0);
			this.AFGOnOffCheckBox.CheckedChanged += new System.EventHandler(this.AFGOnOffCheckBox_CheckedChanged);
			PlaceField(objPanel, "Function", this.FunctionComboBox, "FunctionComboBox", 2, 0);
			this.FunctionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// The order is the index order: 7 to 10 are the user memories USER1 to USER4 and 11 is
			// the edit memory, the same memories the memory pane shows.
			this.FunctionComboBox.Items.AddRange(new object[] {
				"Sine", "Square", "Triangle", "Ramp", "Pulse", "DC", "Noise", "USER1", "USER2", "USER3", "USER4", "EDIT"});
			this.FunctionComboBox.SelectedIndexChanged += new System.EventHandler(this.FunctionComboBox_SelectedIndexChanged);
			PlaceField(objPanel, "Mode", this.OprtgModeComboBox, "OprtgModeComboBox", 3, 0);
			this.OprtgModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.OprtgModeComboBox.SelectedIndexChanged += new System.EventHandler(this.OprtgModeComboBox_SelectedIndexChanged);
			PlaceField(objPanel, "Frequency", this.OutputFrequencydomainUpDown, "OutputFrequencydomainUpDown", 0, 1);
			PlaceField(objPanel, "Phase", this.PhasedomainUpDown, "PhasedomainUpDown", 1, 1);
			PlaceField(objPanel, "EMEM size", this.EMEMSizedomainUpDown, "EMEMSizedomainUpDown", 2, 1);
			PlaceField(objPanel, "Amplitude", this.AFGVoltagedomainUpDown, "AFGVoltagedomainUpDown", 0, 2);
			PlaceField(objPanel, "Offset", this.AFGVOffsetdomainUpDown, "AFGVOffsetdomainUpDown", 1, 2);
			PlaceField(objPanel, "Setup", this.m_objdomainUpDown, "m_objdomainUpDown", 2, 2);
			this.m_objdomainUpDown.SetMaxMinStep(4, 1, 1);
			// Save and Recall read this text unparsed, so it starts at a setup number, "1".
			this.m_objdomainUpDown.Text = "1";
			PlaceButton(objPanel, "Save", this.m_btnSaveSetup, "m_btnSaveSetup", 3, 2);
			this.m_btnSaveSetup.Click += delegate { SaveAFGSetup(m_objdomainUpDown.Text); };
			PlaceButton(objPanel, "Recall", this.m_btnRecallSetup, "m_btnRecallSetup", 3, 2);
			this.m_btnRecallSetup.Left -= 90;
			// UpdateControls runs after the recall for the channel in view, so the panel is
			// rebuilt once the instrument has taken the recalled setup.
			this.m_btnRecallSetup.Click += delegate { RecallAFGSetup(m_objdomainUpDown.Text); UpdateControls(GetChannelSelected()); };
			// As on the AWG panel, Apply, Help and Close share cell (3, 3) at x 712, 802 and 892.
			// Recall sits at 802 and Save at 892 one row higher, in row 2 at y 8 + 66 = 74.
			PlaceButton(objPanel, "Apply", this.AFGApplybutton, "AFGApplybutton", 3, 3);
			this.AFGApplybutton.Left -= 180;
			this.AFGApplybutton.Click += new System.EventHandler(this.AFGApplybutton_Click);
			PlaceButton(objPanel, "Help", this.afgHelpButton, "afgHelpButton", 3, 3);
			this.afgHelpButton.Left -= 90;
			this.afgHelpButton.Click += new System.EventHandler(this.afgHelpButton_Click);
			PlaceButton(objPanel, "Close", this.afgCloseButton, "afgCloseButton", 3, 3);
			this.afgCloseButton.Click += new System.EventHandler(this.afgCloseButton_Click);

			this.AFGVoltagedomainUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AFGVoltagedomainUpDown_KeyPress);
			this.AFGVoltagedomainUpDown.Enter += new System.EventHandler(this.AFGVoltagedomainUpDown_Enter);
			this.AFGVoltagedomainUpDown.Leave += new System.EventHandler(this.AFGVoltagedomainUpDown_Leave);
			this.AFGVoltagedomainUpDown.TextChanged += new System.EventHandler(this.AFGVoltagedomainUpDown_TextChanged);
			this.AFGVoltagedomainUpDown.Validating += new System.ComponentModel.CancelEventHandler(this.AFGVoltagedomainUpDown_Validating);
			this.AFGVoltagedomainUpDown.Validated += new System.EventHandler(this.AFGVoltagedomainUpDown_Validated);
			this.AFGVOffsetdomainUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AFGVOffsetdomainUpDown_KeyPress);
			this.AFGVOffsetdomainUpDown.Enter += new System.EventHandler(this.AFGVOffsetdomainUpDown_Enter);
			this.AFGVOffsetdomainUpDown.Leave += new System.EventHandler(this.AFGVOffsetdomainUpDown_Leave);
			this.AFGVOffsetdomainUpDown.TextChanged += new System.EventHandler(this.AFGVOffsetdomainUpDown_TextChanged);
			this.AFGVOffsetdomainUpDown.Validating += new System.ComponentModel.CancelEventHandler(this.AFGVOffsetdomainUpDown_Validating);
			this.AFGVOffsetdomainUpDown.Validated += new System.EventHandler(this.AFGVOffsetdomainUpDown_Validated);
			this.OutputFrequencydomainUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OutputFrequencydomainUpDown_KeyPress);
			this.OutputFrequencydomainUpDown.Enter += new System.EventHandler(this.OutputFrequencydomainUpDown_Enter);
			this.OutputFrequencydomainUpDown.Leave += new System.EventHandler(this.OutputFrequencydomainUpDown_Leave);
			this.OutputFrequencydomainUpDown.TextChanged += new System.EventHandler(this.OutputFrequencydomainUpDown_TextChanged);
			this.OutputFrequencydomainUpDown.Validating += new System.ComponentModel.CancelEventHandler(this.OutputFrequencydomainUpDown_Validating);
			this.OutputFrequencydomainUpDown.Validated += new System.EventHandler(this.OutputFrequencydomainUpDown_Validated);
			this.PhasedomainUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PhasedomainUpDown_KeyPress);
			this.PhasedomainUpDown.Enter += new System.EventHandler(this.PhasedomainUpDown_Enter);
			this.PhasedomainUpDown.Leave += new System.EventHandler(this.PhasedomainUpDown_Leave);
			this.PhasedomainUpDown.TextChanged += new System.EventHandler(this.PhasedomainUpDown_TextChanged);
			this.PhasedomainUpDown.Validating += new System.ComponentModel.CancelEventHandler(this.PhasedomainUpDown_Validating);
			this.PhasedomainUpDown.Validated += new System.EventHandler(this.PhasedomainUpDown_Validated);
			this.EMEMSizedomainUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EMEMSizedomainUpDown_KeyPress);
			this.EMEMSizedomainUpDown.Enter += new System.EventHandler(this.EMEMSizedomainUpDown_Enter);
			this.EMEMSizedomainUpDown.Leave += new System.EventHandler(this.EMEMSizedomainUpDown_Leave);
			this.EMEMSizedomainUpDown.TextChanged += new System.EventHandler(this.EMEMSizedomainUpDown_TextChanged);
			this.EMEMSizedomainUpDown.Validating += new System.ComponentModel.CancelEventHandler(this.EMEMSizedomainUpDown_Validating);
			this.EMEMSizedomainUpDown.Validated += new System.EventHandler(this.EMEMSizedomainUpDown_Validated);
		}

		/// <summary>
		/// An AFG's edit memory and user memories, one slot each: pictureBox3xxx for the
		/// AFG3000 (text boxes, with copy/paste menus), pictureBox3xx for the AFG310/320. A PC
		/// file dropped on a slot is written to that memory.
		/// </summary>
		private void InitializeAFGMemoryPane()
		{
			// The five arrays are parallel: index i is the same memory in each (0 EMEM, 1 to 4
			// USER1 to USER4), so the loop pairs each slot with its caption, name and menu.
			TextBox[] aSlots3xxx = { this.m_LabelAFGEMEMFile_AFG3xxx, this.m_LabelAFGUSER1File_AFG3xxx, this.m_LabelAFGUSER2File_AFG3xxx,
									 this.m_LabelAFGUSER3File_AFG3xxx, this.m_LabelAFGUSER4File_AFG3xxx };
			Label[] aSlots3xx = { this.m_LabelAFGEMEMFile, this.m_LabelAFGUSER1File, this.m_LabelAFGUSER2File,
								  this.m_LabelAFGUSER3File, this.m_LabelAFGUSER4File };
			string[] aMemories = { "EMEM", "USER1", "USER2", "USER3", "USER4" };
			ContextMenu[] aMenus = { this.EMEMContxtMenu, this.User1CtxMenu, this.User2CtxMenu, this.User3CtxMenu, this.User4CtxMenu };
			for (int i = 0; i < aMemories.Length; i++)
			{
				Label objLabel = new Label();
				// Rows are 30 pixels apart, from y 40 for EMEM to 40 + 4*30 = 160 for USER4. Each
				// slot sits at 38 + i*30, 2 pixels above its caption.
				objLabel.Location = new System.Drawing.Point(16, 40 + i * 30);
				objLabel.Size = new System.Drawing.Size(60, 20);
				objLabel.Text = aMemories[i];
				this.pictureBox3xxx.Controls.Add(objLabel);
				aSlots3xxx[i].AllowDrop = true;
				aSlots3xxx[i].Location = new System.Drawing.Point(80, 38 + i * 30);
				// For i = 1 this gives "m_LabelAFGUSER1File_AFG3xxx", the field's own name; the
				// AFG310/320 slot gets the same without "_AFG3xxx".
				aSlots3xxx[i].Name = "m_LabelAFG" + aMemories[i] + "File_AFG3xxx";
				// Read-only, so a memory's name shown here cannot be typed over; it changes only
				// through the drop and menu handlers.
				aSlots3xxx[i].ReadOnly = true;
				aSlots3xxx[i].Size = new System.Drawing.Size(220, 20);
				this.pictureBox3xxx.Controls.Add(aSlots3xxx[i]);

				// A second label is created rather than reusing the first, because a control can
				// belong to only one parent and adding it elsewhere would move it.
				objLabel = new Label();
				objLabel.Location = new System.Drawing.Point(16, 40 + i * 30);
				objLabel.Size = new System.Drawing.Size(60, 20);
				objLabel.Text = aMemories[i];
				this.pictureBox3xx.Controls.Add(objLabel);
				aSlots3xx[i].AllowDrop = true;
				aSlots3xx[i].BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				aSlots3xx[i].Location = new System.Drawing.Point(80, 38 + i * 30);
				aSlots3xx[i].Name = "m_LabelAFG" + aMemories[i] + "File";
				aSlots3xx[i].Size = new System.Drawing.Size(220, 20);
				this.pictureBox3xx.Controls.Add(aSlots3xx[i]);
			}
			// Only the edit memory has Copy as well as Paste; each user memory takes Paste only.
			this.EMEMContxtMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.m_EMEMCtxCopy, this.m_EMEMCtxPaste });
			this.User1CtxMenu.MenuItems.Add(this.m_User1CtxPaste);
			this.User2CtxMenu.MenuItems.Add(this.m_User2CtxPaste);
			this.User3CtxMenu.MenuItems.Add(this.m_User3CtxPaste);
			this.User4CtxMenu.MenuItems.Add(this.m_User4CtxPaste);
			this.m_EMEMCtxCopy.Click += new System.EventHandler(this.m_EMEMCtxCopy_Click);
			this.m_EMEMCtxPaste.Click += new System.EventHandler(this.m_EMEMCtxPaste_Click);
			this.m_User1CtxPaste.Click += new System.EventHandler(this.m_User1CtxPaste_Click);
			this.m_User2CtxPaste.Click += new System.EventHandler(this.m_User2CtxPaste_Click);
			this.m_User3CtxPaste.Click += new System.EventHandler(this.m_Use3CtxPaste_Click);
			this.m_User4CtxPaste.Click += new System.EventHandler(this.m_User4CtxPaste_Click);

			// The AFG3000 slots also handle MouseDown, while the AFG310/320 labels below take
			// drops only.
			this.m_LabelAFGEMEMFile_AFG3xxx.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_LabelAFGEMEMFile_AFG3xxx_DragEnter);
			this.m_LabelAFGEMEMFile_AFG3xxx.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_LabelAFGEMEMFile_AFG3xxx_DragDrop);
			this.m_LabelAFGEMEMFile_AFG3xxx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_LabelAFGEMEMFile_AFG3xxx_MouseDown);
			this.m_LabelAFGUSER1File_AFG3xxx.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_LabelAFGUSER1File_AFG3xxx_DragEnter);
			this.m_LabelAFGUSER1File_AFG3xxx.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_LabelAFGUSER1File_AFG3xxx_DragDrop);
			this.m_LabelAFGUSER1File_AFG3xxx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_LabelAFGUSER1File_AFG3xxx_MouseDown);
			this.m_LabelAFGUSER2File_AFG3xxx.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_LabelAFGUSER2File_AFG3xxx_DragEnter);
			this.m_LabelAFGUSER2File_AFG3xxx.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_LabelAFGUSER2File_AFG3xxx_DragDrop);
			this.m_LabelAFGUSER2File_AFG3xxx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_LabelAFGUSER2File_AFG3xxx_MouseDown);
			this.m_LabelAFGUSER3File_AFG3xxx.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_LabelAFGUSER3File_AFG3xxx_DragEnter);
			this.m_LabelAFGUSER3File_AFG3xxx.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_LabelAFGUSER3File_AFG3xxx_DragDrop);
			this.m_LabelAFGUSER3File_AFG3xxx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_LabelAFGUSER3File_AFG3xxx_MouseDown);
			this.m_LabelAFGUSER4File_AFG3xxx.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_LabelAFGUSER4File_AFG3xxx_DragEnter);
			this.m_LabelAFGUSER4File_AFG3xxx.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_LabelAFGUSER4File_AFG3xxx_DragDrop);
			this.m_LabelAFGUSER4File_AFG3xxx.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_LabelAFGUSER4File_AFG3xxx_MouseDown);
			this.m_LabelAFGEMEMFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_LabelAFGEMEMFile_DragEnter);
			this.m_LabelAFGEMEMFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_LabelAFGEMEMFile_DragDrop);
			this.m_LabelAFGUSER1File.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_LabelAFGUSER1File_DragEnter);
			this.m_LabelAFGUSER1File.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_LabelAFGUSER1File_DragDrop);
			this.m_LabelAFGUSER2File.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_LabelAFGUSER2File_DragEnter);
			this.m_LabelAFGUSER2File.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_LabelAFGUSER2File_DragDrop);
			this.m_LabelAFGUSER3File.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_LabelAFGUSER3File_DragEnter);
			this.m_LabelAFGUSER3File.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_LabelAFGUSER3File_DragDrop);
			this.m_LabelAFGUSER4File.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_LabelAFGUSER4File_DragEnter);
			this.m_LabelAFGUSER4File.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_LabelAFGUSER4File_DragDrop);

			this.pictureBox3xxx.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox3xxx.Name = "pictureBox3xxx";
			this.pictureBox3xx.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox3xx.Name = "pictureBox3xx";
			// Both boxes fill the same space and only one is visible; the AFG3000 one shows by
			// default until ShowPanelOfInstrument chooses by model.
			this.pictureBox3xx.Visible = false;
			this.m_objAFGRemotePane.Controls.Add(this.pictureBox3xxx);
			this.m_objAFGRemotePane.Controls.Add(this.pictureBox3xx);
			this.m_objAFGRemotePane.Controls.Add(NewHeader("Instrument memories (drop a PC file on a memory to load it)"));
			this.m_objAFGRemotePane.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_objAFGRemotePane.Name = "m_objAFGRemotePane";
			// Hidden, like panel6, until an AFG is connected.
			this.m_objAFGRemotePane.Visible = false;
		}

		/// <summary>
		/// A file list: name and size columns, items dragged out and PC or instrument files
		/// dropped in.
		/// </summary>
		private void SetListView(ListView p_objListView, string p_strName, ContextMenu p_objMenu)
		{
			p_objListView.AllowDrop = true;
			// Column 0 is the name and column 1 the size; GetItemText reads the size from
			// SubItems[1].
			p_objListView.Columns.Add("Name", 200, HorizontalAlignment.Left);
			p_objListView.Columns.Add("Size", 80, HorizontalAlignment.Right);
			p_objListView.ContextMenu = p_objMenu;
			p_objListView.Dock = System.Windows.Forms.DockStyle.Fill;
			p_objListView.FullRowSelect = true;
			// Keeps the selected row shown when focus moves to a menu or to the other list, so the
			// item that Copy will take stays visible.
			p_objListView.HideSelection = false;
			// One item at a time: GetItemText and the copy paths use SelectedItems[0] only.
			p_objListView.MultiSelect = false;
			p_objListView.Name = p_strName;
			p_objListView.View = System.Windows.Forms.View.Details;
		}

		/// <summary>
		/// A new label on each call, because a label can sit in only one pane. Added last to its
		/// pane and docked at the top, it takes the strip above the pane's other docked controls.
		/// </summary>
		private static Label NewHeader(string p_strText)
		{
			Label objHeader = new Label();
			objHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			objHeader.Dock = System.Windows.Forms.DockStyle.Top;
			objHeader.Height = 20;
			objHeader.Text = p_strText;
			objHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			return objHeader;
		}

		/// <summary>
		/// The control panels are a grid of 4 columns by 4 rows: a label and its field in each
		/// cell.
		/// </summary>
		private static void PlaceField(Panel p_objPanel, string p_strLabel, Control p_objControl, string p_strName, int p_nColumn, int p_nRow)
		{
			Label objLabel = new Label();
			// Column c puts the label at x 8 + 245c and the field at 102 + 245c, and row r is at y
			// 10 + 33r. Amplitude at (0, 1) gets its label at (8, 43) and its field at (102, 43),
			// ending at x 232, 21 pixels before column 1's label at 253.
			objLabel.Location = new System.Drawing.Point(8 + p_nColumn * 245, 10 + p_nRow * 33);
			objLabel.Size = new System.Drawing.Size(90, 20);
			objLabel.Text = p_strLabel;
			objLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			p_objControl.Location = new System.Drawing.Point(102 + p_nColumn * 245, 10 + p_nRow * 33);
			p_objControl.Name = p_strName;
			// Every field gets this size, so a caller that wants another width, as for
			// LoadFileTextBox, sets it after the call.
			p_objControl.Size = new System.Drawing.Size(130, 20);
			p_objPanel.Controls.Add(objLabel);
			p_objPanel.Controls.Add(p_objControl);
		}

		private static void PlaceCheckBox(Panel p_objPanel, string p_strText, CheckBox p_objCheckBox, string p_strName, int p_nColumn, int p_nRow)
		{
			// A check box takes the field's place in the cell with no separate label; its own text
			// is the caption.
			p_objCheckBox.Location = new System.Drawing.Point(102 + p_nColumn * 245, 10 + p_nRow * 33);
			p_objCheckBox.Name = p_strName;
			p_objCheckBox.Size = new System.Drawing.Size(130, 20);
			p_objCheckBox.Text = p_strText;
			p_objPanel.Controls.Add(p_objCheckBox);
		}

		/// <summary>
		/// A button at the right of its cell; Close and Help leave a field that is out of range.
		/// </summary>
		private static void PlaceButton(Panel p_objPanel, string p_strText, Button p_objButton, string p_strName, int p_nColumn, int p_nRow)
		{
			// The match is on the exact caption, so only buttons named "Close" or "Help" skip
			// validation; any other caption, Apply included, validates the field being left.
			p_objButton.CausesValidation = (p_strText != "Close" && p_strText != "Help");
			// Buttons sit at y 8 + 33r, 2 pixels above the row's fields, and are 24 high against
			// their 20. Their right edge at 237 + 245c lies 5 pixels past the field edge at 232 +
			// 245c.
			p_objButton.Location = new System.Drawing.Point(157 + p_nColumn * 245, 8 + p_nRow * 33);
			p_objButton.Name = p_strName;
			p_objButton.Size = new System.Drawing.Size(80, 24);
			p_objButton.Text = p_strText;
			p_objPanel.Controls.Add(p_objButton);
		}

		#endregion

		#region Drop and menu handlers

		/// <summary>
		/// A PC file dropped on the instrument's file list is copied into the instrument's folder.
		/// </summary>
		private void m_objRemoteListView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// The text is GetItemText's "name,size,side". A file name containing a comma splits
			// into more than three parts and is not copied, and neither is any text without the
			// "Local" tag.
			string[] aDragData = e.Data.GetData(DataFormats.Text).ToString().Split(',');
			if ((aDragData.Length == 3) && (aDragData[2] == "Local"))
			{
				// The drop reuses the menu path: Copy records the PC list's selected item and
				// Paste sends it to the instrument, so the file sent is whichever item is selected
				// there.
				ListViewCopy();
				RemoteViewPaste();
			}
		}

		/// <summary>
		/// An instrument file dropped on the PC's file list is copied into the PC folder.
		/// </summary>
		private void m_objLocalDirListView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// The reverse of the instrument list's drop. A drag started within the PC list carries
			// "Local", so dropping it back there copies nothing.
			string[] aDragData = e.Data.GetData(DataFormats.Text).ToString().Split(',');
			if ((aDragData.Length == 3) && (aDragData[2] == "Remote"))
			{
				RemoteViewCopy();
				LocalViewPaste();
			}
		}

		private void mnDisconnectVISA_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The resource of the instrument node; it is disconnected only when
				// IsInstrumentConnected answers true for it, so Disconnect on an idle instrument
				// does nothing.
				string strInstrRsrc = GetInterfaceStrg();
				if (IsInstrumentConnected(strInstrRsrc))
				{
					DisconnectVisa(strInstrRsrc);
				}
			}
			catch
			{
				// A failure here is only traced; the user gets no message.
				Trace.WriteLine("Fileconnectivity exception in mnDisconnectVISA_Click");
			}
		}

		#endregion

		#region Methods no other file holds

		/// <summary>
		/// Called by the scanner (ScanResources) for each instrument it adds to ArbList: the last
		/// entry gets a node of the instrument's name holding its interface, as RebuildInstrTree
		/// builds them. An entry already connected has its node.
		/// </summary>
		public void FillInstrListTreeView1()
		{
			try
			{
				if (ArbList.Count == 0)
				{
					return;
				}
				// Only the newest entry is read, so each call makes at most one node, and a second
				// call after one addition adds that entry's node again.
				ARBLIST_DETAILS structArbList = (ARBLIST_DETAILS)ArbList[ArbList.Count - 1];
				if (structArbList.l_bConnected)
				{
					return;
				}
				TreeNode objInstrNode = new TreeNode(structArbList.l_strInstrName);
				// The instrument's name on the parent node and its interface string as the one
				// child; expanding the node shows the interface at once.
				objInstrNode.Nodes.Add(new TreeNode(structArbList.l_strInterfaceName));
				m_objInstTreeView.Nodes.Add(objInstrNode);
				objInstrNode.Expand();
			}
			catch
			{
				Trace.WriteLine("FillInstrListTreeView1 exception in Fileconnectivity");
			}
		}

		/// <summary>
		/// The channel the control panel shows: its channel list's selection, 1 for the first.
		/// </summary>
		private short GetChannelSelected()
		{
			ComboBox objChannels = m_bAFGFlag ? AFGChannelComboBox : ChannelComboBox;
			// No selection (SelectedIndex -1, as after the channel lists are emptied) gives
			// Math.Max 0 and so channel 1; SelectedIndex 1 gives channel 2.
			return (short)(Math.Max(objChannels.SelectedIndex, 0) + 1);
		}

		/// <summary>
		/// Shows the instrument folder selected in the instrument's folder tree: goes there, lists
		/// its folders in the tree and its folders and files (as filtered) in the file list. The
		/// folder is kept in m_strRFilePath, where files are copied to.
		/// </summary>
		private void UpdateRemoteViews()
		{
			TreeNode objNode = m_objRemoteTreeView.SelectedNode;
			try
			{
				if ((m_ObjInstr == null) || (objNode == null))
				{
					return;
				}
				this.Cursor = Cursors.WaitCursor;
				// FullPath joins the node texts with the tree's "/" separator: "MAIN/WAVES" keeps
				// "WAVES" here, while the instrument is told the full path.
				m_strRFilePath = RemoveAWGxxxxstrg(objNode.FullPath);
				m_ObjInstr.ChDir(objNode.FullPath);
				// On failure the old list stays. The cursor is reset here because this return
				// skips the reset at the end.
				if (m_ObjInstr.GetFileList(m_ObjInstr.m_strInstrName) != m_nSuccess)
				{
					MessageBox.Show("1602 : Error getting instrument's file list ,folder list", "AWG/AFG File Transfer and Control");
					this.Cursor = Cursors.Default;
					return;
				}
				// The folder tree is updated before the list is cleared and refilled from
				// m_catlogAList, which is read after GetFileList has run.
				UpdateRemoteFoldersTreeView();
				objNode.Expand();
				m_objRemoteListView.Items.Clear();
				foreach (CATALOG structEntry in m_ObjInstr.m_catlogAList)
				{
					// Folders are always listed, and a file is skipped when its extension is not
					// selected. "A.WFM" gives ".WFM", trimmed to "WFM" and lowered in
					// IsFileFiltered; a file with no extension is listed only when all files is
					// selected.
					if (structEntry.bFileFlag && !IsFileFiltered(Path.GetExtension(structEntry.strFileName).TrimStart('.')))
					{
						continue;
					}
					// The image index and the Tag are 1 for a file and 0 for a folder, and a
					// folder's size column is left empty.
					ListViewItem objItem = new ListViewItem(structEntry.strFileName, structEntry.bFileFlag ? 1 : 0);
					objItem.SubItems.Add(structEntry.bFileFlag ? GetFileSize(structEntry.nSize) : "");
					objItem.Tag = structEntry.bFileFlag ? 1 : 0;
					m_objRemoteListView.Items.Add(objItem);
				}
			}
			catch
			{
				Trace.WriteLine("UpdateRemoteViews exception");
			}
			// Reached after success and after a caught exception alike, so the wait cursor never
			// stays.
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// The instrument tree anew: the Ethernet node and the instruments found.
		/// </summary>
		private void FillInstrumentTreeView()
		{
			// The Ethernet node is added only when the first node is not already one, so calling
			// this again leaves a single Ethernet node.
			ShowAWGEthernetNode();
			RebuildInstrTree();
		}

		/// <summary>
		/// The connected AWG's folder tree starts at its main drive, where the instrument is set
		/// to read and write files; selecting it lists the drive.
		/// </summary>
		private void InitializeDrivesInRemoteFoldersTreeView()
		{
			try
			{
				// Cleared first, so that with no instrument or no drive name both views end up
				// empty and not showing the last instrument's files.
				m_objRemoteTreeView.Nodes.Clear();
				m_objRemoteListView.Items.Clear();
				if (m_ObjInstr == null)
				{
					return;
				}
				m_ObjInstr.SetDefaultMSISMain();
				// The drive name is trimmed of the instrument's quotes and line end; an empty
				// answer leaves the tree empty.
				string strMSIS = FormatMSISNameStrh(m_ObjInstr.GetDefaultMSIS());
				if (strMSIS == "")
				{
					return;
				}
				// Kept in a field. Its text is the drive name that starts every child's FullPath,
				// and RemoveAWGxxxxstrg strips that part.
				ArbMainRootNode = new TreeNode(strMSIS);
				m_objRemoteTreeView.Nodes.Add(ArbMainRootNode);
				m_objRemoteTreeView.SelectedNode = ArbMainRootNode;
			}
			catch
			{
				Trace.WriteLine("InitializeDrivesInRemoteFoldersTreeView exception");
			}
		}

		/// <summary>
		/// The LAN instrument's node, first in the instrument tree: "AWG Ethernet -( address )"
		/// with the connected address, else the one kept in the registry.
		/// </summary>
		private void ShowAWGEthernetNode()
		{
			try
			{
				// Only the first node is tested for the prefix; Insert(0) puts the Ethernet node
				// there, so it stays the one tested.
				if ((m_objInstTreeView.Nodes.Count > 0) && m_objInstTreeView.Nodes[0].Text.StartsWith("AWG Ethernet"))
				{
					return;
				}
				// While the LAN is connected the node shows the connected address, otherwise the
				// one kept in the registry.
				string strIPAddress = m_bLANConnetedFlag ? m_strIPAddress : GetIPAddressFromRegistry();
				m_objInstTreeView.Nodes.Insert(0, new TreeNode("AWG Ethernet -( " + strIPAddress + " )"));
			}
			catch
			{
				Trace.WriteLine("ShowAWGEthernetNode exception");
			}
		}

		/// <summary>
		/// The dialog opens while the main window has an instrument connected: it takes that
		/// instrument, marks it connected in ArbList and shows it as ConnectThruVisa or
		/// ConnectLAN_NEW left it.
		/// </summary>
		private void CheckConnectedInstronArbList()
		{
			try
			{
				UpdateLocalConnected_Instr_List();
				// Only the first connected entry is taken. An empty list throws here and lands in
				// the catch, which leaves the dialog showing no connection.
				CONNECTEDINSTR_DETAILS structConnected = (CONNECTEDINSTR_DETAILS)m_MnFrmconnectedInstrDetails[0];
				m_ObjInstr = structConnected.m_objArbRef;
				m_strInstrName = m_ObjInstr.m_strInstrName;
				for (int nIndex = 0; nIndex < ArbList.Count; nIndex++)
				{
					ARBLIST_DETAILS structArbList = (ARBLIST_DETAILS)ArbList[nIndex];
					// The match is on the interface string, so every found entry with that
					// interface is marked, not only the first.
					if (structArbList.l_strInterfaceName == structConnected.m_strInterfaceString)
					{
						structArbList.l_bConnected = true;
						// The changed entry is written back into the list, which is needed for the
						// change to be kept if the entries are value types.
						ArbList[nIndex] = structArbList;
					}
				}
				// For example "Instrument Connected:     AWG2040 ( resource )", with five spaces
				// after the colon.
				m_InstStatusBar.Text = "Instrument Connected:     " + m_strInstrName + " ( " + structConnected.m_strInterfaceString + " )";
				ShowInstrumentConnectedState(true);
				ShowPanelOfInstrument();
				InitializeInstrControls(m_strInstrName);
				// An AFG has no folder tree or filter list, so these two run only for an AWG.
				if (!m_bAFGFlag)
				{
					InitializeDrivesInRemoteFoldersTreeView();
					UpdateFilterCombo();
				}
				UpdateChannelGroupBoxControls(m_strInstrName);
			}
			catch
			{
				Trace.WriteLine("CheckConnectedInstronArbList exception");
			}
		}

		/// <summary>
		/// Shows the AFG panel (the AFG310/320 or the AFG3000 memory boxes) for an AFG, else the AWG
		/// panel, as ConnectThruVisa does.
		/// </summary>
		private void ShowPanelOfInstrument()
		{
			// Type 1 is taken as an AFG and any other value as an AWG.
			m_bAFGFlag = (m_ObjInstr.GetInstrType(m_strInstrName) == 1);
			AWGControlsVisible(!m_bAFGFlag);
			// The model is matched by exact name: "AFG310" and "AFG320" get the label slots, and
			// any other name gets the AFG3000 text boxes.
			pictureBox3xx.Visible = (m_strInstrName == "AFG310") || (m_strInstrName == "AFG320");
			pictureBox3xxx.Visible = !pictureBox3xx.Visible;
		}

		/// <summary>
		/// Loads the instrument file named in the load box into the selected channel.
		/// </summary>
		private void LoadFileinAWG()
		{
			try
			{
				// The box holds an instrument file name, typed or dropped; a blank box does
				// nothing.
				string strFileName = LoadFileTextBox.Text.Trim();
				if ((m_ObjInstr == null) || (strFileName == ""))
				{
					return;
				}
				this.Cursor = Cursors.WaitCursor;
				short nCh = GetChannelSelected();
				// LoadFile answers false on failure. The panel is refreshed for the channel either
				// way, so it shows what the instrument now holds.
				if (!m_ObjInstr.LoadFile(nCh, strFileName))
				{
					MessageBox.Show("1605 : Unable to write to the instrument", "AWG/AFG File Transfer and Control");
				}
				UpdateControls(nCh);
			}
			catch
			{
				Trace.WriteLine("LoadFileinAWG exception");
			}
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Disabling also empties the channel lists, which the next connection fills.
		/// </summary>
		private void EnableAllInstrumentControls(bool p_bEnable)
		{
			EnableAWGControls(p_bEnable);
			EnableAFGControls(p_bEnable);
			if (!p_bEnable)
			{
				// Items.Clear leaves SelectedIndex at -1, which GetChannelSelected then reads as
				// channel 1.
				ChannelComboBox.Items.Clear();
				AFGChannelComboBox.Items.Clear();
			}
		}

		/// <summary>
		/// The AFG panel's settings; Help and Close stay usable.
		/// </summary>
		private void EnableAFGControls(bool p_bEnable)
		{
			foreach (Control objControl in AFGInstControlPanel.Controls)
			{
				// With p_bEnable false, every control in the panel is disabled, the PlaceField
				// labels included, except Help and Close.
				objControl.Enabled = p_bEnable || (objControl == afgHelpButton) || (objControl == afgCloseButton);
			}
		}

		/// <summary>
		/// The AWG panel's settings; Help and Close stay usable.
		/// </summary>
		private void EnableAWGControls(bool p_bEnable)
		{
			foreach (Control objControl in AWGInstControlPanel.Controls)
			{
				objControl.Enabled = p_bEnable || (objControl == awgHelpButton) || (objControl == awgCloseButton);
			}
		}

		private void EnableDisableAWGFilterControl(bool p_bEnable)
		{
			FilterComboBox.Enabled = p_bEnable;
		}

		private void EnableDisableAWGMarkerCheckBxControls(bool p_bEnable)
		{
			ckMarker1On.Enabled = p_bEnable;
			ckMarker2On.Enabled = p_bEnable;
		}

		private void EnableDisableAWGMarkerUpDownControls(bool p_bEnable)
		{
			// All four levels switch together, for both markers at once.
			Marker1HighdomainUpDown.Enabled = p_bEnable;
			Marker1LowdomainUpDown.Enabled = p_bEnable;
			Marker2HighdomainUpDown.Enabled = p_bEnable;
			Marker2LowdomainUpDown.Enabled = p_bEnable;
		}

		/// <summary>
		/// The channel's output switch runs and stops what the channel plays.
		/// </summary>
		private void EnableDisableAWGRunStopControl(bool p_bEnable)
		{
			OnOffCheckBox.Enabled = p_bEnable;
		}

		private void EnableDisableAWGVOffsetControl(bool p_bEnable)
		{
			VOffsetdomainUpDown.Enabled = p_bEnable;
		}

		/// <summary>
		/// The AWGs whose marker ranges InitializeInstrControls sets: the AWG500/600/700 and
		/// AWG5000/7000 families and the AWG2040/2041.
		/// </summary>
		private bool IsMarkerSupported(string p_strInstrName)
		{
			uint nSeries = GetInstrSeries(p_strInstrName);
			// Series 5 to 8 from GetInstrSeries, or the two models by exact name: a series-4 model
			// answers false unless it is named "AWG2040" or "AWG2041".
			return (nSeries >= 5 && nSeries <= 8) || (p_strInstrName == "AWG2040") || (p_strInstrName == "AWG2041");
		}

		/// <summary>
		/// The model has output filters (UpdateFilterCombo listed them) and option 02, the direct
		/// output, does not bypass them.
		/// </summary>
		private bool IsFilterSupported(string p_strInstrName, string p_strOption)
		{
			// An empty filter list, as before UpdateFilterCombo has listed any filters, answers
			// false whatever the option.
			return (FilterComboBox.Items.Count > 0) && (p_strOption != "02");
		}

		/// <summary>
		/// Options 02 and 06 (the direct, DC-coupled outputs) have no offset.
		/// </summary>
		private bool IsVOffsetSupported(string p_strInstrName, string p_strOption)
		{
			// An exact match on one option string: "02" or "06" gives false, and any other, such
			// as "01", gives true.
			return (p_strOption != "02") && (p_strOption != "06");
		}

		/// <summary>
		/// Whether a file of that extension is listed, by the filter selection m_bWaveformSel
		/// (see ConnectivityFilterSetup).
		/// </summary>
		private bool IsFileFiltered(string p_strFileExt)
		{
			// An index in this array is the index in m_bWaveformSel. "WFM" is lowered to "wfm",
			// index 0, and listed when entry 0 is set; "bmp" is not found (-1) and is listed only
			// when all files (8) is set.
			string[] aExtensions = { "wfm", "pat", "csv", "txt", "equ", "set", "tfw", "isf" };
			if (m_bWaveformSel[8])
			{
				return true;
			}
			int nIndex = Array.IndexOf(aExtensions, p_strFileExt.ToLower());
			return (nIndex != -1) && m_bWaveformSel[nIndex];
		}

		/// <summary>
		/// What a drag from a file list carries: "name,size,Local" from the PC's list,
		/// "name,size,Remote" from the instrument's; "" when nothing is selected.
		/// </summary>
		private string GetItemText(ListView p_objListView)
		{
			if (p_objListView.SelectedItems.Count == 0)
			{
				return "";
			}
			ListViewItem objItem = p_objListView.SelectedItems[0];
			// A folder has an empty size, giving "name,,Remote"; that still splits into the three
			// parts the drop handlers require.
			string strSize = (objItem.SubItems.Count > 1) ? objItem.SubItems[1].Text : "";
			return objItem.Text + "," + strSize + "," + ((p_objListView == m_objLocalDirListView) ? "Local" : "Remote");
		}

		/// <summary>
		/// The options of an *OPT? answer, such as "01,02,06".
		/// </summary>
		private ArrayList GetOptionList(string p_strOption)
		{
			ArrayList objOptions = new ArrayList();
			// Each part is trimmed: "01, 02,06" gives "01", "02" and "06".
			foreach (string strOption in p_strOption.Split(','))
			{
				objOptions.Add(strOption.Trim());
			}
			return objOptions;
		}

		/// <summary>
		/// A drive name as the instrument answers it ("\"MAIN\"\n") without its quotes and line end.
		/// </summary>
		private string FormatMSISNameStrh(string p_strMSIS)
		{
			// Trim removes those characters from the two ends only, so a quote inside the name
			// stays.
			return p_strMSIS.Trim(new char[] { '"', '\n', '\r', ' ' });
		}

		/// <summary>
		/// A folder of the instrument's tree ("MAIN/WAVES") as the instrument calls take it: the
		/// path below the drive ("WAVES"), or the drive's name itself at the drive.
		/// </summary>
		private string RemoveAWGxxxxstrg(string p_strFileName)
		{
			int nIndex = p_strFileName.IndexOf('/');
			// Only the first "/" is cut: "MAIN/WAVES/OLD" gives "WAVES/OLD", and "MAIN" with no
			// "/" comes back whole.
			return (nIndex == -1) ? p_strFileName : p_strFileName.Substring(nIndex + 1);
		}

		/// <summary>
		/// The characters of p_str into p_aBytes; the bytes after them keep their zero, which ends
		/// the text.
		/// </summary>
		private void AssignByteArray(string p_str, ref byte[] p_aBytes)
		{
			for (int nIndex = 0; nIndex < p_str.Length; nIndex++)
			{
				// The caller's array must be zeroed and longer than the text: an array of n bytes
				// holds up to n - 1 characters and the ending zero. A longer string throws
				// IndexOutOfRangeException, and a character above 255 throws OverflowException
				// from Convert.ToByte.
				p_aBytes[nIndex] = Convert.ToByte(p_str[nIndex]);
			}
		}

		/// <summary>
		/// The text of p_aBytes up to its first zero.
		/// </summary>
		private void ConvertByteArrayToString(ref string p_str, byte[] p_aBytes)
		{
			// No zero means the whole array is the text. Bytes 'A', 'B', 0, 'C' give "AB", and
			// ASCII decoding turns any byte above 127 into '?'.
			int nLength = Array.IndexOf(p_aBytes, (byte)0);
			p_str = System.Text.Encoding.ASCII.GetString(p_aBytes, 0, (nLength == -1) ? p_aBytes.Length : nLength);
		}

		/// <summary>
		/// Opens the instrument session of the resource named in p_aRsrc (VISA, no lock).
		/// </summary>
		private uint Open(byte[] p_aRsrc, ref uint p_nSession)
		{
			uint nStatus = m_nFail;
			try
			{
				if (m_ObjInstr == null)
				{
					// With no instrument the session is left as it was and the failure value is
					// returned.
					return m_nFail;
				}
				// The class is told apart by the name GetClassName answers: "ArbVisa" takes the
				// overload with two added zero arguments, and any other class takes only the
				// resource and session.
				if (GetClassName(m_ObjInstr) == "ArbVisa")
				{
					nStatus = m_ObjInstr.Open(p_aRsrc, 0, 0, ref p_nSession);
				}
				else
				{
					nStatus = m_ObjInstr.Open(p_aRsrc, ref p_nSession);
				}
			}
			catch
			{
				// An exception becomes m_nFail, so callers see the same failure value whether the
				// call failed or threw.
				nStatus = m_nFail;
			}
			return nStatus;
		}

		#endregion
	}
}
