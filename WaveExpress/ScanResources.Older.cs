/*
 * Scans instrument resources for oscilloscopes and arbitrary waveform generators and keeps the
 * owner form's instrument list in step with what answers. The constructor picks the owning form by
 * its runtime type name and binds the shared ArrayList, which this class edits in place. Each scan
 * first drops entries not marked connected. It then queries every listed resource, filters by the
 * identity string, and adds new entries either directly, when the list was empty at the start, or
 * through a duplicate check. After each add it runs the form's tree-refresh delegate through
 * Invoke, toggles the form's busy cursor and raises NewResourceEvent with progress counts.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using ArbConnect;
using ElmeVel;
using System.Collections;
using System.Text;

namespace WaveExpress
{
	public class ScanResources
	{
		#region Private Data members

		private ScopeAcquistion m_acq = null;
        private ScopeAcqSheet m_AcqWiz = null;
        private FileConnectivity m_FTC = null;
		ScopeVisa tempScope;

		private uint l_TotResCount ;
		/// <summary>
		/// Resource count of the current scan, sent as TotalCount with every progress event.
		/// </summary>
		private int m_TotRes ;

		/// <summary>
		/// Descriptor from the last GetDescriptor call; VerifyAndAddRes1 and AddAllRes1 copy it
		/// into an entry that has a friendly name.
		/// </summary>
		string m_strDescriptor = "";
		/// <summary>
		/// Form callback that refreshes the instrument tree; it is rebuilt at the start of each
		/// scan for the current owner.
		/// </summary>
		AddRes add = null;
		/// <summary>
		/// Starting value for the bus type result, so it counts as failed until GetBusType_Temp
		/// returns m_nSuccess.
		/// </summary>
		uint m_nFail = 255;
		uint m_nSuccess = 0;

		/// <summary>
		/// Size of the initial buffer for a resource name; Encoding.ASCII.GetBytes later replaces
		/// it with an array of the exact length.
		/// </summary>
		const int m_nRES_LEN = 64;

		/// <summary>
		/// Backing delegate for NewResourceEvent; null while no handler is attached.
		/// </summary>
		NewResourceHandler l ;
		ArrayList m_TdsScopeList;
		CONNECTEDTDS_DETAILS m_Tds;
	
		ArrayList m_ArbArrayList;
		ARBLIST_DETAILS m_structArb;

		#endregion
		#region Public Methods


		public ScanResources(object acq, ArrayList p_InstrList)
		{
			// Matching is on the exact full type name, so an object of any other type, including a
			// subclass, leaves every owner reference and list null.
			Type oType = acq.GetType();
			string str = "";

			str = oType.ToString();

			if(str.Equals("WaveExpress.ScopeAcquistion"))
			{
				this.m_acq = (ScopeAcquistion)acq;
				this.m_TdsScopeList = p_InstrList;
			}
			else if(str.Equals("WaveExpress.ScopeAcqSheet"))
			{
				this.m_AcqWiz = (ScopeAcqSheet)acq;
				this.m_TdsScopeList = p_InstrList;
			}
			else if(str.Equals("WaveExpress.FileConnectivity"))
			{
				this.m_FTC = (FileConnectivity)acq;
				this.m_ArbArrayList = p_InstrList;
			}
		}

		#endregion
		#region Public Methods

		//To search tds,csa oscilloscopes
		public void UpdateResList()
		{
			bool p1 = true;
			int i = 0;
			int j = 0;
			int k = 0;
			string sConnectedRes = "";
			long lModelNum = 0;
			string strCurrent = "";
			string strCurrent_1 = "";
			string strBusType = "";
			bool bDuplicate;
			int nChannels;
			string sBandwidth;
			long nMaxRecLen;

			ScopeVisa myScope;

			try
			{
					// Shows the busy cursor on the acquisition form; the same delegate with false
					// restores it on each exit path below.
					if((m_acq !=null)&&m_acq.Visible)
						m_acq.Invoke(m_acq.m_SAUpdateCursorDelegate,new object[]{p1});

				myScope = new ScopeVisa();
				ArrayList strAl = new ArrayList();

				myScope.GetResList1(ref strAl);
				i = strAl.Count;

				m_TotRes = i;

				// The count is taken before CleanScopeList, so j is nonzero whenever the list had
				// entries at all, even if cleaning empties it, and new finds then go through the
				// duplicate check.
				j = this.m_TdsScopeList.Count;

				if(j >0)
				{
					CleanScopeList();			
				}

				if(m_acq != null)
					add = new AddRes(m_acq.FillInstrListTreeView1);
				else if(m_AcqWiz != null)
					add = new AddRes(m_AcqWiz.UpdateTdsList);

				// With no resources, one progress event with index 0 and total 0 tells listeners
				// the scan is over; the loop below then runs zero times.
				if(i == 0)
				{
					this.FireNewResourceEvent(0);	
					if((m_acq != null)&&m_acq.Visible)
					{
						p1 = false;
						m_acq.Invoke(m_acq.m_SAUpdateCursorDelegate,new object[]{p1});
					}
				}

				for (i=0; i<strAl.Count; i++)
				{
					strCurrent = Convert.ToString(strAl[i]);

					bool connect = myScope.Connect(strCurrent);
					System.Threading.Thread.Sleep(0);
					if(connect)
					{
						sConnectedRes = myScope.Identify();
						System.Threading.Thread.Sleep(0);
						// Only identities with one of these prefixes are treated as oscilloscopes;
						// any other resource is just disconnected.
						if(sConnectedRes.StartsWith("TDS") ||
							sConnectedRes.StartsWith("TPS") ||
							sConnectedRes.StartsWith("CSA") ||
                            sConnectedRes.StartsWith("DPO") ||
                            sConnectedRes.StartsWith("MSO"))
						{
							lModelNum = myScope.GetModelNum(sConnectedRes);

							// Accepted ranges are 200 to 299, 1101 to 7999 and 60001 to 79999; for
							// example 2024 passes, while 1100 and 8000 fail on the strict
							// comparisons.
							if((lModelNum >=200 && lModelNum <300) || 
								(lModelNum > 1100 && lModelNum < 8000) ||
								(lModelNum > 60000 && lModelNum < 80000))
							{
								// Entries are passed as resource;identity, which the add methods
								// split at the first semicolon.
								strCurrent_1 = strCurrent + ";" + sConnectedRes;
								//This order should be maintained; if changed then the GetBusType function also should be changed.
								strBusType = myScope.GetBusType();
								nChannels = myScope.GetChannelNumbers();
								nMaxRecLen = myScope.GetMaxRecLen();
								sBandwidth = myScope.GetBandWidth();

								if(j == 0)
								{
									// The descriptor is fetched before the add, so the entry just
									// added reads m_strDescriptor for this instrument when it has a
									// friendly name.
									m_strDescriptor = myScope.GetDescriptor(strBusType);
									AddAllRes1(ref strCurrent_1,strBusType, nChannels, sBandwidth, nMaxRecLen);
									if((m_acq != null)&&m_acq.Visible)
										m_acq.Invoke(add);
									else if(m_AcqWiz != null)
										m_AcqWiz.Invoke(add);
								}
								else
								{
									m_strDescriptor = myScope.GetDescriptor(strBusType);

									bDuplicate = VerifyAndAddRes1(ref strCurrent_1, strBusType, nChannels, 
											sBandwidth, nMaxRecLen);
									
									// True means a new entry was added, so the tree is refreshed
									// only then.
									if(bDuplicate)
									{									
										if((m_acq != null)&&m_acq.Visible)
											m_acq.Invoke(add);
										else if(m_AcqWiz != null)
											m_AcqWiz.Invoke(add);
									} 
								}
								p1 = false;

								if((m_acq != null)&&m_acq.Visible)
									m_acq.Invoke(m_acq.m_SAUpdateCursorDelegate,new object[]{p1});		

								System.Threading.Thread.Sleep(0);
							}
						}

						// The same ScopeVisa object is reused for every resource, so it is
						// disconnected before the next Connect.
						if(myScope.IsConnected())
						{
							myScope.Disconnect(strCurrent);
						}
					
						System.Threading.Thread.Sleep(0);
					}
					k = k + 1;
					// Progress is 1-based: with 3 resources listeners get 1, 2 and 3 against a
					// total of 3, whether or not a resource matched.
					FireNewResourceEvent(i + 1);	
				}
				p1 = false;

				if((m_acq != null)&&m_acq.Visible)
					m_acq.Invoke(m_acq.m_SAUpdateCursorDelegate,new object[]{p1});		
			}
			catch
			{
				p1 = false;
				if((m_acq != null)&&m_acq.Visible)
					m_acq.Invoke(m_acq.m_SAUpdateCursorDelegate,new object[]{p1});		
				// A ThreadAbortException is raised again at the end of a catch unless ResetAbort
				// is called, so an aborted scan ends here without rethrowing.
				if((System.Threading.Thread.CurrentThread.ThreadState & System.Threading.ThreadState.AbortRequested) != 0)
					System.Threading.Thread.ResetAbort();
			}
		}

		//To search arbitrary waveform generators
		public void UpdateArbResList()
		{
			bool p1 = true;
			int i = 0;
			int j = 0;
			string sConnectedRes = "";
			string strCurrent = "";
			string strCurrent1 = "";
			string strBusType = "";
			uint nHandle = 0;
			bool IsIdentified;
			byte[] strCurrRes = new byte[m_nRES_LEN];
			uint nFail = m_nFail; 


			ArbVisa myArbScope = new ArbVisa();

			try
			{
				if((m_FTC != null)&&m_FTC.Visible)
					m_FTC.Invoke(m_FTC.m_FTUpdateCursorDelegate,new object[]{p1});
										

				ArrayList strAl = new ArrayList();
				// GetResList1 also returns a session handle that every later Identity and
				// GetBusType_Temp call uses.
				myArbScope.GetResList1(strAl, ref nHandle);
				i = strAl.Count;
				m_TotRes = i;
				// As in the oscilloscope scan, j is read before cleaning and decides between
				// direct add and duplicate check.
				j = this.m_ArbArrayList.Count;

				if(j > 0)
				{
					CleanArbList();			
				}
				
				// The generator scan always uses the file connectivity form's tree refresh.
				add = new AddRes(m_FTC.FillInstrListTreeView1);

				if(i == 0)
				{
					
					if((m_FTC != null)&&m_FTC.Visible)
					{
						p1 = false;
						m_FTC.Invoke(m_FTC.m_FTUpdateCursorDelegate,new object[]{p1});	
					}

					FireNewResourceEvent(0);	
					// With nothing found the method returns right after the progress event.
					return;
				}
				
				
				strCurrRes = new byte[m_nRES_LEN];
				//<Arbitrary Waveform generator>
				
				
				for(i=0; i < strAl.Count; i++)
				{
					// Waits 300 ms before each resource, so a scan of n resources takes at least n
					// times 300 ms.
					System.Threading.Thread.Sleep(300);
					strCurrent = (string)strAl[i];
				
					// The resource name goes to the generator calls as ASCII bytes rather than as
					// a string.
					strCurrRes = Encoding.ASCII.GetBytes((string)strAl[i]);
					IsIdentified = myArbScope.Identity(nHandle, strCurrRes, ref sConnectedRes);
					System.Threading.Thread.Sleep(0);
					if(IsIdentified)
					{
						// Only identities starting with AWG or AFG are listed; other resources
						// still get a progress event.
						if(sConnectedRes.StartsWith("AWG") || sConnectedRes.StartsWith("AFG"))
						{	
							strCurrent1 = strCurrent + ";" + sConnectedRes;
							nFail = myArbScope.GetBusType_Temp(nHandle, strCurrRes, ref strBusType); 
							// A failed bus type query skips this generator; the scan goes on with
							// the remaining resources.
							if(nFail != m_nSuccess)
							{
								FireNewResourceEvent(i + 1);
								continue;
							}
							if(j == 0)
							{
								AddAllArbRes(ref strCurrent1, strBusType);
								// AddAllArbRes does not read m_strDescriptor, so fetching it after
								// the add leaves the stored entry unchanged.
								m_strDescriptor = myArbScope.GetDescriptor(strBusType);
								if((m_FTC != null)&&m_FTC.Visible)
									m_FTC.Invoke(add);

							}
							else
							{
								bool bDuplicate = VerifyAndAddArbRes(ref strCurrent1, strBusType);
								m_strDescriptor = myArbScope.GetDescriptor(strBusType);
								if(bDuplicate)
								{
									if((m_FTC != null)&&m_FTC.Visible)
										m_FTC.Invoke(add);	
									
								} 
							}
						}
						// The busy cursor is cleared after any identified resource, even one whose
						// prefix did not match.
						p1 = false;
						if((m_FTC != null)&&m_FTC.Visible)
							m_FTC.Invoke(m_FTC.m_FTUpdateCursorDelegate,new object[]{p1});	
					}	
					//<~Arbitrary Waveform generator>
					FireNewResourceEvent(i + 1);	
				}

				p1 = false;
				if((m_FTC != null)&&m_FTC.Visible)
					m_FTC.Invoke(m_FTC.m_FTUpdateCursorDelegate,new object[]{p1});	
					
				System.Threading.Thread.Sleep(0);
			}

			catch
			{
				p1 = false;
				if((m_FTC != null)&&m_FTC.Visible)
					m_FTC.Invoke(m_FTC.m_FTUpdateCursorDelegate,new object[]{p1});	
				if((System.Threading.Thread.CurrentThread.ThreadState & System.Threading.ThreadState.AbortRequested) != 0)
					System.Threading.Thread.ResetAbort();
			}
		}

		/// <summary>
		/// Builds a string from the bytes up to the first zero byte, one char per byte; for {65,
		/// 66, 0, 67} p_str becomes "AB", and with no zero byte every byte is used.
		/// </summary>
		private void ConvertByteArrayToString(ref string p_str, byte[] p_bytearray)
		{
			string m_str = "";
			int l_length = p_bytearray.GetLength(0);
			try
			{
				for(int i = 0; i < l_length; i++)
				{
					//If gets null character. We are using this ASCII format as the default one 
					if(p_bytearray[i] == 0) 
					{
						break;
					}
					m_str = m_str + Convert.ToChar(p_bytearray[i]);
				}

				p_str = m_str;

			}

			catch
			{
				Trace.WriteLine("ConvertByteArrayToString exception in Scanresources.cs");
			}
		}

		public uint ResCount
		{
			get
			{
				return(l_TotResCount);
			}
		}

		#endregion
		#region For event handling

		public delegate void AddRes();

		public delegate void NewResourceHandler(object sender, NewResourceArgs e);
		/// <summary>
		/// Handlers are added and removed under a lock on this instance and kept in field l.
		/// </summary>
		public event NewResourceHandler NewResourceEvent
		{
			add
				{
					lock ( this )
					{
						l += value;
					}
				}
				remove
				{
					lock ( this )
					{
						l -= value;
					}
				}
		}
		
		public class NewResourceArgs : System.EventArgs
		{
			private int l_nIndex ;
			private int l_nTotalCount;
			public NewResourceArgs( int p_nIndex, int p_nCount)
			{
				this.l_nIndex = p_nIndex;
				this.l_nTotalCount = p_nCount;
			}

			public int CurrentIndex
			{
				get{return this.l_nIndex;}
				set{this.l_nIndex = value;}
			}

			public int TotalCount
			{
				get{return this.l_nTotalCount;}
				set{this.l_nTotalCount = value;}
			}
		}

		/// <summary>
		/// Sends p_nIndex with m_TotRes as the total; with no handler attached nothing happens.
		/// </summary>
		public void FireNewResourceEvent(int p_nIndex)
		{
			int l_nIndex = p_nIndex;
			int l_nCount = m_TotRes;
			NewResourceArgs e = new
				NewResourceArgs( l_nIndex , l_nCount);
			if(l != null)
			{
				l(this,e);
			}
		}

		#endregion
		#region Private Methods
	
		/// <summary>
		/// Adds the resource;identity entry unless an entry with the same interface and base name
		/// is already listed; returns false for such a match and true after adding.
		/// </summary>
		public bool VerifyAndAddRes1(ref string p_str, string sBusType, int nChannels, 
						string sBandwidth, long nMaxRecLen)
		{
			string str1 = string.Empty;
			string strID = string.Empty;
			string m_str2 =string.Empty;
			int nSpace = 0;
			int i;
			string m_str3;

			bool IsInList = false;
			char[] trimChars = {' '};
			string m_str4 = "";
			int nInstr = 0;

			nInstr = m_TdsScopeList.Count;
			
				
			str1 = p_str;
			// Text before the first semicolon is the interface address and text after it the
			// identity; both callers always build the string with a semicolon.
			nSpace = str1.IndexOf(";");
			m_str2 = str1.Substring(nSpace + 1, str1.Length - nSpace - 1);
			strID = str1.Substring(0, nSpace);
            	
			CONNECTEDTDS_DETAILS m_temp;

			for(i =0; i < nInstr; i ++)
			{
				m_temp = (CONNECTEDTDS_DETAILS)m_TdsScopeList[i];
				
				// Strips a friendly-name suffix before comparing: for "ID   [X]" the cut ends one
				// char before the bracket, leaving "ID  ", and TrimEnd below gives "ID".
				if(m_temp.m_strInstrName.IndexOf("[") > 0)
					m_str3 = m_temp.m_strInstrName.Substring(0, m_temp.m_strInstrName.IndexOf("[") - 1);
				else
					m_str3 = m_temp.m_strInstrName;

				// Same address with a different identity means another instrument now answers
				// there, so the old entry is disconnected if needed and dropped.
				if(m_temp.m_strInterface.Equals(strID)) //Address of instrument self.
				{
					m_str4 = m_str3.TrimEnd(trimChars); 
					if(m_str4 == m_str2)
					{
						return IsInList;
					}
					else
					{
						//Disconnected any connected instruments so that next scan will clean them up.
						if(m_temp.m_bConnected)
						{
							m_temp.Scope.Disconnect(m_temp.m_strInterface);
						}

						m_TdsScopeList.Remove(m_temp);						
						nInstr--;
					}
				}
			}

			// A friendly name is appended as three spaces and the name in brackets, the form the
			// strip above undoes.
			m_Tds.m_strInterface = str1.Substring(0, nSpace);
			
			m_str2 = str1.Substring(nSpace + 1, str1.Length - nSpace - 1);
			m_Tds.m_strInterface = str1.Substring(0, nSpace);
			string fName = GetFriendlyName(m_Tds.m_strInterface);
			if(fName == "")
				m_Tds.m_strInstrName   = m_str2; 
			else
				m_Tds.m_strInstrName   = m_str2 + "   " + "[" + fName + "]"; 
            
			
			// Without a friendly name the descriptor is the interface address itself; with one it
			// is the value UpdateResList fetched just before this call.
			if(fName == "")
				this.m_Tds.m_strDescriptor = this.m_Tds.m_strInterface;
			else
				this.m_Tds.m_strDescriptor = m_strDescriptor; 

			m_Tds.m_bConnected = false;
			m_Tds.m_BandWidth = sBandwidth;
			m_Tds.m_BusName = sBusType;
			m_Tds.m_nCh = nChannels;
			m_Tds.m_MaxRecLen = nMaxRecLen;

			// New entries start disconnected with no scope object, so CleanScopeList removes them
			// on the next scan unless they get marked connected.
			m_Tds.Scope = null;
			m_TdsScopeList.Add(m_Tds);
			IsInList = true;
			System.Threading.Thread.Sleep(0);
			
			return IsInList;

		}

		/// <summary>
		/// Same check and add as VerifyAndAddRes1 for generators, without disconnecting a replaced
		/// entry and with no descriptor stored; any exception is traced and gives false, so the
		/// caller skips the tree refresh.
		/// </summary>
		public bool VerifyAndAddArbRes(ref string p_str,string sBusType) 
		{
			string str1 = string.Empty;
			string strID = string.Empty; 
			string m_str2 =string.Empty;
			int nSpace = 0;
			int i;
			int nArb =0;

			bool IsInList = false;
			
			try
			{
				nArb = m_ArbArrayList.Count;

				str1 = p_str;
				nSpace = str1.IndexOf(";");
				m_str2 = str1.Substring(nSpace + 1, str1.Length - nSpace - 1);
				strID = str1.Substring(0, nSpace);
			
            	ARBLIST_DETAILS m_temp;

				for(i =0; i < nArb; i ++)
				{
					m_temp = (ARBLIST_DETAILS)m_ArbArrayList[i];
				
					if(m_temp.l_strInterfaceName == strID) //Address of instrument self.
					{
						string sName = m_temp.l_strInstrName;
						if(sName.IndexOf("[") > 0)
							sName = sName.Substring(0, sName.IndexOf("[") - 1).TrimEnd(' ');
						if(sName == m_str2)
						{
							return IsInList;
						}
						else
						{
							m_ArbArrayList.Remove(m_temp);						
							nArb--;
						}
					}
				}

				m_structArb.l_strInterfaceName = str1.Substring(0, nSpace);
			
				m_str2 = str1.Substring(nSpace + 1, str1.Length - nSpace - 1);
				string fName = GetFriendlyName(m_structArb.l_strInterfaceName);
				if(fName == "")
					m_structArb.l_strInstrName = m_str2;
				else
					m_structArb.l_strInstrName = m_str2 + "   " + "[" + fName + "]";

			
				m_structArb.l_bConnected = false;

				m_structArb.l_strBusName = sBusType;

				m_ArbArrayList.Add(m_structArb);
				IsInList = true;
			
				System.Threading.Thread.Sleep(0);
				return IsInList;
			}

			catch
			{
				Trace.WriteLine("VerifyAndAddArbRes Exception in Scanresources.cs");
			}
			return false;
		}

		/// <summary>
		/// Adds the entry with no duplicate check; UpdateResList calls it only when the list was
		/// empty at scan start.
		/// </summary>
		public void AddAllRes1(ref string p_str,string sBusType, int nChannels, 
							string sBandwidth, long nMaxRecLen)
		{
			string str1 = string.Empty;
			string m_str2 =string.Empty;
			int nSpace = 0;

			str1 = p_str;
			nSpace = str1.IndexOf(";");
			m_str2 = str1.Substring(nSpace + 1, str1.Length - nSpace - 1);
			m_Tds.m_strInterface = str1.Substring(0, nSpace);
			string fName = GetFriendlyName(m_Tds.m_strInterface);
			if(fName == "")
				m_Tds.m_strInstrName   = m_str2; 
			else
				m_Tds.m_strInstrName   = m_str2 + "   " + "[" + fName + "]"; 
            	
			if(fName == "")
				this.m_Tds.m_strDescriptor = this.m_Tds.m_strInterface;
			else
				this.m_Tds.m_strDescriptor = m_strDescriptor; 

			m_Tds.m_bConnected = false;
			m_Tds.m_BandWidth = sBandwidth;
			m_Tds.m_BusName = sBusType;
			m_Tds.m_nCh = nChannels;
			m_Tds.m_MaxRecLen = nMaxRecLen;

			m_Tds.Scope = null;
			m_TdsScopeList.Add(m_Tds);
			System.Threading.Thread.Sleep(0);
		}

		/// <summary>
		/// Generator counterpart of AddAllRes1; exceptions are traced and the entry may then be
		/// missing.
		/// </summary>
		public void AddAllArbRes(ref string p_str,string sBusType)
		{
			string str1 = string.Empty;
			string m_str2 =string.Empty;
			int nSpace = 0;

			try
			{
				str1 = p_str;
				nSpace = str1.IndexOf(";");
				m_str2 = str1.Substring(nSpace + 1, str1.Length - nSpace - 1);
				m_structArb.l_strInterfaceName = str1.Substring(0, nSpace);
				string fName = GetFriendlyName(m_structArb.l_strInterfaceName);
				if(fName == "")
					m_structArb.l_strInstrName = m_str2; 
				else
					m_structArb.l_strInstrName = m_str2 + "   " + "[" + fName + "]"; 
            	
				m_structArb.l_bConnected = false;
				m_structArb.l_strBusName = sBusType;
				m_ArbArrayList.Add(m_structArb);
				System.Threading.Thread.Sleep(0);
			}

			catch
			{
				Trace.WriteLine("AddAllArbRes exception in ScanResources");
			}
		}

		/// <summary>
		/// Removes every entry not marked connected, so connected generators survive a rescan.
		/// </summary>
		public void CleanArbList()
		{
			ARBLIST_DETAILS m_temp;
			int i;
			int m_TotalRes = 0;

			try
			{
				m_TotalRes = m_ArbArrayList.Count;
				for(i = 0; i < m_TotalRes; i ++)
				{
					m_temp = (ARBLIST_DETAILS)m_ArbArrayList[i];
				
					//Removal could have been done well by using the GetHashcode() and equals() methods
					if(!m_temp.l_bConnected)
					{
						m_ArbArrayList.Remove(m_temp);				
						// After a removal the index is set to -1, so the loop restarts at 0 with a
						// count one smaller; for [A off, B on, C off] it removes A, restarts,
						// keeps B, removes C and ends with [B].
						i = -1;
						m_TotalRes --;
					}

					System.Threading.Thread.Sleep(0);
				}
			}

			catch
			{
				Trace.WriteLine("CleanArbList exception in ScanResources");
				System.Threading.Thread.ResetAbort();
			}
		}

		/// <summary>
		/// Same restart-from-zero removal for oscilloscope entries, keeping those marked connected.
		/// </summary>
		public void CleanScopeList()
		{
			int i;
			int m_nInstr = 0;

			m_nInstr = m_TdsScopeList.Count;
			
			CONNECTEDTDS_DETAILS m_temp;
			
			for(i =0; i < m_nInstr; i ++)
			{
				m_temp = (CONNECTEDTDS_DETAILS)m_TdsScopeList[i];

				//Removal could have been done well by using the GetHashcode() and equals() methods
				if(!m_temp.m_bConnected)
				{
					m_TdsScopeList.Remove(m_temp);				
					i = -1;
					m_nInstr --;

					System.Threading.Thread.Sleep(0);
				}
			}
		}		
		/// <summary>
		/// Returns an empty string for any address containing a colon, whether or not it starts a
		/// "::", and returns an address with no colon unchanged; so "A::B" gives "", while a
		/// colon-free name comes back as itself and is shown in brackets after the identity.
		/// </summary>
		private String GetFriendlyName(string p_strInterface)
		{
			string IntfAddress = p_strInterface;
	
			string FName = "";

			int m_nVal = 0;

			m_nVal = IntfAddress.IndexOf(":");
				
			if(m_nVal >=0)
			{
				if( IntfAddress.Substring( m_nVal,  2) .Equals("::"))

					FName = "";
			}
			else
				FName = IntfAddress;
		
			return FName;

		}
		#endregion
	}
}
