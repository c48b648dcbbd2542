using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Diagnostics;

namespace ArbConnect
{
	public partial class ArbVisa:ArbBase
	{
		#region Variable declaration

		#region Variables defined for ARBFILE.DLL
		public INFO_WFM2 wfm2;
		public INFO_WFM2 pwfm2;
		//FG2020

		private const UInt32 m_nAbortRd = 0x0AB0;

		private const int m_nBUS_TYPE_LEN =64;
		private const UInt32 m_nFILEEXTNERROR = 3;
		private const UInt32 m_nFileEmptyError = 4;
		private const UInt32 m_nAFGDataPointSizeError = 5;
		private const int m_nVI_SUCCESS = 0;

		//Memory size for the FG104 and FG110, and FG80
		public const int m_nAFGEMEMSIZE_NoOfDigits = 5;
		//FG2020A - End
		#endregion

		#region Variables defined for Visa32.dll

		public CATALOG catlogStruct;
		//End FG2020

		private uint m_nVI_ATTR_TERMCHAR_EN = 0x3FFF0038;
		//FG2020A
		private uint m_nVI_ATTR_INTF_INST_NAME = 0xBFFF00E9;
		private uint m_nVI_ATTR_TERMCHAR = 0x3FFF0018;
		private uint m_nVI_ATTR_SEND_END_EN = 0x3FFF0016;
		private uint m_nVI_ATTR_TCPIP_ADDR = 0xBFFF0195;
		//Value of VI_ATTR_GPIB_PRIMARY_ADDR as defined in visa32.h
		private uint m_nVI_ATTR_GPIB_PRIMARY_ADDR = 0x3FFF0172;
		//FG2020-End
		#endregion
		#region Variables used for file saving
		//FG2020A
		private System.IO.FileStream m_fileStream;
		private UInt32 m_nFileDataSizeDigits = 100;
		//FG2020-End
		#endregion
		#region Variables used Load and Save datafile header
		private int m_nCmdLen = 0;
		//FG2020
		private UInt32 m_nBufForFileSIZE = 100;
		private int m_nWfmNrPt = 0;
		private int m_nYPtOffset = 0;
		private double m_nYZero = 0;
		private double m_nXIncr = 0;
		private double m_nYMult = 0;
		private double m_nYOff = 0;
		//FG2020-End

		private bool m_bIgnoreviStatus = false;
		private bool bCancelTransfer;
		private bool m_bVisaPresent = false;
		private double l_dbMinVal;
		private double l_dbMaxVal;
		#endregion
		#region Variables used for user file creation.
		private INFO_WFM2 scopeWfm;
		private AWGHeaderInfo m_structAWGHeader;
		#endregion
		#region Public variables

		public         UInt32 m_nDefaultRM;//FG2020 was private earlier but changed to public
		public         UInt32 m_nviAWGSession;//FG2020 was private earlier but changed to public
		public         UInt32 m_nBUFFERSIZE;
		public         UInt32 m_nIDN_BUFFERSIZE;
		public         UInt32 m_nFILENAMESIZE;

		public         UInt32 m_nTotalFileDataBytes;//Updated only when file is successfully received and saved.
		public 		   byte[] m_cReadBuffDest ;
		public		   string m_strUsrSelectedFile;
		public		   string m_strSelectedFileName;
		public         UInt32 m_nFileCount;
		public         UInt32 m_nResrcLen;
		public         UInt32 m_nFolderCount;
		public		   string m_strSavedFileName;
		public         UInt32 m_nNumofConnections;
		public		   UInt32 m_nCurrentReadCount;
		//Model Number of the connected instrument
		public  UInt32 m_nInstrModelNumber;
		#endregion
		private double[] WfmData;
		private int[] Marker1;
		private int[] Marker2;
		private byte[] m_byteMarkerbuf;//This is used for creating Marker Data

		//Connect Event
		public event ArbVisaStatusHandler VisaConnectEvent;

		public event ArbVisaFileTransferEventHandler VisaFileTransferEvent;
		#endregion

		public ArbVisa()
			:base()
		{
			// 204800 bytes is 200 × 1024.
			m_nTotalBufferSize = 204800;
			m_nBUFFERSIZE = 2000;
			m_nIDN_BUFFERSIZE = 100;
			m_nFILENAMESIZE = 100;
			m_nTotalFileDataBytes = 0;
			m_strUsrSelectedFile = String.Empty;
			m_nFileCount = 0;
			m_nFolderCount = 0;
			m_strSavedFileName = String.Empty;
			// m_strResourceList must have at least 256 entries before this call.
			ResetResourceList();
			m_nFileDataSizeDigits = 100;
			m_nCmdLen =0;
			m_nWfmNrPt =0; 
			m_nYPtOffset = 0;
			m_nYZero = 0;
			m_nXIncr = 0;
			m_nYMult = 0;
			m_nYOff  = 0;
			//FG2020-End
			m_strInstrName = String.Empty;

			m_nBufForFileSIZE = 100;
			m_nVI_ATTR_TERMCHAR_EN    = 0x3FFF0038;
			//FG2020A
			m_nVI_ATTR_INTF_INST_NAME = 0xBFFF00E9;
			m_nVI_ATTR_SEND_END_EN    = 0x3FFF0016;
			m_nVI_ATTR_TERMCHAR       = 0x3FFF0018;
			m_nVI_ATTR_TCPIP_ADDR	  = 0xBFFF0195;
			//Value of VI_ATTR_GPIB_PRIMARY_ADDR as defined in visa32.h
			m_nVI_ATTR_GPIB_PRIMARY_ADDR =0x3FFF0172;
			//FG2020-End
			//To explicitly make no connections.
			m_nNumofConnections =0;
			m_bIgnoreviStatus = false;
			m_bConnectionStatus = false;
			m_nInstrModelNumber = 0x00;
		}

		~ArbVisa()
		{
			// Sessions are closed only when CheckVisa32dll found the DLL. This runs on the
			// finalizer thread.
			if(m_bVisaPresent == true)
			{
				viClose(m_nviAWGSession);
				viClose(m_nDefaultRM);
			}
		}

#region Assigning the values for the variables in DLL 
		public override void SetRMSesion(UInt32 p_nRMSession)
		{
			m_nDefaultRM = p_nRMSession;
		}
		//FG2020
		public override void SetInstrSesion(UInt32 p_nInstrSession)
		{
			m_nviAWGSession =p_nInstrSession ;
		}
		//FG2020:-End
		public override String  GetConnectionType()
		{
			return "VISA";
		}

		public override void SetConnectStatus(bool p_bConnectStatus)
		{
			m_bConnectionStatus = p_bConnectStatus;
		}
		#endregion

		#region Calling Visa32.DLL Functions
		private void ResetResourceList()
		{
			// Slots are reset to empty rather than null, so string comparisons on them stay safe.
			for(int l_nIndex=0;l_nIndex<256;l_nIndex++)
			{
				m_strResourceList[l_nIndex] = String.Empty;
			}
		}

		[DllImport("Visa32.dll")]
		protected static extern unsafe UInt32 viGetAttribute(UInt32 visesn, UInt32 VI_ATTR_RSRC_NAME, byte* attrValue);
		[DllImport("Visa32.dll")]
		protected static extern UInt32 viSetAttribute(UInt32 visesn, UInt32 VI_ATTR_TERMCHAR_EN, bool attrValue);
		[DllImport("Visa32.dll")]
		protected static extern UInt32 viSetAttribute(UInt32 visesn, UInt32 VI_ATTR_TERMCHAR, Int64 termChar);
		[DllImport("Visa32.dll")]
		protected static extern UInt32 viOpenDefaultRM(ref UInt32 VipSession);
		[DllImport("Visa32.dll")]
		protected static extern UInt32 viOpen(UInt32 VipSession, byte[] l_name, UInt32 mode, UInt32 timeout, ref UInt32 vi);
		[DllImport("Visa32.dll")]
		protected static extern UInt32 viWrite(UInt32 visesn, byte[] p_buf, UInt32 length, ref UInt32 RetCnt);
		[DllImport("Visa32.dll")]
		protected static extern UInt32 viRead(UInt32 visesn, byte[] p_buf, UInt32 length, ref UInt32 RetCnt);
		[DllImport("Visa32.dll")]
		protected static extern UInt32 viClose(UInt32 visesn);
		[DllImport("Visa32.dll")]
		protected static extern UInt32 viFindRsrc(UInt32 visesn,string expr,
			ref UInt32 list, ref UInt32 RetCnt, byte[] desc);
		[DllImport("Visa32.dll")]
		protected static extern UInt32 viFindNext(UInt32 list, byte[] desc);
		//FG2020
		[DllImport("Visa32.dll")]
		protected static extern UInt32 viClear(UInt32 sesn);

		private const uint m_nFAIL = 255; //Even though m_nFail is defined in ArbBase, this class uses its own failure code
		private const uint m_nSuccess = 0;   
		#endregion

		#region Calling ARB File.DLL Functions
		[DllImport("ArbFile.dll")]
		protected static extern Int32 arbLoadWfmDataSize(ref int lType,string CFileName,ref INFO_WFM2 InfoWfm2);
		[DllImport("ArbFile.dll")]
		protected static extern Int32 arbLoadWfmData(int lType,string CFileName,[MarshalAs(UnmanagedType.Struct)]ref INFO_WFM2 InfoWfm2,
			double[] WfmData,int[] lMarker1,int[] lMarker2,Int64 lSkip);
		[DllImport("ArbFile.dll")]
		protected static extern Int32 arbSave3000WfmData(StringBuilder cFilename,ref INFO_WFM2 infoWfm2,double[] wfmData,UInt16[] ThumbnailBuffer);
		[DllImport("ArbFile.dll")]
		protected static extern Int32 arbSaveScopeCsvWfmData(StringBuilder cFilename,ref INFO_WFM2 infoWfm2,double[] wfmData,double dbAmp,double dbOff);
		[DllImport("ArbFile.dll")]
		protected static extern Int64 arbSaveA2000ToA2000(int lType,string cFilename,float[] wfmData,double l_dblClock,double nAmp,double nOffst,double dbFilter,
			Int64 l_nlSize,int[] lMarker1,int[] lMarker2);
		#endregion
		#region Overridden function from ArbBase Class

		/// <summary>
		/// Function to check Visa32.dll is present or not
		/// </summary>
		/// <returns></returns>
		public override bool CheckVisa32dll()
		{
			try
			{
				String s =System.Environment.SystemDirectory;
				// The DLL is present when it is in the system directory or loads from wherever the
				// runtime finds it; one that cannot load throws, and the catch reports it missing.
				UInt32 l_nRM = 0;
				if(((System.IO.Directory.Exists(s))==true && (File.Exists(s+@"\"+"Visa32.dll"))==true) || (viOpenDefaultRM(ref l_nRM) == m_nSuccess && viClose(l_nRM) == m_nSuccess))
				{
					m_bVisaPresent =true;
				}
			}
			catch
			{
				Trace.WriteLine("ArbVisa exception in CheckVisa32dll()");
				m_bVisaPresent =false;
			}
			return m_bVisaPresent;
		}

		/// <summary>
		/// This function opens the Default Resource Manager
		/// </summary>
		/// <param name="p_nDefaultRM"></param>
		/// <returns></returns>
		public override UInt32 OpenDefaultRM(ref UInt32 p_nDefaultRM)
		{
			UInt32 m_nTemp = 1;
			try
			{
				// Any non-zero VISA status is collapsed to 1, so the original code is not passed
				// on.
				m_nTemp=viOpenDefaultRM (ref p_nDefaultRM);
				if(m_nTemp != m_nVI_SUCCESS)
				{
					m_nTemp = 1;
				}
				}
			catch
			{
				Trace.WriteLine("ArbVisa exception in OpenDefaultRM()");
				m_nTemp =  1;
			}
			return m_nTemp ;
		}

		/// <summary>
		/// This function is used to get the VISA description of the remote resource
		/// </summary>
		/// <param name="p_desc"></param>
		/// <param name="p_nDefaultRM"></param>
		/// <param name="p_strBusType"></param>
		/// <returns></returns>
		public override unsafe UInt32 GetBusType_Temp(UInt32 p_nDefaultRM,byte[] p_desc,ref String p_strBusType)
		{
			uint l_nTemp=0;
			uint nviAWGSession= 0;
			// An open failure returns the base m_nFail, while later failures return this class's
			// m_nFAIL. Callers should treat any non-zero value as failure.
			uint l_nReturn = m_nFAIL;
			String l_sIntfName = "";
			byte[] buf = new byte[m_nBUS_TYPE_LEN];
			StringBuilder str = new StringBuilder(m_nBUS_TYPE_LEN);
			try
			{
				buf[0] = 0;
				l_nTemp = viOpen(p_nDefaultRM,p_desc,0,20000,ref nviAWGSession);
				if(l_nTemp !=m_nSuccess)
				{
					return m_nFail;
				}
				fixed (byte* ArrayPtr =buf )
				{
					l_nTemp = viGetAttribute(nviAWGSession,m_nVI_ATTR_INTF_INST_NAME, ArrayPtr);//0xbfff00e9 - VI_ATTR_INTF_INST_NAME 
				}
				if(l_nTemp != m_nSuccess)
				{
					l_nReturn = m_nFAIL;
					viClose(nviAWGSession);
					return l_nReturn;
				}
				// Convert Byte array to string 
				byte charval;
				int cnt=0;
				// The terminating NUL is itself appended, because the test runs after the append.
				// CR, TAB and LF are dropped. If no NUL occurs within the 64 bytes, indexing
				// throws and the catch reports failure.
				do
				{
					charval = buf[cnt];
					if(charval!='\r' && charval !='\t' && charval!='\n' )
					{
						str.Append((char)charval);
					}
					cnt++;
				}while(charval!=0);
				//Map the interface name to the bus type
				l_sIntfName=str.ToString();
				// An interface name matching none of these prefixes leaves p_strBusType unchanged,
				// yet still returns success.
				if(l_sIntfName.StartsWith("LAN"))
					p_strBusType ="Ethernet";
				else if (l_sIntfName.StartsWith("GPIB"))
					p_strBusType = "GPIB";
				else if (l_sIntfName.StartsWith("USB"))
					p_strBusType = "USB";
				l_nReturn = m_nSuccess;
			}
			catch
			{
				Trace.WriteLine("ArbVisa exception in GetBusType()");
				l_nReturn = m_nFAIL;
			}
			// The session opened above is closed on every path that reaches here. The early
			// failure branches close it themselves.
			viClose(nviAWGSession);
			return l_nReturn;
		}

		/// <summary>
		/// FG2020A - Generic function to get the VISA attribute of the remote resource
		/// </summary>
		/// <param name="p_nDefaultRM"></param>
		/// <param name="p_nATTR__NAME"></param>
		/// <param name="p_desc"></param>
		/// <param name="p_strBusType"></param>
		/// <returns></returns>
		private unsafe UInt32 GetVisaAttr(UInt32 p_nATTR__NAME, UInt32 p_nDefaultRM, byte[] p_desc, ref String p_strBusType)
		{
			uint l_nTemp=0;
			uint nviAWGSession= 0;
			uint l_nReturn = m_nFAIL;
			byte[] buf = new byte[m_nBUS_TYPE_LEN];
			StringBuilder str = new StringBuilder(m_nBUS_TYPE_LEN);
			try
			{
				buf[0] = 0;
				l_nTemp = viOpen(p_nDefaultRM,p_desc,0,20000,ref nviAWGSession);
				if(l_nTemp !=m_nSuccess)
				{
					return m_nFail;
				}
				fixed (byte* ArrayPtr =buf )
				{
					l_nTemp = viGetAttribute(nviAWGSession, p_nATTR__NAME, ArrayPtr);
				}
				if(l_nTemp != m_nSuccess)
				{
					l_nReturn = m_nFAIL;
					viClose(nviAWGSession);
					return l_nReturn;
				}
				// The GPIB primary address is a 16-bit number, not text, so its digits are
				// converted instead.
				if (p_nATTR__NAME == m_nVI_ATTR_GPIB_PRIMARY_ADDR)
				{
					buf = System.Text.Encoding.ASCII.GetBytes(BitConverter.ToUInt16(buf, 0) + "\0");
				}
				// Convert Byte array to string 
				byte charval;
				int cnt=0;
				do
				{
					charval = buf[cnt];
					if(charval!='\r' && charval !='\t' && charval!='\n' )
					{
						str.Append((char)charval);
					}
					cnt++;
				}while(charval!=0);
					p_strBusType =str.ToString();

				l_nReturn = m_nSuccess;
			}
			catch
			{
				Trace.WriteLine("ArbVisa exception in GetBusType()");
				l_nReturn = m_nFAIL;
			}
			viClose(nviAWGSession);
			return l_nReturn;
		}

		public override bool   GetConnectionStatus()
		{
			return m_bConnectionStatus;
		}

		//FG2020A
		/// <summary>
		/// 	
			///	The *IDN? command returns a string that identifies the instrument type and the firmware revisions in IEEE-defined format:
			///	1. Manufacturer: String
			///	2. Instrument: String
			///	3. Serial number: Free form: no limits
			///	4. Firmware revision: x.xx x [####] [xx.xx] [xx.xx]
		/// </summary>
		/// <param name="p_sInstrVersion"></param>
		/// <returns></returns>
		public override uint GetIDNVersion(ref string p_sInstrVersion)
		{
			uint l_nTemp=m_nFAIL;
			uint nRetCount= 0;
			uint l_nReturn = m_nFAIL;
			//Write   *IDN? to the AFG so as to get Model Number and Firmware version
			try
			{
				String l_sCmd = "*IDN?";
				byte[] cmd= new byte[6];
				cmd = System.Text.Encoding.ASCII.GetBytes(l_sCmd);
				l_nTemp = viWrite(m_nviAWGSession,cmd,(uint)(cmd.Length+1),ref nRetCount);
				if(l_nTemp !=m_nSuccess)
				{
					l_nReturn = m_nFAIL;
					return l_nReturn;
				}
				// Read the IDN message using viRead  
				byte[] rcvBuf= new byte [m_nIDN_BUFFERSIZE];
				l_nTemp = viRead(m_nviAWGSession,rcvBuf,m_nIDN_BUFFERSIZE,ref nRetCount);
				if(l_nTemp !=m_nSuccess)
				{
					l_nReturn = m_nFAIL;
					return l_nReturn;
				}
				//Convert the Byte array to String
				String l_sInstrVersion="";
				l_sInstrVersion = System.Text.Encoding.ASCII.GetString(rcvBuf);
				VersionString(ref l_sInstrVersion);
				//Return output to the caller
				p_sInstrVersion = l_sInstrVersion;
				l_nReturn = m_nSuccess;
			}
			catch
			{
				Trace.WriteLine("ArbVisa exception in GetIDN()");
				l_nReturn = m_nFAIL;
			}
			return l_nReturn;
		}
		/// <summary>
		/// 	The *IDN? command returns a string that identifies the instrument type and the firmware revisions in IEEE-defined format:
		///	1. Manufacturer: String
		///	2. Instrument: String
		///	3. Serial number: Free form: no limits
		///	4. Firmware revision: x.xx x [####] [xx.xx] [xx.xx]
		/// </summary>
		/// <param name="p_sInstrModel"></param>
		/// <returns></returns>
		public override uint GetIDN(ref string p_sInstrModel)
		{
			uint l_nTemp=m_nFAIL;
			uint nRetCount= 0;
			uint l_nReturn = m_nFAIL;
			//Write   *IDN? to the AFG so as to get Model Number and Firmware version
			try
			{
				String l_sCmd = "*IDN?";
				byte[] cmd= new byte[6];
				cmd = System.Text.Encoding.ASCII.GetBytes(l_sCmd);
				l_nTemp = viWrite(m_nviAWGSession,cmd,(uint)(cmd.Length+1),ref nRetCount);
				if(l_nTemp !=m_nSuccess)
				{
					l_nReturn = m_nFAIL;
					return l_nReturn;
				}
				// Read the IDN message using viRead  
				byte[] rcvBuf= new byte [m_nIDN_BUFFERSIZE];
				l_nTemp = viRead(m_nviAWGSession,rcvBuf,m_nIDN_BUFFERSIZE,ref nRetCount);
				if(l_nTemp !=m_nSuccess)
				{
					l_nReturn = m_nFAIL;
					return l_nReturn;
				}
				//Convert the Byte array to String
				String l_sInstrModel="";
				l_sInstrModel = System.Text.Encoding.ASCII.GetString(rcvBuf);
				FormatString(ref l_sInstrModel);
				//Return output to the caller
				p_sInstrModel = l_sInstrModel;
				l_nReturn = m_nSuccess;
			}
			catch
			{
				Trace.WriteLine("ArbVisa exception in GetIDN()");
				l_nReturn = m_nFAIL;
			}
			return l_nReturn;
		}
		#endregion
		/// <summary>
		/// Function to Fire Isntrument Connect Event
		/// </summary>
		/// <param name="p_bVal"></param>
		private void FireInstrConnect(bool p_bVal,String p_sInstrName)
		{
			try
			{
				ArbConnectParam l_objParam = new ArbConnectParam(true,p_sInstrName);
				if(VisaConnectEvent!= null)
				{
					// Exceptions thrown by handlers are traced and swallowed, so the caller never
					// sees them.
					VisaConnectEvent(this,l_objParam);
				}
			}
			catch
			{
				Trace.WriteLine("ArbVisa EXCEPTION:- in FiringInstrConnect event");
			}
		}
		/// <summary>
		/// Function to Fire FileTransfer Event
		/// </summary>
		/// <param name="p_nFileSize"></param>
		private void FireFileTransfer(UInt32 p_nFileSize)
		{
			try
			{
				ArbVisaFileTransferEventArgs l_objParam = new ArbVisaFileTransferEventArgs(p_nFileSize);
				if(VisaFileTransferEvent!= null)
				{
					VisaFileTransferEvent(this,l_objParam);
				}
			}
			catch
			{
				Trace.WriteLine("ArbVisa EXCEPTION:- in FireFileTransfer event");
			}
		}
		#region Different Ethernet communication functions



		public override void FindResource()
		{
			UInt32 l_nReturn = m_nFail;
			byte[] l_desc = new byte [256];
			UInt32 p_nRetCount =0;
			UInt32 p_nList =0;
			UInt32 p_ntempRMSesn=0;
			UInt32 p_nnviAWGSession=0;
			int l_nResListcount =0;
			// This is the length of the "afg"/"awg" prefix, compared without regard to case.
			// Strings shorter than this are never added.
			int l_nSetRes=3;
			try
			{
			l_nReturn = OpenDefaultRM(ref p_ntempRMSesn);
			if(l_nReturn != m_nSuccess)
			{
				return;
			}
			// Only GPIB resources are searched. Each descriptor is opened, then viFindNext
			// overwrites l_desc for the next pass, so the open must come before the find.
			l_nReturn = viFindRsrc(p_ntempRMSesn,"GPIB?*INSTR",ref p_nList,ref p_nRetCount,l_desc);
			if(l_nReturn != m_nSuccess)
			{
				viClose(p_ntempRMSesn);
				return;
			}
			string l_strAFGresourcename =" ";
			UInt32 l_ncount =0;
			for (int i=0; i < p_nRetCount; i ++)
			{
				l_nReturn = viOpen(p_ntempRMSesn,l_desc, 0,20000,ref p_nnviAWGSession);
				if(l_nReturn == m_nSuccess)
				{
					string Strings = "*IDN?";
					int Count = Strings.Length;
					byte[] cmd= new byte[Count];
					AssignByteArray(Strings, ref cmd);
					//FG2020A: changed WriteBuffer.length to WriteBuffer.length+1 to accomadate the extra space padded
					l_nReturn = viWrite (p_nnviAWGSession,cmd,(uint)(cmd.Length + 1),ref l_ncount);
					if(l_nReturn ==m_nSuccess)
					{
						byte[] rcvBuf = new byte [200];
						l_nReturn = viRead(p_nnviAWGSession,rcvBuf,200,ref l_ncount);
						if(l_nReturn>=0)
						{
							int l_nTemp =0;
							l_nTemp = rcvBuf.GetLength(0);
							if(l_nTemp>=20)
							{
								// m_strResourceList holds 256 slots. A 257th match throws, and the
								// empty catch ends the search silently.
								ConvertByteArrayToString(ref l_strAFGresourcename,rcvBuf);
								FormatString(ref l_strAFGresourcename);

								// Each entry has the form "<formatted IDN>;<resource descriptor>".
								// The descriptor is copied up to its first NUL.
								l_strAFGresourcename += ";";
								for (int nTempCounter = 0 ; nTempCounter < l_desc.GetLength(0); nTempCounter ++)
								{
									System.Convert.ToChar(l_desc[nTempCounter]);
									if (System.Convert.ToChar(l_desc[nTempCounter]) == 0)
										break;
									l_strAFGresourcename = l_strAFGresourcename + System.Convert.ToChar(l_desc[nTempCounter]);
								}

								//FG2020A
								//Check for  (AFG* || AWG*)
								if(l_strAFGresourcename.Length >= l_nSetRes)
								{
									//Create identification for available AWG/AFG devices
									if(		l_strAFGresourcename.Substring(0, l_nSetRes).ToLower() == "afg" ||
										l_strAFGresourcename.Substring(0, l_nSetRes).ToLower() == "awg")
									{
										m_strResourceList[l_nResListcount] = l_strAFGresourcename;
										l_nResListcount = l_nResListcount +1;
									}
								}
								//FG2020A-End
							}
						}
					}//if(l_nReturn ==m_nSuccess)
				}//if(l_nReturn == m_nSuccess)
				viClose(p_nnviAWGSession);
				l_nReturn = viFindNext(p_nList,l_desc);
				if(l_nReturn !=m_nSuccess)
				{
					break;
				}
			}
			viClose(p_ntempRMSesn);
			}
			catch
			{}
		}

		public override UInt32 GetModelNum(String p_sIDN)
		{
			String l_sIntCount = "";
			UInt32 l_nCount = 0;
			int l_nIndex = 0;
			try
			{
				if(p_sIDN == "")
					return 0;
				for(l_nIndex=0 ;l_nIndex < p_sIDN.Length; l_nIndex++)
				{
					if(Char.IsDigit(p_sIDN,l_nIndex))
						l_sIntCount = l_sIntCount + p_sIDN[l_nIndex];
				}
				// All digits in the string are joined, so "AB12-3C" gives 123. With no digits, or
				// with more than fits in a UInt32, Convert throws and the result is 0.
				l_nCount = Convert.ToUInt32(l_sIntCount);
			}
			catch
			{
				Trace.WriteLine("GetModelNum exception in ArbVisa");
			}

			return l_nCount;
		}

		public override bool GetResList1(ArrayList ResList,ref uint p_ntempRMSesn)
		{
			UInt32 l_nReturn = m_nFail;
			byte[] l_desc = new byte [256];
			UInt32 p_nRetCount =0;
			UInt32 p_nList =0;
			string str = "";
			try
			{
				ResList.Clear();
				// The caller owns the session returned in p_ntempRMSesn. It is closed here only
				// when viFindRsrc fails.
				l_nReturn = OpenDefaultRM(ref p_ntempRMSesn);
				if(l_nReturn != m_nSuccess)
				{
					return false;
				}
				l_nReturn = viFindRsrc(p_ntempRMSesn,"?*INSTR",ref p_nList,ref p_nRetCount,l_desc);
				if(l_nReturn != m_nSuccess)
				{
					viClose(p_ntempRMSesn);
					return false;
				}
				if (l_desc != null)
				{
					ConvertByteArrayToString(ref str,l_desc);
					if (str != null)
					{
						ResList.Add(str);
					}
				}
				// The first descriptor comes from viFindRsrc itself, so this loop starts at 1.
				// Only entries from viFindNext are checked for aliases.
				for (int i=1; i < p_nRetCount; i ++)
				{
					l_nReturn = viFindNext(p_nList,l_desc);
					if(l_nReturn != m_nSuccess)
					{
						return false;
					}
					if (l_desc != null)
					{
						ConvertByteArrayToString(ref str,l_desc);
						//Build Interface names from alias names if any
						if(IsAlias(str))
						{
							str = BuildInterfceName(str, l_desc, p_ntempRMSesn);
						}
						// Add this resource to list
						if (str != null)
						{
							ResList.Add(str);
						}
					}
				}
				return true;
			}
			catch
			{
				Trace.WriteLine("GetResList exception in ArbVisa");
			}
			return true;
		}

		private void RemoveNullChar(ref string p_strBusType)
		{
			int l_nStartIndex =0 ;
			int l_nNoofCharRemove =0;
			try
			{
				l_nStartIndex = p_strBusType.IndexOf('\0');
				l_nNoofCharRemove=1;
				if(l_nStartIndex != -1)
				{
					p_strBusType = p_strBusType.Remove(l_nStartIndex,l_nNoofCharRemove);
				}
			}
			catch
			{
				Trace.WriteLine("RemoveNullChar exception in ArbVisa");
			}
		}

		/// <summary>
		/// This function Builds interface name from alias
		/// </summary>
		/// <param name="l_strInterface"></param>
		/// <param name="p_desc"></param>
		/// <param name="p_nRMSesn"></param>
		/// <returns></returns>
		private String BuildInterfceName(String l_strInterface, byte[] p_desc, UInt32 p_nRMSesn)
		{
			String l_strBusType = "";
			String l_strAttr ="";
			UInt32 l_nVisaConstant =0;

			try
			{
				if(l_strInterface == null)
				{
					return l_strInterface;
				}
				// Return codes are not checked. A failed lookup leaves l_strBusType or l_strAttr
				// empty, and an empty address returns the alias unchanged.
				GetVisaAttr(m_nVI_ATTR_INTF_INST_NAME, p_nRMSesn, p_desc, ref l_strBusType);
				// GetVisaAttr leaves the terminating NUL in the string. Only the first NUL is
				// removed here.
				RemoveNullChar(ref l_strBusType);
				if (l_strBusType.StartsWith("LAN"))
				{
					l_strBusType = "TCPIP";
					l_nVisaConstant = m_nVI_ATTR_TCPIP_ADDR;
				}
				else if (l_strBusType.StartsWith("GPIB") || l_strBusType.StartsWith("USB"))
				{
					l_strBusType = l_strBusType;
					l_nVisaConstant = m_nVI_ATTR_GPIB_PRIMARY_ADDR;
				}
				

				GetVisaAttr(l_nVisaConstant,p_nRMSesn, p_desc, ref l_strAttr);
				RemoveNullChar(ref l_strAttr);
				if(l_strAttr != "")
				{
					// For example, interface "GPIB0" and address "5" give "GPIB0::5::INSTR". A LAN
					// interface gives "TCPIP::<address>::INSTR".
					l_strInterface =l_strBusType + "::" + l_strAttr + "::INSTR";
				}
			}
			catch
			{
				Trace.WriteLine("BuildInterfceName exception in ArbVisa");
			}
			return l_strInterface;
		}

		/// <summary>
		/// This function check whether the passed string contains alias name or interface name
		/// </summary>
		/// <param name="p_strIntfcName"></param>
		/// <returns></returns>
		private bool IsAlias(String p_strIntfcName)
		{
			bool l_bRet = false;
			int l_nIndex = 0;
			int l_nStartindex = 0;
			try
			{
				// A name with no "::" separator is treated as an alias. A null name throws, and
				// the catch returns false.
				l_nIndex = p_strIntfcName.IndexOf("::", l_nStartindex);
				if(l_nIndex == -1)
				{
					l_bRet = true;
				}
				else
				{
					l_bRet = false;
				}
			}
			catch
			{
				Trace.WriteLine("IsAlias exception in ArbVisa");
			}
			return l_bRet;
		}


		public override bool Identity(UInt32 p_nDefaultRM, byte[] p_desc, ref String p_strIDN)
		{
			UInt32 l_nTemp = 0;
			UInt32 l_nviAWGSession = 0;
			UInt32 nRetCount =0;
			String l_strIDN="";
			String l_strTempIDN = "";
			int  nCounter = 0;
			byte[] ArbWriteBuffer= null;
			byte[] l_rcvBuf= new byte[200];

			bool l_bReturn =false;
			try
			{
				l_nTemp = viOpen(p_nDefaultRM, p_desc, 0, 20000, ref l_nviAWGSession);
				if (l_nTemp == m_nSuccess)
				{
				
					l_strTempIDN = "*IDN?";
					nCounter = l_strTempIDN.Length;
					ArbWriteBuffer = new byte[nCounter];
					AssignByteArray(l_strTempIDN, ref ArbWriteBuffer);
					// Exactly the five command bytes are written here.
					l_nTemp = viWrite(l_nviAWGSession,ArbWriteBuffer,(uint)nCounter,ref nRetCount);
					if(l_nTemp != m_nSuccess)
					{
						viClose(l_nviAWGSession);
						return false;
					}

					l_nTemp = viRead(l_nviAWGSession,l_rcvBuf,(uint)l_rcvBuf.Length,ref nRetCount);
					if(l_nTemp != m_nSuccess)
					{
						viClose(l_nviAWGSession);
						return false;
					}
					int l_nTemp1 =0;
					l_nTemp1 = l_rcvBuf.GetLength(0);
					ConvertByteArrayToString(ref l_strIDN,l_rcvBuf);
					FormatString(ref l_strIDN);
					if(l_strIDN == "")
					{
						viClose(l_nviAWGSession);
						return false;
					}
					p_strIDN = l_strIDN;	 
					l_bReturn=true;
				}//if (l_nTemp == m_nSuccess)
				else
				{
					l_bReturn=false;
				}
			}//try
			catch
			{
				Trace.WriteLine("Identity exception in ArbVisa");
				l_bReturn=false;
			}
			finally
			{
			// Every exit from the try, including the early returns, waits here 200 ms.
			System.Threading.Thread.Sleep(200);
			}

			viClose(l_nviAWGSession);
			return  l_bReturn;
		}

		//FG2020A
		/// <summary>
		/// Function to connect the vis session using the VISA connect function
		/// </summary>
		/// <param name="name"></param>
		/// <param name="mode"></param>
		/// <param name="timeout"></param>
		/// <param name="p_nviAWGSession"></param>
		/// <returns></returns>
		public override uint Open(byte[] name, uint mode, uint timeout, ref uint p_nviAWGSession)
		{
			uint l_nStatus = 1;
			try
			{
				// mode and timeout are not used. The session opens with mode 0 and a 10000 ms
				// timeout on m_nDefaultRM, which must already be open. The count rises only on
				// success.
				l_nStatus = viOpen(m_nDefaultRM,name,0,10000,ref p_nviAWGSession);
				if(l_nStatus == m_nSuccess)
				{
					m_nNumofConnections = m_nNumofConnections +1;
				}
			}
			catch
			{
				Trace.WriteLine("ArbVisa exception in Open()");
				l_nStatus = 1;
			}
			return l_nStatus;
		}

		/// <summary>
		/// This function is used for writing Visa command
		/// </summary>
		/// <param name="p_buf"></param>
		/// <returns></returns>
		public override UInt32 Write(byte[] p_buf)
		{
			// The value 1 marks a caught exception. Otherwise the VISA status is returned
			// unchanged, where 0 means success.
			UInt32 l_nStatus = 1;
			try
			{
				UInt32 l_nRetCount =0;
				l_nStatus = viWrite(m_nviAWGSession,p_buf,(UInt32)(p_buf.Length),ref l_nRetCount);
			}
			catch
			{
				Trace.WriteLine("ArbVisa exception in Write()");
				l_nStatus = 1;
			}
			return l_nStatus;
		}

		public UInt32 WriteAWGFILE(byte[] p_buf)
		{
			UInt32 l_nStatus = 1;
			try
			{
				// Exactly m_nCmdLen bytes are sent, not p_buf.Length, so m_nCmdLen must hold the
				// block length first; the constructor sets it to 0. For "#9000000100" the header
				// is 11 bytes, followed by 100 data bytes and the end code, 112 in all.
				UInt32 l_nRetCount =0;
				//refer arb file format document
				//(MT.46A_98)
				//#9000000100	// 9 means 9 digit length,000000100 Length of waveform data
				//(bin_block)	// binary block (waveform data)
				//0x0a			// end code
				l_nStatus = viWrite(m_nviAWGSession,p_buf,(UInt32)(m_nCmdLen),ref l_nRetCount);
			}
			catch
			{
				Trace.WriteLine("ArbVisa exception in WriteAWGFile()");
				l_nStatus = 1;
			}
			return l_nStatus;
		}

		/// <summary>
		/// This function is used to read the Visa response.
		/// </summary>
		/// <param name="p_buf"></param>
		/// <param name="p_nLength"></param>
		/// <param name="p_nRetCount"></param>
		/// <returns></returns>
		public override UInt32 Read(ref byte[] p_buf,UInt32 p_nLength,ref UInt32 p_nRetCount)
		{
			UInt32 l_nStatus = 1;
			try
			{
				l_nStatus = viRead(m_nviAWGSession,p_buf,p_nLength,ref p_nRetCount);
			}
			catch
			{
				Trace.WriteLine("ArbVisa exception in Read()");
				l_nStatus = 1;
			}
			return l_nStatus;
		}

		/// <summary>
		/// This function is used to close the instrument connection
		/// </summary>
		public override void Disconnect()
		{
			viClose(m_nviAWGSession);
		}

		/// <summary>
		/// This function is used to close the OpenDefaultRM session.
		/// </summary>
		/// <param name="p_nRMSesn"></param>
		public override void DisConnect_Temp(UInt32 p_nRMSesn)
		{
			try
			{
				viClose(p_nRMSesn);
			}
			catch
			{
				Trace.WriteLine("DisConnect_Temp exception");
			}
		}

		/// <summary>
		/// This function is used to get the Index of the selected file.
		/// IF the user does not select the file from the list then need to convert the String name to SMALL and retry 
		/// this function 
		/// </summary>
		/// <param name="p_strFileName"></param>
		/// <param name="p_nFileIndx"></param>
		/// <returns></returns>
		public override UInt32 GetFileIndex(String p_strFileName, ref int p_nFileIndx)
		{
			UInt32 l_nSts = m_nFail;
			try
			{
				p_nFileIndx = 0;
				//FG2020 added
				int l_nCount = m_catlogAList.Count;
				// The match is exact and case-sensitive. When no entry matches, or the list is
				// empty, the indexer throws once the index reaches Count, and m_nFail is returned
				// with p_nFileIndx past the last entry.
				while(p_strFileName != ((CATALOG) m_catlogAList[p_nFileIndx]).strFileName)
				{ //Count of variable not the file list which one AFG has
					if(l_nCount == p_nFileIndx)
					{
						return l_nSts;
					}
					p_nFileIndx = p_nFileIndx + 1;
				}
				l_nSts =  m_nSuccess;
			}
			catch
			{
				Trace.WriteLine("ArbVisa exception in GetFileIndex()");
				l_nSts = m_nFail;
			}
			return l_nSts;
		}

		private UInt32 GetFileSize(int p_nFileIndx, ref UInt32 p_nFileSize)
		{
			UInt32 l_nStatus = m_nFail;
			try
			{
				int l_nCount = m_catlogAList.Count;
				if(l_nCount >= p_nFileIndx)
				{
					p_nFileSize = ((CATALOG) m_catlogAList[p_nFileIndx]).nSize;
				}
				l_nStatus =  m_nSuccess;
			}
			catch
			{
				Trace.WriteLine("ArbVisa exception in GetFileSize()");
				l_nStatus = m_nFail;
			}
			return l_nStatus;
		}
		#endregion
		#region Member functions(Public)

		#region Read Catalog Memory from AFG
		/// <summary>
		/// FG2020A - Seporate function to read the CatlogMemory space.
		/// </summary>
		/// <returns></returns>
		public UInt32 ReadAWGMemCatalog()
		{
			UInt32 l_nTemp = m_nFail;
			try
			{
				String l_strCatalog = "";
				//First check whether the instrument is FG2020 or FG2354/FG2354 or FG1000, which provide some additional information when reuested.
				uint l_nAWGSeries = CheckAWGSeries();//Get the AWG model Series

				//Read the catalog query response from the instrument
				l_nTemp = ReadCatalogStr(ref l_strCatalog);
				if(l_nTemp == m_nFail)
				{
					return m_nFail;
				}

				//Parse the read catalog response depending upon the intrument model
				ParseCatalogStr(l_nAWGSeries, l_strCatalog);
				// When ReadCatalogStr fails, parsing is skipped and the list keeps its previous
				// contents.
				l_nTemp = m_nSuccess;
			}
			catch
			{
				Trace.WriteLine("Exception in ReadAWGMemCatalog()");
				l_nTemp = m_nFail;
			}
			return l_nTemp;
		}
		/// <summary>
		/// This function will read the AFG response and store in the local variable
		///  Only MAX_CAT_STR_LEN bytes will be read in one instance and will be stored in O_strCatlog
		///  variable. The caller will hand over this variable to ParseCatlogStr function.
		/// This function will continuously read the MAX_CAt_STR_LEN bytes until the device response 
		///  is completed. The read function will set the nReadCount to the number of bytes read in that instance.
		///  Once all responses are read this function will go out and raturn to the caller.
		/// </summary>
		/// <param name="p_strCatalog"></param>
		/// <returns></returns>
		private uint ReadCatalogStr(ref string p_strCatalog)
		{
			uint l_nTemp = m_nFail;
			try
			{
				uint nRetCount =0;

				//Create a local buffer of byte array to receive the catalog response from the instrument
				uint MAX_CAT_STR_LEN = 10000;
				uint l_nStatus = 0;
				byte[] l_temp = new byte [MAX_CAT_STR_LEN];
				String m_strTemp = "";
				int m_nCounter = 0;


				while (true)
				{
					// Any non-zero VISA status discards the text gathered so far and returns
					// m_nFail.
					l_nStatus = viRead(m_nviAWGSession,l_temp,MAX_CAT_STR_LEN,ref nRetCount);
					if(l_nStatus != m_nSuccess)
					{
						return m_nFail;
					}

					//This is highly cpu consumable function
					for (m_nCounter = 0; m_nCounter <nRetCount; m_nCounter ++)
					{
						// Convert.ToChar maps each byte to the code point of the same value. No
						// text decoding is applied.
						m_strTemp = m_strTemp + Convert.ToChar(l_temp[m_nCounter]);
					}
					p_strCatalog += m_strTemp;
					m_strTemp = "";
					// A read that fills all 10000 bytes is taken to mean more data follows. Only a
					// shorter read ends the loop.
					if (nRetCount < MAX_CAT_STR_LEN)
						break;
				}
				//Return status code to the function caller
				l_nTemp = m_nSuccess;
			}
			catch
			{
				Trace.WriteLine("Exception in ReadCatalogStr");
			}
			return l_nTemp;
		}
		/// <summary>
		/// This function parse the catalog string received from the AFG device.
		///  With each filenam, size and attributes needs to be placed in an array of strings
		///  The total count need to be readjusted
		/// </summary>
		/// <param name="p_nAWGSeries"></param>
		/// <param name="p_strCatalog"></param>
		private void ParseCatalogStr(uint p_nAWGSeries, string p_strCatalog)
		{
			//Placeholder for the catalog string received from the AFG
			string l_strCatalog = p_strCatalog;

			//Catalog parser variables
			String l_strFileNameLimit 	= "\"";
			String l_strParamLimitLong	= ",";
			String l_strParamLimitShort	= ",,";

			//Temporary variable to store catalog info
			String l_strFileName 	= "";
			String l_strSize 		= "";
			String l_strDateTime 	= "";

			int m_nCatalogStrSize 	= 0;
			try
			{
				// Catalog string can be empty when no files are stored
				if(p_strCatalog == "")
				{
					// An empty response means no files are stored.
					return;
				}

				//Retrieve catalog string length
				m_nCatalogStrSize 	= p_strCatalog.Length;

				//Create variables for standard AFG catalog string
				int l_nFileNameStartPos		= 0;
				int l_nFileNameEndPos 		= 0;
				int l_nSizeStartPos			= 0;
				int l_nSizeEndPos			= 0;
				int l_nCatalogPos			= 0;
				// An empty catalog string returns before this point and leaves the previous list
				// untouched. Any series other than 2, 7 or 8 clears the list and adds nothing.
				int l_nFileLen				= 0; //file len for the curectly being read filename

				//Clear catalog array list before filling and assigning values for new catalog string
				m_catlogAList.Clear();

				//Parse different catalog string received from the instrument
				switch (p_nAWGSeries)
				{
					// Only series 2, 7 and 8 have a parser; each uses its own field layout.
					case 7:	//FG200
					case 8:	//FG2020A
						//FG200A Catalog String in the form
						//VAL, [<catalog>,] <current memory size>, <free memory size>
						//for eg :"..",140000,0
						//<catalog> = [{<file name>,<file size :: fixed to 0 >}][,[<file name>,0]]
						//<current memory size> = integer between 1500 and 131000
						///<free memory size> = integer between (131000 to 1500) – (number in current memory size)

						do
						{
							//Retrieve the start point of filename
							l_nFileNameStartPos = p_strCatalog.IndexOf(l_strFileNameLimit, l_nCatalogPos);
							if(l_nFileNameStartPos == -1)
							{
								//File name is not available in the catalog string, exit
								return;
							}

							//Retrieve the current position
							l_nCatalogPos 		= l_nFileNameStartPos;

							//Retrieve the end point of filename
							if(m_nCatalogStrSize >= l_nFileNameStartPos + 1)
							{
								l_nFileNameEndPos 	= p_strCatalog.IndexOf(l_strFileNameLimit, l_nFileNameStartPos + 1);
							}
							//Calculate
							if(l_nFileNameEndPos != -1)
							{
								l_nFileLen = l_nFileNameEndPos - l_nFileNameStartPos -1; //file len for the curectly being read
							}
							else
							{
								return;
							}


							//Retrieve the start point of file size
							l_nSizeStartPos 	= p_strCatalog.IndexOf(l_strParamLimitLong, l_nFileNameStartPos);
							if(l_nSizeStartPos == -1)
							{
								//File size is not available in the catalog string, exit
								return;
							}

							//Retrieve the current position
							l_nCatalogPos 		= l_nSizeStartPos;

							//Retrieve file name
							if(m_nCatalogStrSize >= l_nFileNameStartPos +1)
							{
								l_strFileName 		= p_strCatalog.Substring(l_nFileNameStartPos + 1, l_nSizeStartPos - l_nFileNameStartPos -1);
							}
							if(l_strFileName == "")
							{
								//File name is not available in the catalog string, exit
								return;
							}
							// The name runs from after the opening quote to the first comma. The
							// entry counts as a file only when ",," appears within the l_nFileLen
							// characters that start at the opening quote; otherwise bFileFlag is
							// false.
							catlogStruct.strFileName = l_strFileName;

							//Check for the File or Dir
							if(p_strCatalog.IndexOf(l_strParamLimitShort, l_nFileNameStartPos, l_nFileLen) == -1)
							{
								catlogStruct.bFileFlag = false;
							}
							else
							{
								catlogStruct.bFileFlag = true;
							}

							//Retrieve the end point of file size
							if(m_nCatalogStrSize >= l_nSizeStartPos +1)
							{
								l_nSizeEndPos = p_strCatalog.IndexOf(l_strParamLimitLong, l_nSizeStartPos + 1);
							}
							if(l_nSizeEndPos == -1)
							{
								//FG27April - No file size is avaialble in the catalog string, exit.
								return;
							}

							//Retrieve file size
							if(m_nCatalogStrSize >= l_nSizeEndPos +1)
							{
								// The size is the text between the second comma and the closing
								// quote, so each entry is read as "name,type,size" inside one pair
								// of quotes. For "\"ABC,,1200\"" the opening quote is at 0, the
								// closing quote at 10, the commas at 4 and 5, the name is
								// Substring(1,3) = "ABC" and the size is Substring(6,4) = "1200".
								l_strSize		= p_strCatalog.Substring(l_nSizeEndPos + 1, l_nFileNameEndPos - l_nSizeEndPos -1);
							}
							if(l_strSize.Length == 0)
							{
								//FG27April - No file size is avaialable in the catalog string, exit.
								return;
							}
							// Non-numeric size text makes Convert.ToUInt32 throw. The catch then
							// ends parsing, and the entries added so far stay in the list.
							// DateTime is not set on this path, so it keeps whatever the last
							// entry left in catlogStruct. The next search starts two characters
							// past the closing quote, skipping the quote and one separator.
							catlogStruct.nSize = Convert.ToUInt32(l_strSize);

							//Add the current filename and it's size to the catlog list
							m_catlogAList.Add(catlogStruct);

							//Set the position to the next expected starting position
							l_nCatalogPos = l_nFileNameEndPos+1+1;
					     	//Exit when all the catlog string read
						}while(l_nCatalogPos < m_nCatalogStrSize);

						break;
					case 2:	//FG 2300 Series
						//FG2354 Catalog String in the form
						//File Name     File Size[Rounded Up]Bytes Last Modified(Mon DD HH : MM : SS YYYY)
						//"..";"UNTITLED16.ARB";12640;"Jun 02 13:52:09 2008";"UNTITLED15.ARB";12616;"Jun 02 20:53:50 2008"; "UNTITLED124.ARB";12904;"Jun 02 21:20:53 2008"; "UNTITLED154.ARB";13224;"Jun 02 21:20:53 2008"; "UNTITLED140.ARB";148;"Jun 02 20:57:20 2008"; "UNTITLED142.ARB";12416;"Jun 03 09:11:11 2008"; "UNTITLED143.ARB";12872;"Jun 03 21:47:07 2008";"UNTITLED127.ARB";12680;"Jun 02 21:20:53 2008";"Fg 2354G #1 FIRMWARE 3_05 MODEL 2354 SERIAL # DG4B104431 BASE 00_03"
						//To parse this catalog string
						//Read till 2nd ";"--->This would be the first filename
						//read till 3nd" ";Previous :End---->This would be the filesize
						//Read till 4nd ";"---->This would be this filename
						//read till 5nd";"Previous End--->This would be the file size
						int l_nDateStartPos =0, l_nDateEndPos=0;
						// Here fields are split on commas: the quoted name, the size between the
						// next two commas, then the quoted date. For "\"A.ARB\",148,\"Jun 02\""
						// the quotes are at 0 and 6, the commas at 7 and 11, and the size is
						// Substring(8,3) = "148".
						do
						{
							//Retrieve the start point of filename
							l_nFileNameStartPos = p_strCatalog.IndexOf(l_strFileNameLimit, l_nCatalogPos);
							if(l_nFileNameStartPos == -1)
							{
								//Catalog parameter not available, exit
								return;
							}

							//Retrieve the current position
							l_nCatalogPos 		= l_nFileNameStartPos;

							//Retrieve the end point of filename
							if(m_nCatalogStrSize >= l_nFileNameStartPos + 1)
							{
								l_nFileNameEndPos 	= p_strCatalog.IndexOf(l_strFileNameLimit, l_nFileNameStartPos + 1);
							}
							if(l_nFileNameEndPos == -1)
							{
								//Catalog parameter not available, exit
								return;
							}

							//Retrieve  file name
							l_strFileName 		= p_strCatalog.Substring(l_nFileNameStartPos + 1, l_nFileNameEndPos - l_nFileNameStartPos -1);
							if(l_strFileName == "")
							{
								//Catalog parameter not available, exit
								return;
							}

							//For removing extention delimiter with the directory name
							if(l_strFileName.IndexOf(".DIR") != -1)
							{
								// Entries containing ".DIR" are folders. Everything from ".DIR"
								// onward is cut from the stored name, so "DATA.DIR" is listed as
								// "DATA".
								catlogStruct.bFileFlag = false;
								//Remove directory extensions for the 2K like
								FormatSelRFolderName_2K(ref l_strFileName);
							}
							else
							{
								catlogStruct.bFileFlag = true;
							}
							//Retrieve file name for the current file
							catlogStruct.strFileName = l_strFileName;

							//Retrieve the start point of file size
							l_nSizeStartPos 	= p_strCatalog.IndexOf(l_strParamLimitLong, l_nFileNameEndPos);
							if(l_nSizeStartPos == -1)
							{
								//Catalog parameter not available, exit
								return;
							}

							//Retrieve the end point of file size
							if(m_nCatalogStrSize >= l_nSizeStartPos +1)
							{
								l_nSizeEndPos = p_strCatalog.IndexOf(l_strParamLimitLong, l_nSizeStartPos + 1);
							}
							if(l_nSizeEndPos == -1)
							{
								//Catalog parameter not available, exit
								return;
							}

							//Set to current catalog string parsed position
							l_nCatalogPos		= l_nSizeEndPos;

							//Retrieve size of the file
							if(m_nCatalogStrSize >= l_nSizeStartPos +1)
							{
								// The size must be a plain unsigned integer. Anything else throws
								// in the next line and stops parsing with the list partly filled.
								l_strSize		= p_strCatalog.Substring(l_nSizeStartPos + 1, l_nSizeEndPos - l_nSizeStartPos -1);
							}

							catlogStruct.nSize 	= Convert.ToUInt32(l_strSize);

							//Retrieve the start and end point of Last Modified Date & Time
							if(m_nCatalogStrSize >= l_nSizeEndPos +1)
							{
								l_nDateStartPos = p_strCatalog.IndexOf(l_strFileNameLimit, l_nSizeEndPos + 1);//Case: For start position
							}
							if(l_nDateStartPos == -1)
							{
								//Catalog parameter not available, exit
								return;
							}
							if(m_nCatalogStrSize >= l_nDateStartPos +1)
							{
								l_nDateEndPos = p_strCatalog.IndexOf(l_strFileNameLimit, l_nDateStartPos + 1);//Case: For Last position
							}
							if(l_nDateEndPos == -1)
							{
								//Catalog parameter not available, exit
								return;
							}

							l_strDateTime =p_strCatalog.Substring(l_nDateStartPos+1,l_nDateEndPos-l_nDateStartPos-1);
							// The next search starts two characters past the date's closing quote.
							catlogStruct.DateTime = l_strDateTime;

							//Add the current filename and it's size to the catlog list
							m_catlogAList.Add(catlogStruct);

							//Set the position to the next expected starting position
							l_nCatalogPos = l_nDateEndPos+1+1;	

					     	//Exit when all the catlog string read
						}while(l_nCatalogPos < m_nCatalogStrSize);

						break;
				}
			}
			catch
			{
				Trace.WriteLine("Exception in ParseCatalogStr() in ArbVisa");
			}
		}

		private void FormatSelRFolderName_2K(ref String m_strRemoteSelectedItem)
		{
			try
			{
				int valueindex =m_strRemoteSelectedItem.IndexOf(".DIR");
				if(valueindex == -1)
				{
					return;
				}
				m_strRemoteSelectedItem = m_strRemoteSelectedItem.Substring(0, valueindex);
			}
			catch
			{
			}
		}
		#endregion

		#endregion
	}
}
