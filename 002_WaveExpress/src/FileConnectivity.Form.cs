using System;
using System.Collections;
using System.Windows.Forms;
using ArbConnect;

namespace WaveExpress
{
	/// <summary>
	/// The lost designer part of the "AWG/AFG File Transfer and Control" dialog: its constructor,
	/// controls and fields, and the methods its other parts call that no file holds.
	/// Placeholder: the fields are declared with the types their users give them, and the
	/// constructor and methods are not written yet; the issue that writes this dialog completes it.
	/// </summary>
	public partial class FileConnectivity : System.Windows.Forms.Form, IMessageFilter
	{
		#region Controls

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
		private System.Windows.Forms.TextBox m_LabelAFGEMEMFile_AFG3xxx;
		private System.Windows.Forms.TextBox m_LabelAFGUSER1File_AFG3xxx;
		private System.Windows.Forms.TextBox m_LabelAFGUSER2File_AFG3xxx;
		private System.Windows.Forms.TextBox m_LabelAFGUSER3File_AFG3xxx;
		private System.Windows.Forms.TextBox m_LabelAFGUSER4File_AFG3xxx;
		private System.Windows.Forms.TextBox LoadFileTextBox;
		private System.Windows.Forms.Label m_InstStatusBar;
		private System.Windows.Forms.Panel AWGInstControlPanel;
		private System.Windows.Forms.Panel AFGInstControlPanel;
		private System.Windows.Forms.Panel m_objAFGRemotePane;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel9;
		private System.Windows.Forms.Panel panel10;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Splitter splitter3;
		private System.Windows.Forms.Splitter splitter5;
		private System.Windows.Forms.PictureBox pictureBox3xx;
		private System.Windows.Forms.PictureBox pictureBox3xxx;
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

		#endregion

		#region Fields

		private MainForm m_objMainForm;
		private ArbVisa m_objArbVisa;
		private CArbEther m_objArbEther;
		private ArbBase m_ObjInstr;
		private ArbBase m_objInstrTemp;
		private ArrayList ArbList;
		private ArrayList m_ConnectedInstrList;
		private ArrayList m_MnFrmconnectedInstrDetails;
		private ArrayList m_structConnectedInstrList;
		private TreeNode ArbDiskRootNode;
		private TreeNode ArbMainRootNode;
		private FileTransferStatus m_objFileTransferDlg;
		public FTUpdateCursor m_FTUpdateCursorDelegate;
		private new bool Disposed;

		internal bool m_bDirectAppConnectFlag;
		internal string m_sDirectAppInstrRsrc = "";
		private bool m_bShowInstrumentControl;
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
		private bool[] m_bWaveformSel;
		private short m_CurrCh;
		private int m_CurrentResource;
		private uint m_nTotalResources;
		private uint m_nFail = ArbBase.m_nFail;
		private uint m_nSuccess = 0;
		private uint m_nAFG3000Series = 30;
		private int m_nFileDataSizeDigits;
		private uint m_nEMEMSize;
		private int m_nPhase;
		private const int m_nRES_LEN = 64;
		private double m_dbAFGMAXAMP;
		private double m_dbAFGMINAMP;
		private double m_dbAFGMAXOFFSET;
		private double m_dbAFGMINOFFSET;
		private double m_dbFreq;
		private double m_dbVoltage;
		private double m_dbVOffset;
		private string m_strInstrName = "";
		private string m_strIPAddress = "";
		private string m_strLFileName = "";
		private string m_strLFilePath = "";
		private string m_strLFileSize = "";
		private string m_strRFileName = "";
		private string m_strRFilePath = "";
		private string m_strRFileSize = "";
		private string m_strRemoteSelectedItem = "";
		public string m_sNewFolderName = "";
		private string m_sErrorMsg = "";

		#endregion

		public FileConnectivity(MainForm p_objMainForm, ref ArbVisa p_objArbVisa, ref CArbEther p_objArbEther,
								ref ArrayList p_ConnectedInstrList, ref ArrayList p_ArbList, bool p_bHideInstrControl)
		{
			throw new NotImplementedException("FileConnectivity");
		}

		#region Methods no file holds

		public void FillInstrListTreeView1()
		{
			throw new NotImplementedException();
		}

		private short GetChannelSelected()
		{
			throw new NotImplementedException();
		}

		private void UpdateRemoteViews()
		{
			throw new NotImplementedException();
		}

		private void FillInstrumentTreeView()
		{
			throw new NotImplementedException();
		}

		private void InitializeDrivesInRemoteFoldersTreeView()
		{
			throw new NotImplementedException();
		}

		private void ShowAWGEthernetNode()
		{
			throw new NotImplementedException();
		}

		private void CheckConnectedInstronArbList()
		{
			throw new NotImplementedException();
		}

		private void LoadFileinAWG()
		{
			throw new NotImplementedException();
		}

		private void EnableAllInstrumentControls(bool p_bEnable)
		{
			throw new NotImplementedException();
		}

		private void EnableAFGControls(bool p_bEnable)
		{
			throw new NotImplementedException();
		}

		private void EnableAWGControls(bool p_bEnable)
		{
			throw new NotImplementedException();
		}

		private void EnableDisableAWGFilterControl(bool p_bEnable)
		{
			throw new NotImplementedException();
		}

		private void EnableDisableAWGMarkerCheckBxControls(bool p_bEnable)
		{
			throw new NotImplementedException();
		}

		private void EnableDisableAWGMarkerUpDownControls(bool p_bEnable)
		{
			throw new NotImplementedException();
		}

		private void EnableDisableAWGRunStopControl(bool p_bEnable)
		{
			throw new NotImplementedException();
		}

		private void EnableDisableAWGVOffsetControl(bool p_bEnable)
		{
			throw new NotImplementedException();
		}

		private bool IsMarkerSupported(string p_strInstrName)
		{
			throw new NotImplementedException();
		}

		private bool IsFilterSupported(string p_strInstrName, string p_strOption)
		{
			throw new NotImplementedException();
		}

		private bool IsVOffsetSupported(string p_strInstrName, string p_strOption)
		{
			throw new NotImplementedException();
		}

		private bool IsFileFiltered(string p_strFileExt)
		{
			throw new NotImplementedException();
		}

		private string GetItemText(ListView p_objListView)
		{
			throw new NotImplementedException();
		}

		private ArrayList GetOptionList(string p_strOption)
		{
			throw new NotImplementedException();
		}

		private string FormatMSISNameStrh(string p_strMSIS)
		{
			throw new NotImplementedException();
		}

		private string RemoveAWGxxxxstrg(string p_strFileName)
		{
			throw new NotImplementedException();
		}

		private void AssignByteArray(string p_str, ref byte[] p_aBytes)
		{
			throw new NotImplementedException();
		}

		private void ConvertByteArrayToString(ref string p_str, byte[] p_aBytes)
		{
			throw new NotImplementedException();
		}

		private uint Open(byte[] p_aRsrc, ref uint p_nSession)
		{
			throw new NotImplementedException();
		}

		#endregion
	}
}
