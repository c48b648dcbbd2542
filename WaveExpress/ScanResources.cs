/*
 * Scans the instrument resources for oscilloscopes or waveform generators and keeps a caller-owned
 * instrument list up to date. It connects to each resource in turn, identifies it and keeps only
 * the models or identify prefixes it accepts. It then adds an unconnected entry for each kept
 * instrument and asks the owning form to refresh its list through Invoke. The constructor decides
 * which form owns the scan and which list is used, so UpdateResList serves the two scope forms and
 * UpdateArbResList serves the FileConnectivity form. Both scans report progress through
 * NewResourceEvent. They also switch the owner's cursor delegate on at the start and off at the
 * end or after an error.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.Collections;
using System.Threading;


namespace  WaveExpress
{
    /// <summary>
    /// Resource scanning class 
    /// </summary>
	public class ScanResources
	{
		// FIELDS ----------------------------
        private const int m_nRES_LEN = 64;				//Max size of the array to get the resources string  
		/// <summary>
		/// Created anew on each UpdateResList call and reused for every resource in that scan,
		/// which is connected, identified and disconnected through it.
		/// </summary>
		private ArbConnect.ScopeVisa tempScope;
       
        /// <summary>
        /// The constructor sets at most one of these three, chosen by the runtime type of the
        /// object it receives. The scan methods test each for null to decide which form to update.
        /// </summary>
        private ScopeAcquistion m_acq;                  // Handle for acq class
        private ScopeAcqSheet m_AcqWiz;                 // Handle for Acq Wiz
        private FileConnectivity m_FTC;                 // Handle for FTC class
        /// <summary>
        /// Set to the number of resources found at the start of each scan and sent as TotalCount
        /// with every progress event, so a listener sees CurrentIndex rise from 1 to this value, or
        /// a single 0 when nothing was found.
        /// </summary>
        private int m_TotRes;							//To pass as argument to the Event Args
        public event NewResourceHandler NewResourceEvent;
        public delegate void AddRes();
        /// <summary>
        /// Set during a scan to the owning form's list-refresh method, which is run on that form's
        /// thread through Invoke after an entry is added.
        /// </summary>
        private AddRes add;
        /// <summary>
        /// Filled from the scope's GetDescriptor just before an entry is built, and copied into
        /// that entry only when its interface has a friendly name.
        /// </summary>
        private string m_strDescriptor = "";            
        private uint l_TotResCount;
        /// <summary>
        /// The caller's list, held by reference, so entries added or removed here are seen by the
        /// form that passed it in.
        /// </summary>
        private ArrayList m_TdsScopeList;
        /// <summary>
        /// Working entry whose fields are overwritten for each new scope before it is added to
        /// m_TdsScopeList.
        /// </summary>
        private ElmeVel.CONNECTEDTDS_DETAILS m_Tds;      // DS
        private ArrayList m_ArbArrayList;
        /// <summary>
        /// Working entry for the waveform generator list, filled and added the same way as m_Tds.
        /// </summary>
        private ARBLIST_DETAILS m_structArb;            // AWG
        private uint m_nSuccess;
        private uint m_nFail = 255u;					//Returned if Error with function call

        /// <summary>
        /// Signature of NewResourceEvent listeners. The args carry how many resources have been
        /// checked and how many were found.
        /// </summary>
        public delegate void NewResourceHandler(object sender, NewResourceArgs e);

        // CLASS DEFINITION 

        public class NewResourceArgs : System.EventArgs
        {
            /// <summary>
            /// Number of resources handled so far, or 0 when the scan found none.
            /// </summary>
            private int l_nIndex;
            private int l_nTotalCount;

            public NewResourceArgs(int p_nIndex, int p_nCount)
            {
                l_nIndex = p_nIndex;
                l_nTotalCount = p_nCount;
            }

            public int CurrentIndex
            {
                set
                {
                    this.l_nIndex = value;
                }
                get
                {
                    return l_nIndex;
                }
            }
            public int TotalCount
            {
                set
                {
                    this.l_nTotalCount = value;
                }
                get
                {
                    return l_nTotalCount;
                }
            }
        }

        // I F A C E  BEGINS ------------
 
        public ScanResources(object acq, ArrayList p_InstrList)
        {            
            // Matching is by the exact full type name, so a type derived from one of the three
            // forms matches none of them, and then no owner and no list is set. Both scope forms
            // use m_TdsScopeList, while FileConnectivity uses m_ArbArrayList.
            System.Type tp_acq_type = acq.GetType();
            string strType = "";
            
            strType = tp_acq_type.ToString();

            if(strType.Equals("WaveExpress.ScopeAcquistion"))
            {
                m_acq = (ScopeAcquistion)acq;
                m_TdsScopeList = p_InstrList;
            }

            else if (strType.Equals("WaveExpress.ScopeAcqSheet"))
            {
                m_AcqWiz = (ScopeAcqSheet)acq;
                m_TdsScopeList = p_InstrList;
            }

            else if (strType.Equals("WaveExpress.FileConnectivity"))
            {
                m_FTC = (FileConnectivity)acq;
                m_ArbArrayList = p_InstrList;
            }

        }

        /// <summary>
        ///  Scan  For Scopes.
        /// </summary>
        public void UpdateResList() 
        {
            // bEnable is the value passed to the form's cursor delegate. It is true while the scan
            // runs and false once a matched scope is handled, after the loop, or when an exception
            // is caught.
            bool bEnable = true;
            int i = 0;
            int totalRes = 0;
            int index = 0;
            string ResourceString = "";
            string InstrString = "";
            bool bCallSuccess;
            bool bMatched;
            long ModelNumber = 0;
            string sIdString = "";
            int nScanIncrement = 0; // increment counting    
            string sBusType;
            int nChannels;
            string sBandwidth;
            long nMaxRecLen;

            try
            {
                // The cursor delegate runs only while the acquisition form is visible. Invoke runs
                // it on the form's own thread and waits for it to finish.
                if (m_acq != null)
                {
                    if (this.m_acq.Visible)
                        this.m_acq.Invoke(this.m_acq.m_SAUpdateCursorDelegate, new object[] { bEnable });
                }
                
                // A fresh ScopeVisa supplies the list of resource strings, and each of them is
                // tried in turn below.
                tempScope = new ArbConnect.ScopeVisa();
                ArrayList resList = new ArrayList();
                tempScope.GetResList1(ref resList );

                totalRes = resList.Count;
                m_TotRes = totalRes;

                // index records whether the list held entries before cleaning, and cleaning keeps
                // only the connected entries. With a nonzero index every kept scope goes through
                // VerifyAndAddRes1, so a scope already listed is not added twice. With zero the
                // list started empty and AddAllRes1 appends directly.
                index = this.m_TdsScopeList.Count;
                if (index>0)
                    CleanScopeList();

                // The tree view refresh is used when m_acq is set, otherwise the wizard's list
                // update. If neither owner is set, no refresh is invoked below.
                if (m_acq != null)
                    add = new AddRes(m_acq.FillInstrListTreeView1);
                else if (m_AcqWiz != null)
                    add = new AddRes(m_AcqWiz.UpdateTdsList);

                // With no resources, one progress event with index 0 and total 0 is sent and the
                // loop below does not run.
                if (totalRes == 0)
                {
                    FireNewResourceEvent(0);	//Updates the progress bar in the Scope acquisition class
                    if (m_acq != null)
                    {
                        if (this.m_acq.Visible)
                        {
                            bEnable = false; ;
                            this.m_acq.Invoke(m_acq.m_SAUpdateCursorDelegate, new object[] { bEnable });
                        }
                    }
                }


                for (i = 0; i < totalRes; ++i)
                {
                    InstrString = System.Convert.ToString(resList[i]);
                    bCallSuccess = tempScope.Connect(InstrString);
                    // Yields the rest of the time slice so other ready threads can run between the
                    // instrument calls.
                    Thread.Sleep(0);

                    if (bCallSuccess)
                    {
                        sIdString = tempScope.Identify();
                        Thread.Sleep(0);

                        // Only scopes accepted by MatchScopes are initialized and checked further.
                        // Every connected resource is still disconnected below.
                        bMatched = tempScope.MatchScopes();

                        if (bMatched)
                        {
                            tempScope.InitConnectedScope();

                            // Only models from 200 to 299, 1001 to 7999 or 60001 to 79999 pass.
                            // For example, a model of 5034 is kept, while 1000, 8000 and 80000
                            // fall just outside.
                            ModelNumber = tempScope.GetModelNum(sIdString);
                            // We only look for high end scopes.
                            if ((ModelNumber >= 200 && ModelNumber < 300 ) || ((ModelNumber >1000 && ModelNumber <8000) || (ModelNumber  > 60000 && ModelNumber < 80000 )) )
                            {
                                // The add methods split this key back at the first ';', so the
                                // resource string becomes the interface and the whole identify
                                // reply becomes the instrument name.
                                ResourceString = InstrString + ";" + sIdString;     // Interface:Identify string for Scope in Scope class
                                sBusType = tempScope.GetBusType();
                                nChannels = tempScope.GetChannelNumbers();
                                nMaxRecLen = tempScope.GetMaxRecLen();
                                sBandwidth = tempScope.GetBandWidth();

                                // The list was empty before the scan, so the scope is appended
                                // without any comparison.
                                if (index == 0)
                                {
                                    m_strDescriptor = tempScope.GetDescriptor(sBusType);
                                    AddAllRes1(ref ResourceString, sBusType, nChannels, sBandwidth, nMaxRecLen);
                                    if (m_acq != null)
                                    {
                                        if (this.m_acq.Visible)
                                            this.m_acq.Invoke(add);
                                    }
                                    else if (m_AcqWiz != null)
                                    {
                                        // The wizard is invoked without the visibility check used
                                        // for m_acq.
                                        this.m_AcqWiz.Invoke(add);
                                    }
                                }
                                else
                                {
                                    m_strDescriptor = tempScope.GetDescriptor(sBusType);
                                    // A false result means the same name is already listed on this
                                    // interface, so no refresh is needed.
                                    bMatched = VerifyAndAddRes1(ref ResourceString, sBusType, nChannels, sBandwidth, nMaxRecLen);
                                    // if scope is listed from a previous iteration check to see if the scope has been updated
                                    if (bMatched)
                                    {
                                        if (m_acq != null)
                                        {
                                            if (this.m_acq.Visible)
                                                this.m_acq.Invoke(add);
                                        }
                                        else if (m_AcqWiz != null)
                                        {
                                            this.m_AcqWiz.Invoke(add);
                                        }
                                    }
                                }

                                bEnable = false;
                                if (m_acq != null)
                                {
                                    if (this.m_acq.Visible)
                                        this.m_acq.Invoke(this.m_acq.m_SAUpdateCursorDelegate, new object[] { bEnable });
                                }
                                Thread.Sleep(0);
                            }
                        }
                        
                        //Now cleanup what we found. The disposal of the object should do this for us but in this
                        //case we have to force the disconection to cleanup.

                        if (tempScope.IsConnected())
                            tempScope.Disconnect(InstrString);	

                        Thread.Sleep(0);

                    }
                    
                    // Counts every resource tried, matched or not, so the last progress event
                    // carries an index equal to m_TotRes.
                    nScanIncrement++;
                    FireNewResourceEvent(nScanIncrement);	//Updates the progress bar in the Acquisition class

                } // END [FOR]
                

                bEnable = false;
                if (m_acq != null)
                {
                    if (this.m_acq.Visible)
                        this.m_acq.Invoke(this.m_acq.m_SAUpdateCursorDelegate, new object[] { bEnable });
                }
                

            } // END [TRY]

            catch
            {
                bEnable = false;
                if (m_acq != null)
                {
                    if (this.m_acq.Visible)
                        this.m_acq.Invoke(this.m_acq.m_SAUpdateCursorDelegate, new object[] { bEnable });
                }
               
                // The catch takes every exception. If an abort was requested on this thread,
                // ResetAbort cancels it, so the method returns normally instead of the abort being
                // raised again when the catch ends.
                if ((Thread.CurrentThread.ThreadState & System.Threading.ThreadState.AbortRequested) != 0)
                    Thread.ResetAbort();
            }
        } // END [UpdateResList Method]

        /// <summary>
        /// Runs the same scan as UpdateResList for waveform generators, using m_ArbArrayList and
        /// the m_FTC form. It keeps an instrument whose identify reply starts with AWG or AFG, or
        /// an MDO3 or MDO4 whose configuration query reports ARB support. Progress is reported as i
        /// + 1 after each resource, including skipped ones.
        /// </summary>
        public void UpdateArbResList () 
        {
            bool bEnable = true;
            int i = 0;
            int totalRes = 0;
            int index = 0;
            string ResourceString = "";
            string InstrString = "";
            string IDString = "";
            bool bCallSuccess;
            bool bMatched;
            string sBusType = "";
            uint nBusType = 0;
            uint BusRetVal = m_nFail;
            byte[] bResString = new byte[m_nRES_LEN];
            bool bSupported = false;

            ArbConnect.ArbVisa tempAWG = new ArbConnect.ArbVisa();
            
            try
            {
                if (m_FTC != null)
                {
                    if (this.m_FTC.Visible)
                        this.m_FTC.Invoke(this.m_FTC.m_FTUpdateCursorDelegate, new object[] { bEnable });
                }
                
                ArrayList resList = new ArrayList();
                // nBusType is returned by the resource listing and passed to every later call for
                // each resource.
                tempAWG.GetResList1(resList, ref nBusType);

                totalRes = resList.Count;
                m_TotRes = totalRes;
                
                index = this.m_ArbArrayList.Count;
                if (index > 0)
                    CleanArbList();

                if (m_FTC != null)
                    add = new AddRes(m_FTC.FillInstrListTreeView1);

                if (totalRes == 0)
                {
                    if (m_FTC != null )
                    {
                        if (this.m_FTC.Visible)
                        {
                            bEnable = false; 
                            this.m_FTC.Invoke(m_FTC.m_FTUpdateCursorDelegate, new object[] { bEnable });
                           
                        }
                    }

                    FireNewResourceEvent(0);	//Updates the progress bar in the Instrument class
                    // Returns after resetting the cursor and sending a single 0 progress event,
                    // skipping the loop and the final cursor reset.
                    return;
                }

                bResString = new byte[m_nRES_LEN];

                for (i = 0; i < totalRes; ++i)
                {
                    bSupported = false;
                    
                    // Waits 300 ms before querying each resource, so a scan of 5 resources spends
                    // at least 1.5 s sleeping.
                    Thread.Sleep(300);

                    InstrString =(string)resList[i];
                    // The instrument calls take the resource string as ASCII bytes rather than as
                    // a string.
                    bResString = System.Text.Encoding.ASCII.GetBytes((string)resList[i]);
                    bCallSuccess = tempAWG.Identity(nBusType, bResString, ref IDString);
                    Thread.Sleep(0);

                    if (bCallSuccess)
                    {
                        if (IDString.StartsWith("MDO3") || IDString.StartsWith("MDO4"))
                        {
                            // A failed configuration query counts as no ARB support. The MDO is
                            // then kept only if its reply also starts with AWG or AFG.
                            if (!tempAWG.GetConfiguration(nBusType, bResString, "ARB", ref bSupported))
                                bSupported = false;
                        }

                        if (IDString.StartsWith("AWG") || IDString.StartsWith("AFG") || bSupported == true )
                        {
                            ResourceString = InstrString + ";" + IDString;		//Interface:Identify
                            BusRetVal = tempAWG.GetBusType_Temp(nBusType, bResString, ref sBusType);

                            // m_nSuccess keeps its default of 0, so only a return of 0 counts as
                            // success. Any other value skips adding this resource, and the scan
                            // goes on with the next one.
                            if (BusRetVal != m_nSuccess)
                            {
                                // Progress is reported here because continue skips the event at
                                // the end of the loop body.
                                FireNewResourceEvent(i + 1);
                                continue;
                            }

                            if (index == 0)
                            {
                                AddAllArbRes(ref ResourceString, sBusType);
                                if (m_FTC != null)
                                {
                                    if (this.m_FTC.Visible)
                                        this.m_FTC.Invoke(add);
                                }
                            }
                            else
                            {
                                // A false result means the same name is already listed on that
                                // interface or an exception occurred, and no refresh follows.
                                bMatched = VerifyAndAddArbRes(ref ResourceString, sBusType);
                                if (bMatched)
                                {
                                    if (m_FTC != null)
                                    {
                                        if (this.m_FTC.Visible)
                                            this.m_FTC.Invoke(add);
                                    }
                                }
                            }
                        }

                        // The cursor is reset after every resource that answered the identify
                        // call, whether or not it was kept.
                        bEnable = false;
                        if (m_FTC != null)
                        {
                            if (this.m_FTC.Visible)
                                this.m_FTC.Invoke(this.m_FTC.m_FTUpdateCursorDelegate, new object[] { bEnable });
                        }
                    }
                    FireNewResourceEvent(i + 1);	//Updates the progress bar in the Instrument class
                    
                } // END [FOR]
                bEnable = false;
                if (m_FTC != null )
                {
                    if (this.m_FTC.Visible)
                        this.m_FTC.Invoke(this.m_FTC.m_FTUpdateCursorDelegate, new object[] { bEnable });
                }
                Thread.Sleep(0);
            } // END [TRY]

            catch
            {
                bEnable = false;
                if (m_FTC != null )
                {
                    if (this.m_FTC.Visible)
                        this.m_FTC.Invoke(this.m_FTC.m_FTUpdateCursorDelegate, new object[] { bEnable });
                }
		        // Same abort handling as in UpdateResList.
		        if ((Thread.CurrentThread.ThreadState & System.Threading.ThreadState.AbortRequested) != 0)
		            Thread.ResetAbort();
            }
        } // END [Update Method]

        /// <summary>
        /// Builds a string one char per byte, up to the first zero byte or the end of the array, so
        /// {0x41, 0x42, 0, 0x43} gives "AB". If an exception occurs, a trace line is written and
        /// p_str keeps its old value.
        /// </summary>
        private void ConvertByteArrayToString(ref string p_str, byte[] p_bytearray)
        {
            string tempStr = "";		//Temporary string holder
            int i;						//Aux variable
            int len = p_bytearray.GetLength(0);
            try
            {
               for (i = 0; i < len; ++i)
                {   
                    if (p_bytearray [i] == 0 )
                        break;
                    tempStr += Convert.ToChar(p_bytearray[i]);
                }
                p_str = tempStr;	
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("ConvertByteArrayToString exception in Scanresources.cs");
            }
        }

        public uint ResCount
        {
            get
            {
                return l_TotResCount;
            }
        }

        /// <summary>
        /// Puts the given index and the current m_TotRes into new args. NewResourceEvent is raised
        /// only when a listener is attached, and listeners run on the calling thread.
        /// </summary>
        public void FireNewResourceEvent(int p_nIndex)
        {
            int tempIndex = p_nIndex;
            int tempTot = m_TotRes;

            NewResourceArgs args = new NewResourceArgs(tempIndex, tempTot);


            if (NewResourceEvent != null)
            {
                NewResourceEvent(this, args);
            }
        } // method FireNewResourceEvent


        /// <summary>
        /// Splits p_str at the first ';' into interface and name, then checks every listed entry on
        /// the same interface. An equal name returns false and adds nothing. An entry with a
        /// different name is disconnected if connected and removed. When no equal name is found, a
        /// new unconnected entry is added and true is returned.
        /// </summary>
        public bool VerifyAndAddRes1( ref string p_str, string sBusType, int nChannels, string sBandwidth, long nMaxRecLen)
        {
            string l_strTemp = string.Empty;
            string tempInterface = string.Empty;
            string tempInstr = string.Empty;
            int colonLoc = 0;
            bool l_bMatched = false;
            int totalEntries = 0;
            char[] delimiter = { ' ' };
            ElmeVel.CONNECTEDTDS_DETAILS l_Tds;

            totalEntries = this.m_TdsScopeList.Count;
            l_strTemp = p_str;
            colonLoc = l_strTemp.IndexOf(";");
            tempInstr = l_strTemp.Substring(colonLoc + 1, l_strTemp.Length - colonLoc-1);
            tempInterface = l_strTemp.Substring(0, colonLoc);

            string sTemp;
            string sTemp2;

            for (int i = 0; i < totalEntries; ++i)
            {
                l_Tds = (ElmeVel.CONNECTEDTDS_DETAILS)m_TdsScopeList[i];

                // A friendly-name suffix is cut before comparing. "X   [Lab]" becomes "X" once the
                // part from the character before '[' is dropped and trailing spaces are trimmed.
                // Because IndexOf must be above 0, a name starting with '[' is compared whole.
                if (l_Tds.m_strInstrName.IndexOf("[") > 0)
                {
                    sTemp = l_Tds.m_strInstrName.Substring(0, l_Tds.m_strInstrName.IndexOf("[") - 1);
                }
                else
                {
                    sTemp = l_Tds.m_strInstrName;
                }
                if (l_Tds.m_strInterface.Equals(tempInterface))
                {
                    sTemp2 = sTemp.TrimEnd(delimiter);

                    if (sTemp2 == tempInstr)
                    {
                        return l_bMatched;
                    }
                    else
                    {
                        if (l_Tds.m_bConnected == true)
                            l_Tds.Scope.Disconnect(l_Tds.m_strInterface);
                        this.m_TdsScopeList.Remove(l_Tds);
                        // Keeps the loop bound equal to the count of the shortened list.
                        totalEntries = totalEntries - 1;
                    }
                }
            }

            //Fill in the entry and add.
            m_Tds.m_strInterface = l_strTemp.Substring(0, colonLoc);
            tempInstr = l_strTemp.Substring(colonLoc + 1, l_strTemp.Length - colonLoc-1);
            m_Tds.m_strInterface = l_strTemp.Substring(0, colonLoc); 
            // With a friendly name, the instrument name gets it in brackets after three spaces,
            // which is the form the loop above strips, and the scope's descriptor is stored.
            // Without one, the interface string serves as the descriptor.
            string strFriendlyName = GetFriendlyName(m_Tds.m_strInterface);
            
            if (strFriendlyName == "")
            {
                m_Tds.m_strInstrName = tempInstr;
            }
            else
            {
                m_Tds.m_strInstrName = tempInstr + "   [" + strFriendlyName + "]";
            }
            

            if (strFriendlyName == "")
                m_Tds.m_strDescriptor = m_Tds.m_strInterface;
            else
                m_Tds.m_strDescriptor = this.m_strDescriptor;

            m_Tds.m_bConnected = false;
            m_Tds.m_BandWidth = sBandwidth;
            m_Tds.m_BusName = sBusType;
            m_Tds.m_nCh = nChannels;
            m_Tds.m_MaxRecLen = nMaxRecLen;
            // A new entry is only listed: Scope stays null and m_bConnected is false until
            // something else connects it.
            m_Tds.Scope = null;

            this.m_TdsScopeList.Add(m_Tds);
            l_bMatched = true;
            Thread.Sleep(0);


            return l_bMatched;
        }

        /// <summary>
        /// Runs the same check for the waveform generator list. Stored names are compared both bare
        /// and with the bracketed friendly name of the interface appended. Entries are removed
        /// without being disconnected, and any exception is traced and returns false.
        /// </summary>
        public bool VerifyAndAddArbRes(ref string p_str, string sBusType)
        {
            string l_strTemp = string.Empty;
            string tempInterface = string.Empty;
            string tempInstr = string.Empty;
            int colonLoc = 0;
            bool l_bMatched = false;
            int totalEntries = 0;
            ARBLIST_DETAILS l_structArb;

            try
            {
                totalEntries = this.m_ArbArrayList.Count;
                l_strTemp = p_str;
                colonLoc = l_strTemp.IndexOf(";");
                tempInstr = l_strTemp.Substring(colonLoc + 1, l_strTemp.Length - colonLoc - 1);
                tempInterface = l_strTemp.Substring(0, colonLoc);

                for (int i = 0; i < totalEntries; ++i)
                {
                    l_structArb = (ARBLIST_DETAILS)m_ArbArrayList[i];
                    if (l_structArb.l_strInterfaceName == tempInterface)
                    {
                        if (l_structArb.l_strInstrName == tempInstr || l_structArb.l_strInstrName == tempInstr + "   [" + GetFriendlyName(tempInterface) + "]")
                        {
                            return l_bMatched;
                        }
                        else
                        {
                            this.m_ArbArrayList.Remove(l_structArb);
                            totalEntries = totalEntries - 1;
                        }

                    }
                }

                //Fill in the entry and add.
                m_structArb.l_strInterfaceName = l_strTemp.Substring(0, colonLoc);
                tempInstr = l_strTemp.Substring(colonLoc + 1, l_strTemp.Length - colonLoc - 1);
                string strFriendlyName = GetFriendlyName(m_structArb.l_strInterfaceName);

                if( strFriendlyName == "") 
                {
                    m_structArb.l_strInstrName = tempInstr;
                }
                else
                {
                    m_structArb.l_strInstrName = tempInstr + "   [" + strFriendlyName + "]"; 
                }


                m_structArb.l_bConnected = false;
                m_structArb.l_strBusName = sBusType;


                // Reached only when no entry on the interface had the same name.
                this.m_ArbArrayList.Add(m_structArb);
                l_bMatched = true;
                Thread.Sleep(0);
            }

            catch
            {
                System.Diagnostics.Trace.WriteLine("VerifyAndAddArbRes Exception in Scanresources.cs");
                l_bMatched = false;
            }
            return l_bMatched;
        }

        /// <summary>
        /// Builds and appends a scope entry the same way VerifyAndAddRes1 does, but without
        /// comparing against existing entries. UpdateResList uses it when the list was empty before
        /// the scan.
        /// </summary>
        public void AddAllRes1(ref string p_str, string sBusType, int nChannels, string sBandwidth, long nMaxRecLen)
        {
            string l_strTemp = string.Empty;
            string tempInstr = string.Empty;
            int colonLoc = 0;

            l_strTemp = p_str;
            colonLoc = l_strTemp.IndexOf(";");
            tempInstr = l_strTemp.Substring(colonLoc + 1, l_strTemp.Length - colonLoc - 1);
            m_Tds.m_strInterface = l_strTemp.Substring(0, colonLoc);

             string strFriendlyName = GetFriendlyName(m_Tds.m_strInterface);

            if( strFriendlyName == "") 
            {
                m_Tds.m_strInstrName = tempInstr;
            }
            else
            {
                m_Tds.m_strInstrName = tempInstr + "   [" + strFriendlyName + "]"; 
            }
           

            if( strFriendlyName == "" )
                m_Tds.m_strDescriptor = m_Tds.m_strInterface;
            else
                m_Tds.m_strDescriptor = this.m_strDescriptor;

            m_Tds.m_bConnected = false;
            m_Tds.m_BandWidth = sBandwidth;
            m_Tds.m_BusName = sBusType;
            m_Tds.m_nCh = nChannels;
            m_Tds.m_MaxRecLen = nMaxRecLen;
            m_Tds.Scope = null;
            this.m_TdsScopeList.Add(m_Tds);
            Thread.Sleep(0);
        }

        /// <summary>
        /// Builds and appends a generator entry without comparing against existing ones. Any
        /// exception is traced and the entry is not added.
        /// </summary>
        public void AddAllArbRes(ref string p_str, string sBusType)
        {
            string l_strTemp = string.Empty;
            string tempInstr = string.Empty;
            int colonLoc = 0;

            try
            {
                l_strTemp = p_str;
                colonLoc = l_strTemp.IndexOf(";");
                tempInstr = l_strTemp.Substring(colonLoc + 1, l_strTemp.Length - colonLoc - 1);
                m_structArb.l_strInterfaceName = l_strTemp.Substring(0, colonLoc);

                string strFriendlyName = GetFriendlyName(m_structArb.l_strInterfaceName);

                if (strFriendlyName == "")
                {
                    m_structArb.l_strInstrName = tempInstr;
                }
                else
                {
                    m_structArb.l_strInstrName = tempInstr + "   [" + strFriendlyName + "]";
                }

                m_structArb.l_bConnected = false;
                m_structArb.l_strBusName = sBusType;

                this.m_ArbArrayList.Add(m_structArb);
                Thread.Sleep(0);
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("AddAllArbRes exception in ScanResources");
            }

        }
        /// <summary>
        /// Removes every entry not marked connected. After each removal i is set to -1, so the loop
        /// restarts at 0 on the shorter list. With [connected, free, free], the first pass removes
        /// index 1, the next pass removes the other free entry, and only the connected entry is
        /// left.
        /// </summary>
        public void CleanArbList()
        {
            ARBLIST_DETAILS p_structArb;
            int Total = 0;

            try
            {
                Total = this.m_ArbArrayList.Count;
                for (int i = 0; i < Total; ++i)
                {
                    p_structArb = (ARBLIST_DETAILS)m_ArbArrayList[i];
                    if (p_structArb.l_bConnected == false)
                    {
                        this.m_ArbArrayList.Remove(p_structArb);
                        i = -1;
                        Total = Total - 1;
                    }
                    Thread.Sleep(0);

                }
            }

            catch
            {
                System.Diagnostics.Trace.WriteLine("CleanArbList exception in ScanResources");
                Thread.ResetAbort();
            }
        }

        /// <summary>
        /// Uses the same restart-after-removal loop as CleanArbList for the scope list, without a
        /// try block, so its exceptions reach the caller's catch.
        /// </summary>
        public void CleanScopeList()
        {
            ElmeVel.CONNECTEDTDS_DETAILS m_structTds;
            int Total = 0;
            Total = this.m_TdsScopeList.Count;
            for (int i = 0; i < Total; ++i)
            {
                m_structTds  = (ElmeVel.CONNECTEDTDS_DETAILS)m_TdsScopeList[i];
                if (m_structTds.m_bConnected == false)
                {
                    this.m_TdsScopeList.Remove(m_structTds);
                    i = -1;
                    Total = Total - 1;
                    Thread.Sleep(0);
                }
            }
        }

        /// <summary>
        /// Returns the interface string itself when it has no ':', and an empty string whenever it
        /// has one, since the "::" test also leaves friendly empty. "GPIB0::1::INSTR" gives "",
        /// while "Bench1" gives "Bench1".
        /// </summary>
        private string GetFriendlyName(string p_strInterface)
        {
            string temp = p_strInterface;
            string friendly = "";
            int num = 0;
        
            num = temp.IndexOf(":");
            if (num >= 0)
            {
                if (temp.Substring(num, 2).Equals("::"))
                    friendly = "";
            }
            else
            {
                friendly = temp;
            }
           

            return friendly;
        }  

    }  // END [Class ScanResources]
}
