/*
 * Pushes values from the AWG and AFG control panels to the connected instrument object m_ObjInstr,
 * and handles the toolbar, drag, double-click and form-load events of the file-transfer form. Most
 * setters share one path: they return while m_bAutomaticUpdateFlag is set, validate the control
 * text against m_strInstrName, cut the text at its last newline, resolve the channel with
 * GetChannelSelected, and call the matching m_ObjInstr setter. Exceptions are written to Trace and
 * swallowed. The two Apply handlers call these setters in a fixed order. Instrument refreshes save
 * m_ObjInstr before rebuilding the instrument tree and restore it afterwards.
 */
using System;
using System.Windows.Forms;
using ArbConnect;
using System.Threading;
using System.Diagnostics;
using PreviewComponent;
using System.IO;


namespace WaveExpress
{
	/// <summary>
	/// File transfer from PF to instrument
	/// </summary>
	public partial class FileConnectivity : System.Windows.Forms.Form, IMessageFilter
	{
		/// <summary>
		/// Maps a few display names to the names the instrument setter receives: "EDIT" becomes
		/// "EMEM", "Sine" becomes "Sinusoid", "Noise" becomes "PRNoise", and "Exp Rise" and "Exp
		/// Decay" become "ERise" and "EDecay". Any other name is sent unchanged.
		/// </summary>
		void SetAFGFunction()
		{
			String sFunction = string.Empty;

			try
			{
				// While m_bAutomaticUpdateFlag is true, nothing is sent to the instrument and the
				// method ends quietly.
				if (m_bAutomaticUpdateFlag == true)
				{
					return;
				}
				bool flag = Validate(FunctionComboBox.Text, m_strInstrName);
				if (flag == true)
				{
					sFunction = FunctionComboBox.Text;

					if (sFunction == "")
					{
						return;
					}

					// Text from the last newline onward is dropped, so "Sine\nx" becomes "Sine".
					// Text with no newline is kept whole.
					int i = sFunction.LastIndexOf('\n');
					if (i != -1)
					{
						sFunction = sFunction.Substring(0, i);
					}

					short nCh = GetChannelSelected();
					if (m_ObjInstr == null)
					{
						return;
					}
					// Each match must be exact, so "sine" or "EDIT " would pass through unmapped.
					if (sFunction.CompareTo("EDIT") == 0)
					{
						sFunction = "EMEM";
					}

					if (sFunction.CompareTo("Sine") == 0)
					{
						sFunction = ("Sinusoid");
					}
					if (sFunction.CompareTo("Noise") == 0)
					{
						sFunction = ("PRNoise");
					}
					if (sFunction.CompareTo("Exp Rise") == 0)
					{
						sFunction = ("ERise");
					}
					if (sFunction.CompareTo("Exp Decay") == 0)
					{
						sFunction = ("EDecay");
					}

					flag = m_ObjInstr.SetAFGFunction(nCh, sFunction);

				}
			}
			catch
			{
				Trace.WriteLine("FileConnectivity Exception in SetAFGFunction()");
			}
		}
		/// <summary>
		/// Sends the phase as the text typed in the control, after trimming at the last newline. No
		/// numeric conversion or range check happens here beyond Validate.
		/// </summary>
		void SetAFGPhase()
		{
			try
			{
				if (m_bAutomaticUpdateFlag == true)
				{
					return;
				}
				bool flag = Validate(PhasedomainUpDown.Text, m_strInstrName);
				if (flag == true)
				{
					String sPhase;

					sPhase = PhasedomainUpDown.Text;

					if (sPhase == "")
					{
						return;
					}

					int i = sPhase.LastIndexOf('\n');
					if (i != -1)
					{
						sPhase = sPhase.Substring(0, i);
					}

					short nCh = GetChannelSelected();
					if (m_ObjInstr == null)
					{
						return;
					}
					// The channel comes from GetChannelSelected, not from the AFG channel combo
					// box directly.
					flag = m_ObjInstr.SetAFGPhase(nCh, sPhase);
					return;
				}
				return;
			}
			catch
			{
				Trace.WriteLine("FileConnectivity Exception in SetAFGPhase()");
			}
		}
		/// <summary>
		/// Sends the operating-mode combo box text unchanged, apart from trimming at the last
		/// newline, to SetAFGOperatingMode for the selected channel.
		/// </summary>
		void SetAFGOprtgMode()
		{
			try
			{
				if (m_bAutomaticUpdateFlag == true)
				{
					return;
				}
				bool flag = Validate(VoltagedomainUpDown.Text, m_strInstrName);
				if (flag == true)
				{
					String sOperatingMode;
					sOperatingMode = OprtgModeComboBox.Text;

					if (sOperatingMode == "")
					{
						return;
					}

					int i = sOperatingMode.LastIndexOf('\n');
					if (i != -1)
					{
						sOperatingMode = sOperatingMode.Substring(0, i);
					}

					short nCh = GetChannelSelected();
					if (m_ObjInstr == null)
					{
						return;
					}
					flag = m_ObjInstr.SetAFGOperatingMode(nCh, sOperatingMode);
				}
			}
			catch
			{
				Trace.WriteLine("FileConnectivity Exception in SetAFGOprtgMode()");
			}
		}
		/// <summary>
		/// Reads the AFG or the AWG amplitude control, depending on m_bAFGFlag. It converts that
		/// text through SetVoltageValue and sends the resulting m_dbVoltage as text to
		/// m_ObjInstr.SetVoltage for the selected channel.
		/// </summary>
		void SetVoltage()
		{
			try
			{
				if (m_bAutomaticUpdateFlag == true)
				{
					return;
				}
				bool bRet = false;
				String bText;
				short nCh;
				if (m_ObjInstr == null)
				{
					return;
				}

				// If the instrument object carries no name, the method returns before any
				// validation or conversion.
				string strInstr = m_ObjInstr.m_strInstrName;
				if (strInstr == null)
				{
					return;
				}

				bRet = Validate(VoltagedomainUpDown.Text, m_strInstrName);
				if (bRet == true)
				{
					// m_bAFGFlag chooses the AFG panel's amplitude control. Otherwise the AWG
					// control is used.
					if (m_bAFGFlag != true)
					{
						bText = VoltagedomainUpDown.Text;
					}
					else
					{
						bText = AFGVoltagedomainUpDown.Text;
					}

					if (bText == "")
					{
						return;
					}
					int i = bText.LastIndexOf('\n');
					if (i != -1)
					{
						bText = bText.Substring(0, i);
					}
					string strVoltage = bText;
					string strError = null;

					// Convert and scale voltage string to value for querying instrument
					SetVoltageValue(strVoltage, out strError);

					// The instrument receives m_dbVoltage formatted with ToString, read right
					// after the SetVoltageValue call, rather than the text the user typed.
					bText = m_dbVoltage.ToString();
					nCh = GetChannelSelected();
					if (m_ObjInstr == null)
					{
						return;
					}
					bRet = m_ObjInstr.SetVoltage(bText, nCh);
				}
			}
			catch
			{
				Trace.WriteLine("FileConnectivity Exception in SetVoltage() Error-Failed to set the voltage in the  voltage text box");
			}
		}
		/// <summary>
		/// Follows the same shape as SetVoltage for the offset. It picks the AFG or AWG offset
		/// control by m_bAFGFlag, converts through SetOffsetValue, and sends m_dbVOffset as text to
		/// m_ObjInstr.SetOffset.
		/// </summary>
		void SetOffset()
		{
			try
			{
				if (m_bAutomaticUpdateFlag == true)
				{
					return;
				}
				bool bRet = false;
				string sText = string.Empty;
				short nCh = 0;
				if (m_ObjInstr == null)
				{
					return;
				}

				string strInstr = m_ObjInstr.m_strInstrName;
				if (strInstr == null)
				{
					return;
				}

				bRet = Validate(VOffsetdomainUpDown.Text, m_strInstrName);
				if (bRet == true)
				{
					if (m_bAFGFlag != true)
					{
						sText = VOffsetdomainUpDown.Text;
					}
					else
					{
						sText = AFGVOffsetdomainUpDown.Text;
					}
					if (sText == "")
					{
						return;
					}
					int i = sText.LastIndexOf('\n');
					if (i != -1)
					{
						sText = sText.Substring(0, i);
					}

					string strOffset = sText;
					string strError = null;

					SetOffsetValue(strOffset, out strError);

					// The value sent is the m_dbVOffset field, formatted with ToString, read after
					// SetOffsetValue runs.
					sText = m_dbVOffset.ToString();
					nCh = GetChannelSelected();
					if (m_ObjInstr == null)
					{
						return;
					}
					bRet = m_ObjInstr.SetOffset(sText, nCh);
				}
			}
			catch
			{
				Trace.WriteLine("FileConnectivity Exception in SetOffset()");
			}
		}
		/// <summary>
		/// In AWG mode (m_bAFGFlag false), a channel is opened only when a file is loaded on it. If
		/// the file query fails or returns an empty name, OnOffCheckBox is cleared and OpenChannel
		/// is never called. In AFG mode the channel is opened straight away.
		/// </summary>
		void EnableCH(short p_nCh)
		{
			bool bRet = false;
			try
			{
				if (m_ObjInstr == null)
				{
					return;
				}
				string strFile = "";
				if (m_bAFGFlag == false)
				{
					bRet = m_ObjInstr.GetCurrentFile(p_nCh, ref strFile);
					if (bRet == false)
					{
						// Clearing a checked box raises OnOffCheckBox_CheckedChanged again, which
						// then takes its DisableCH branch for the channel.
						OnOffCheckBox.Checked = false;
						return;
					}
					if (strFile == "")
					{
						MessageBox.Show("1611 : No waveform/sequence file is loaded", "AWG/AFG File Transfer and Control");
						OnOffCheckBox.Checked = false;
						return;
					}
				}
				bRet = m_ObjInstr.OpenChannel(p_nCh);
			}
			catch
			{
				Trace.WriteLine("Exception in EnableCH() in FileConnectivity.cs", "AWG/AFG File Transfer and Control");
			}
		}
		/// <summary>
		/// Returns CloseChannel's result. It returns false when there is no instrument object or
		/// when the call throws.
		/// </summary>
		bool DisableCH(short p_nCh)
		{
			bool bRet = false;
			try
			{
				if (m_ObjInstr == null)
				{
					return false;
				}
				bRet = m_ObjInstr.CloseChannel(p_nCh);
				return bRet;
			}
			catch
			{
				Trace.WriteLine("Exception in DisbleCH() in FileConnectivity.cs", "AWG/AFG File Transfer and Control");
				return bRet;
			}
		}
		/// <summary>
		/// In AWG mode, it first requires a loaded file. With an empty file name, it disables
		/// OnOffCheckBox instead of clearing it. It then queries the channel state and opens or
		/// closes the channel to match OnOffCheckBox. When the box is checked in AWG mode,
		/// OpenChannel is reached at both call sites.
		/// </summary>
		void EnableDisableCH(short p_nCh)
		{
			bool bRet = false;
			try
			{
				if (m_ObjInstr == null)
				{
					return;
				}
				string strFile = "";
				if (m_bAFGFlag != true)
				{
					bRet = m_ObjInstr.GetCurrentFile(p_nCh, ref strFile);
					if (bRet != true)
					{
						return;
					}
					if (strFile == "")
					{
						MessageBox.Show("1611 : No waveform/sequence file is loaded", "AWG/AFG File Transfer and Control");
						OnOffCheckBox.Enabled = false;
						return;
					}
					if (OnOffCheckBox.Checked)
					{
						m_ObjInstr.OpenChannel(p_nCh);
					}
				}
				string strCH1Line = "";
				bRet = m_ObjInstr.GetChannelState(p_nCh, ref strCH1Line);
				// Only the first character of the state reply is parsed. For a reply such as
				// "1\n", "1" converts without error. A reply starting with a non-digit throws, the
				// catch logs it, and the open or close below does not run.
				if (strCH1Line.Length >= 1)
				{
					strCH1Line = strCH1Line.Substring(0, 1);
					Convert.ToInt32(strCH1Line);
				}
				if (OnOffCheckBox.Checked)
				{
					m_ObjInstr.OpenChannel(p_nCh);
				}
				else
				{
					m_ObjInstr.CloseChannel(p_nCh);
				}
			}
			catch
			{
				Trace.WriteLine("Error-Failed to enable/disable CH on the instrument", "AWG/AFG File Transfer and Control");
			}
		}
		/// <summary>
		/// Converts the marker 2 high text through SetVoltageValue and sends the double in
		/// m_dbVoltage to SetMarker2High. This overwrites the same m_dbVoltage that SetVoltage
		/// sends. That is harmless in AWGApplybutton_Click only because SetVoltage runs after the
		/// marker setters and recomputes the field from its own control.
		/// </summary>
		void SetMarker2HighVoltage()
		{
			try
			{
				if (m_bAutomaticUpdateFlag == true)
				{
					return;
				}
				bool bRet = Validate(Marker2HighdomainUpDown.Text, m_strInstrName);
				if (bRet == true)
				{
					String bText = Marker2HighdomainUpDown.Text;

					if (bText == "")
					{
						return;
					}
					int i = bText.LastIndexOf('\n');
					if (i != -1)
					{
						bText = bText.Substring(0, i);
					}

					string strVoltage = bText;
					string strError = null;

					// Convert and scale voltage string to value for querying instrument
					SetVoltageValue(strVoltage, out strError);

					double dfVal = m_dbVoltage;
					short nCh = GetChannelSelected();
					if (m_ObjInstr == null)
					{
						return;
					}
					bRet = m_ObjInstr.SetMarker2High(nCh, dfVal);
					return;
				}
				return;
			}
			catch
			{
				Trace.WriteLine("FileConnectivity Exception in Marker2HighTextBox_TextChanged Error-Failed to set the marker2 high voltage in the  marker2 high voltage text box");
			}
		}
		/// <summary>
		/// Applies the AWG panel in this order: filter, clock, the four marker levels (only when
		/// IsMarkerSupported accepts the instrument name), then amplitude and offset. The order
		/// keeps SetVoltage after the marker setters that reuse m_dbVoltage.
		/// </summary>
		private void AWGApplybutton_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (m_ObjInstr == null)
				{
					return;
				}
				// A non-default cursor marks another operation in progress, so the click is
				// ignored rather than queued.
				if (this.Cursor != Cursors.Default)
				{
					return;
				}
				this.SetFilter();
				this.SetClock();
				if (IsMarkerSupported(m_ObjInstr.m_strInstrName) == true)
				{
					this.SetMarker1HighVoltage();
					this.SetMarker1LowVoltage();
					this.SetMarker2HighVoltage();
					this.SetMarker2LowVoltage();
				}
				this.SetVoltage();
				this.SetOffset();
			}
			catch
			{
				Trace.WriteLine("FileConnectivity Exception in AWGApplybutton_Click()");
			}
		}
		
		/// <summary>
		/// Both bounds are inclusive. With low 0 and high 2, a value of 2 gives true and 2.01 gives
		/// false. A NaN value fails both comparisons and gives false.
		/// </summary>
		bool CheckRange(double p_nLow, double p_nHigh, double p_nMrk1HighV)
		{
			try
			{
				if ((p_nMrk1HighV <= p_nHigh) && (p_nMrk1HighV >= p_nLow))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch
			{
				Trace.WriteLine("CheckRange exception");
			}
			return false;
		}
		/// <summary>
		/// Accepts a difference from 0 up to and including the limit. With a limit of 1.5, 1.5
		/// passes and -0.1 fails.
		/// </summary>
		bool CheckDiffWithMarkrs(double p_nMaxDiffLimit, double p_sUserInputDiff)
		{
			try
			{
				if ((p_sUserInputDiff <= p_nMaxDiffLimit) && (p_sUserInputDiff >= 0))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch
			{
				Trace.WriteLine("CheckDiffWithMarkrs exception");
			}
			return false;
		}
		double GetInteger(string p_strControlVal)
		{
			string sGetInput = string.Empty;
			double dfValue = 0;

			int stringlength = 0;

			try
			{
				if (p_strControlVal == "")
				{
					return 0;
				}

				int nPos = p_strControlVal.IndexOf('m', 0);

				stringlength = p_strControlVal.Length;
				if (nPos != -1)
				{
					sGetInput = p_strControlVal.Substring(0, nPos);
				}
				else
				{
					sGetInput = p_strControlVal;
				}
				dfValue = Convert.ToDouble(sGetInput);

				if (nPos != -1)
				{
					dfValue = (0.001) * dfValue;
				}
				return dfValue;
			}
			catch (System.FormatException)
			{
				MessageBox.Show("This input format is invalid. Please enter a valid value");
			}
			catch (OverflowException)
			{
				Trace.WriteLine("This input range is out of range.");
			}
			catch
			{
				Trace.WriteLine("InstrumentControl exception in GetInteger()");
			}
			return dfValue;
		}
		private void dotNetBarMgr_ItemClick(object sender, System.EventArgs e)
		{
			// If the sender is not a BaseItem, oBaseItem is null and reading Name throws into the
			// catch, so the click does nothing.
			DevComponents.DotNetBar.BaseItem oBaseItem = sender as DevComponents.DotNetBar.BaseItem;
			DevComponents.DotNetBar.ButtonItem oButtonItem;
			TreeNode objNode = null;

			try
			{
				switch (oBaseItem.Name)
				{
					#region "tb_Filter"
					// Seeds a modal filter dialog with m_bWaveformSel and copies its selections
					// back after the dialog closes. It then refills the local file list for the
					// selected folder, if any, and the remote views.
					case "tb_Filter":
						{
							ConnectivityFilterSetup cFilterDialog = new ConnectivityFilterSetup();
							cFilterDialog.SetParent(this);
							cFilterDialog.SetFilterInfo(m_bWaveformSel);
							cFilterDialog.ShowDialog();
							m_bWaveformSel = cFilterDialog.m_bWaveformSel;

							objNode = m_objLocalDirTreeView.SelectedNode;
							if (objNode != null)
							{
								AddDirsAndFiles(m_objLocalDirTreeView.SelectedNode);
							}
							UpdateRemoteViews();
							oButtonItem = oBaseItem as DevComponents.DotNetBar.ButtonItem;
						}
						break;
					#endregion
					#region "tb_Filter_ON_OFF"
					case "tb_Filter_ON_OFF":
						{
							// Nine slots, matching indices 0 to 8 of m_bWaveformSel, which the
							// copy in and out relies on.
							bool[] oldBool = new bool[9];
							// Each click flips the filter state and swaps the button image between
							// index 1 (on) and index 2 (off).
							m_bFilterOn = !m_bFilterOn;
							oButtonItem = oBaseItem as DevComponents.DotNetBar.ButtonItem;
							if (m_bFilterOn)
							{
								oButtonItem.ImageIndex = 1;
							}
							else
							{
								oButtonItem.ImageIndex = 2;

								// Save waveform selections so filters toggle correctly
								m_bWaveformSel.CopyTo(oldBool, 0);

								// Set to "Only Valid Instrument Waveform files" filter state
								m_bWaveformSel[0] = false;
								m_bWaveformSel[1] = false;
								m_bWaveformSel[2] = false;
								m_bWaveformSel[3] = false;
								m_bWaveformSel[4] = false;
								m_bWaveformSel[5] = false;
								m_bWaveformSel[6] = false;
								m_bWaveformSel[7] = false;
								m_bWaveformSel[8] = true;
							}

							// Both views are rebuilt while the temporary selection is in force.
							// The restore below runs only after both have read it, so the user's
							// saved choices come back for the next toggle.
							AddDirsAndFiles(m_objLocalDirTreeView.SelectedNode);
							UpdateRemoteViews();

							// Reset change in waveform selections
							if (m_bFilterOn == false)
							{
								oldBool.CopyTo(m_bWaveformSel, 0);
							}
						}
						break; 
					#endregion
					#region "TOOL : Properties"
					case "tb_Properties":
						{
							DisplayInstrProperties();
						}
						break; 
					#endregion
					#region "TOOL : Connect"
					// Does nothing when no instrument node is selected or the interface is already
					// connected. Otherwise GetConnectType picks the route: 1 connects through
					// VISA, 2 through LAN, and 0 ends the handler.
					case "tb_Connect":
						{
							if (m_objInstTreeView.SelectedNode == null)
							{
								return;
							}
							string strInterfaceString = "";
							strInterfaceString = GetInterfaceStrg();
							object objInterfaceString = strInterfaceString;
							bool bConnected = IsInstrumentConnected((String)objInterfaceString);
							if (bConnected == false)
							{
								int nConnectType;
								nConnectType = GetConnectType((String)objInterfaceString);
								switch (nConnectType)
								{
									case 1:
										ConnectThruVisa();
										break;
									case 2:
										ConnectThruLan();
										break;
									case 0:
										return;
									default:
										break;
								}
							}
							return;
						} 
					#endregion
					#region "TOOL : Diconnect"
					// Mirrors tb_Connect. It acts only when the selected interface is connected,
					// disconnecting through VISA for type 1 or LAN for type 2.
					case "tb_Disconnect":
						{
							if (m_objInstTreeView.SelectedNode == null)
							{
								return;
							}
							string strInterfaceString = GetInterfaceStrg();
							object objInterfaceString = strInterfaceString;
							bool bConnected = IsInstrumentConnected((String)objInterfaceString);
							if (bConnected != false)
							{
								int nConnectType;
								nConnectType = GetConnectType((String)objInterfaceString);
								switch (nConnectType)
								{
									case 1:
										DisconnectVisa((String)objInterfaceString);
										break;
									case 2:
										DisconnectLan((String)objInterfaceString);
										break;
									case 0:
										return;
									default:
										break;
								}
							}
						}
						break; 
					#endregion
					#region "TOOL : Refresh"
					// Disables the Refresh button for the whole rescan. This branch re-enables it
					// only when the VISA check fails. Otherwise CatchNewResourceEvent re-enables
					// it once the scanner reports its last resource. DoEvents lets the form
					// repaint around the tree clear and the two-second UI-thread sleep, which
					// gives the background scan time to start filling the tree.
					case "tb_Refresh":
						{
							oBaseItem.Enabled = false;
							if (CheckVisa32dll() == false)
							{
								oBaseItem.Enabled = true;
								return;
							}
							System.Windows.Forms.Application.DoEvents();
							ClearInstrTree();
							RefreshList();
							Thread.Sleep(2000);
							System.Windows.Forms.Application.DoEvents();
							string strConnInterace = GetConnectedInterfaceName();
							String strIDN = "";
							if (strConnInterace.Length == 0)
							{
								break;
							}
							// A LAN connection is kept only if GetIDN returns 0 with a non-empty
							// reply, and is otherwise disconnected. A VISA connection is dropped
							// when its interface string no longer appears anywhere in the rebuilt
							// tree.
							if (GetClassName(m_ObjInstr) == "CArbEther")
							{
								uint nRes = m_ObjInstr.GetIDN(ref strIDN);
								if ((nRes == 0) && (strIDN != ""))
								{
									break;
								}
								else
								{
									DisconnectLan(strConnInterace);
									break;
								}
							}
							else
							{
								if (m_objInstTreeView.Nodes.Count > 0 && !IsNodePresent(m_objInstTreeView.Nodes[0], strConnInterace))
								{
									DisconnectVisa(strConnInterace);
								}
							}
						}
						break;
					#endregion
					#region "TOOL : Show/Hide Control"
					// Hiding clears both panels and the splitter. Showing reveals only the panel
					// for the current mode, and the splitter accompanies only the AWG panel.
					case "tb_Instr_Control":
						{
							m_bShowInstrumentControl = !m_bShowInstrumentControl;
							if (m_bShowInstrumentControl == false)
							{
								AWGInstControlPanel.Visible = false;
								splitter1.Visible = false;
								AFGInstControlPanel.Visible = false;
							}
							else
							{
								if (m_bAFGFlag)
								{
									AFGInstControlPanel.Visible = true;
								}
								else
								{
									AWGInstControlPanel.Visible = true;
									splitter1.Visible = true;
								}
							}
						}
						break;
					#endregion
					#region "TOOL : Help"
					case "tb_Help":
						{
							// A new ComboBox serves only as the parent control that Help.ShowHelp
							// requires. It is never added to the form.
							System.Windows.Forms.ComboBox cb = new ComboBox();
							System.Windows.Forms.Help.ShowHelp(cb, "ArbExpress.chm", "/Communicate_with_instruments/AWG_AFG_File_Transfer.htm");
							break;
						} 
					#endregion
					default:
						break;
				}
			}
			catch
			{
				Trace.WriteLine("dotNetBarMgr_ItemClick exception");
			}
		}
		/// <summary>
		/// Keeps the current connection across a tree rebuild. It saves m_ObjInstr and raises
		/// m_bLANConnetedFlag for a CArbEther connection while FillInstrumentTreeView runs. It then
		/// clears the flag, destroys the VISA object created for the fill, and restores m_ObjInstr.
		/// </summary>
		private void RefreshInstrumentList()
		{
			try
			{
				bool bConnected = false;
				if (m_ObjInstr != null)
				{
					Save_m_ObjInstr(m_ObjInstr);
					bConnected = true;
					if (GetClassName(m_ObjInstr) == "CArbEther")
					{
						m_bLANConnetedFlag = true;
					}
				}
				m_objInstTreeView.Nodes.Clear();
				CreateVisaObj();
				FillInstrumentTreeView();
				m_bLANConnetedFlag = false;
				DestroyVisaObj();
				if (bConnected == true)
				{
					Restore_m_ObjInstr(ref m_ObjInstr);
				}
			}
			catch
			{
				Trace.WriteLine("RefreshInstrumentList exception");
			}
		}
		/// <summary>
		/// Starts a background scan unless the thread in t is still alive. The scanner raises
		/// NewResourceEvent as it finds resources. After one second, the method copies the
		/// scanner's ResCount into m_nTotalResources, which later events may overwrite.
		/// </summary>
		private void RefreshList()
		{
			bool bConnected = false;
			try
			{
				if (m_ObjInstr != null)
				{
					Save_m_ObjInstr(m_ObjInstr);
					bConnected = true;
					if (GetClassName(m_ObjInstr) == "CArbEther")
					{
						m_bLANConnetedFlag = true;
					}
				}
				if (t != null && t.IsAlive == true)
				{
					return;
				}
				ScanResources oScanRes = new ScanResources(this, ArbList);
				oScanRes.NewResourceEvent += new ScanResources.NewResourceHandler(this.CatchNewResourceEvent);
				ThreadStart delg = new ThreadStart(oScanRes.UpdateArbResList);
				t = new Thread(delg);
				t.Name = "ArbScannerThread";
				t.IsBackground = true;
				// The scanner is a background thread, so it does not keep the process alive when
				// the form's application exits.
				t.Priority = ThreadPriority.Highest;
				t.Start();
				Thread.Sleep(1000);

				m_nTotalResources = oScanRes.ResCount;
				if (bConnected == true)
				{
					Restore_m_ObjInstr(ref m_ObjInstr);
				}
			}
			catch
			{
				t.Abort();
				t.Join();
				this.Cursor = Cursors.Arrow;
				Trace.WriteLine("RefreshList exception in Fileconnectivity");
			}
		}
		/// <summary>
		/// Tracks scan progress from each event. The Refresh button is enabled only when the
		/// reported index equals the total count, so it stays disabled at 2 of 3 and becomes
		/// enabled at 3 of 3.
		/// </summary>
		private void CatchNewResourceEvent(object sender, ScanResources.NewResourceArgs e)
		{
			try
			{
				m_CurrentResource = e.CurrentIndex;
				m_nTotalResources = (uint)e.TotalCount;
				if (m_nTotalResources == m_CurrentResource)
				{
					this.dotNetBarMgr1.Bars["Toolbar"].Items["tb_Refresh"].Enabled = true;
				}
				else
				{
					this.dotNetBarMgr1.Bars["Toolbar"].Items["tb_Refresh"].Enabled = false;
				}
			}
			catch
			{
				Trace.WriteLine("CatchNewResourceEvent exception in Fileconnectivity");
			}
		}
		/// <summary>
		/// Returns the interface string of the first connected entry only, or an empty string when
		/// none is recorded or the lookup throws.
		/// </summary>
		private string GetConnectedInterfaceName()
		{
			try
			{
				if (m_MnFrmconnectedInstrDetails.Count == 0)
				{
					return string.Empty;
				}
				return ((CONNECTEDINSTR_DETAILS)m_MnFrmconnectedInstrDetails[0]).m_strInterfaceString;
			}
			catch
			{
				Trace.WriteLine("GetConnectedInstrumentName exception");
			}
			return "";
		}

		/// <summary>
		/// Searches depth-first through the node, its children and its following siblings,
		/// comparing the exact node text. Started from the first root node, it covers the whole
		/// tree and returns true at the first match.
		/// </summary>
		bool IsNodePresent(System.Windows.Forms.TreeNode p_cTreeNode, string p_sNodeString)
		{
			try
			{
				if (p_cTreeNode.Text == p_sNodeString)
				{
					return true;
				}
				int nNodes = p_cTreeNode.Nodes.Count;
				int i;
				for (i = 0; i < nNodes; i++)
				{
					if (IsNodePresent(p_cTreeNode.Nodes[i], p_sNodeString))
					{
						return true;
					}
				}
				if (p_cTreeNode.NextNode != null)
				{
					if (IsNodePresent(p_cTreeNode.NextNode, p_sNodeString))
					{
						return true;
					}
				}
			}
			catch
			{
				Trace.WriteLine("IsNodePresent exception");
			}
			return false;
		}
		/// <summary>
		/// Only items tagged 1 start a drag, and the selected item's text is carried as the data.
		/// m_bLocalItemDrgFlag is set before DoDragDrop, and the remote list's drag does not set
		/// it.
		/// </summary>
		private void m_objLocalDirListView_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			try
			{
				String strGetItemText = GetItemText(m_objLocalDirListView);
				if (strGetItemText == "")
				{
					return;
				}
				if ((int)m_objLocalDirListView.SelectedItems[0].Tag == 1)
				{
					m_bLocalItemDrgFlag = true;
					m_objLocalDirListView.DoDragDrop(strGetItemText, System.Windows.Forms.DragDropEffects.Move | System.Windows.Forms.DragDropEffects.Copy);
				}
			}
			catch
			{
				Trace.WriteLine("m_objLocalDirListView_ItemDrag exception");
			}
		}
		private void m_objRemoteListView_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			try
			{
				String strGetItemText = GetItemText(m_objRemoteListView);
				if (strGetItemText == "")
				{
					return;
				}
				if ((int)m_objRemoteListView.SelectedItems[0].Tag == 1)
				{
					m_objRemoteListView.DoDragDrop(strGetItemText, System.Windows.Forms.DragDropEffects.Move | System.Windows.Forms.DragDropEffects.Copy);
				}
			}
			catch
			{
				Trace.WriteLine("m_objRemoteListView_ItemDrag exception");
			}

		}
		/// <summary>
		/// The channel is the combo index plus one, so index 0 means channel 1. EnableCH always
		/// counts as success here. A failing DisableCH leads to the Checked = false below, which
		/// causes no further event because the box is already clear.
		/// </summary>
		private void OnOffCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			short nCh = 1;
			bool bRet = false;
			try
			{
				nCh = (short)(ChannelComboBox.SelectedIndex + 1);
				if (OnOffCheckBox.Checked)
				{
					EnableCH(nCh);
					bRet = true;
				}
				else
				{
					bRet = DisableCH(nCh);
				}
			}
			catch
			{
				Trace.WriteLine("OnOffCheckBox_CheckedChanged exception");
				bRet = false;
			}
			if (bRet == false)
			{
				OnOffCheckBox.Checked = false;
			}
		}
		/// <summary>
		/// Only a selected item tagged 0 is followed. The matching child of the current tree node
		/// becomes selected, and the list is emptied first. If no child has the same text, the tree
		/// selection stays as it was.
		/// </summary>
		private void m_objLocalDirListView_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				if (m_objLocalDirListView.SelectedIndices.Count <= 0)
				{
					return;
				}
				string strListViewItemName;
				ListViewItem objSelectedListViewItem;
				objSelectedListViewItem = m_objLocalDirListView.SelectedItems[0];
				strListViewItemName = objSelectedListViewItem.Text;
				if ((strListViewItemName != "") && ((int)objSelectedListViewItem.Tag == 0))
				{
					this.Cursor = Cursors.WaitCursor;
					m_objLocalDirListView.Items.Clear();

					TreeNode oSelectedTreeNode, oinNode;
					oSelectedTreeNode = m_objLocalDirTreeView.SelectedNode;
					string sCompletePath = oSelectedTreeNode.FullPath;
					// Expanded first: selecting under a collapsed node expands it, and BeforeExpand
					// would rebuild the children and drop the node selected.
					oSelectedTreeNode.Expand();
					for (oinNode = oSelectedTreeNode.FirstNode; oinNode != null; oinNode = oinNode.NextNode)
					{
						if (oinNode.Text == strListViewItemName)
							break;
					}
					if (oinNode != null)
					{
						m_objLocalDirTreeView.SelectedNode = oinNode;
					}
					this.Cursor = Cursors.Default;
				}
			}
			catch
			{
				Trace.WriteLine("Exception Fileconnectivity in l_ListViewitemSelected_DoubleClick()");
			}
		}
		/// <summary>
		/// Applies the AFG panel under a wait cursor in this order: function, mode, phase,
		/// frequency, edit-memory size, amplitude and offset. When CheckAWGSeries_NEW returns 3, it
		/// then reloads the controls for the selected channel. The cursor is reset to the default
		/// whether or not an exception occurred.
		/// </summary>
		private void AFGApplybutton_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (m_ObjInstr == null)
				{
					return;
				}
				if (this.Cursor != Cursors.Default)
				{
					return;
				}
				this.Cursor = Cursors.WaitCursor;
				this.SetAFGFunction();
				this.SetAFGOprtgMode();
				this.SetAFGPhase();
				this.SetOutputFreq();
				this.SetEMEMSize();
				this.SetVoltage();
				this.SetOffset();
				if (m_ObjInstr.CheckAWGSeries_NEW() == 3)
				{
					m_CurrCh = GetChannelSelected();
					UpdateControls((short)m_CurrCh);
				}
			}
			catch
			{
				Trace.WriteLine("FileConnectivity Exception in AFGApplybutton_Click");
				this.Cursor = Cursors.Default;
			}
			this.Cursor = Cursors.Default;
		}
		/// <summary>
		/// Turns the AFG channel on or off from the AFG channel combo box index plus one. The
		/// results of EnableCH and DisableCH are not used to reset the checkbox.
		/// </summary>
		private void AFGOnOffCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			short nCh = 1;
			try
			{
				nCh = (short)(AFGChannelComboBox.SelectedIndex + 1);
				if (AFGOnOffCheckBox.Checked)
				{
					EnableCH(nCh);
				}
				else
				{
					DisableCH(nCh);
				}
			}
			catch
			{
				Trace.WriteLine("FileConnectivity Exception in AFGOnOffCheckBox_CheckedChanged");
			}
		}
		/// <summary>
		/// Reloads every AFG control from the instrument for the newly chosen channel (index plus
		/// one).
		/// </summary>
		private void AFGChannelComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				UpdateControls((short)(AFGChannelComboBox.SelectedIndex + 1));
			}
			catch
			{
				Trace.WriteLine("FileConnectivity Exception in AFGChannelComboBox_SelectedIndexChanged");
			}
		}
		/// <summary>
		/// Falls back to the remote tree's node at (0,0) when the local tree has no selection. It
		/// returns the selected node itself when its text matches or it has no children. Otherwise
		/// it returns the child whose text matches, or the selected node when none does. With
		/// children A and B, asking for "B" returns B and asking for "C" returns the parent. If an
		/// exception occurs, such as with an empty tree, it returns null.
		/// </summary>
		private TreeNode SelectNodeinLFTV(string p_strSelectedListViewItemName)
		{
			TreeNode oSelectedTreeNode = m_objLocalDirTreeView.SelectedNode;
			TreeNode oinNode = null;
			try
			{
				if (oSelectedTreeNode == null)
				{
					oSelectedTreeNode = m_objRemoteTreeView.GetNodeAt(0, 0);
				}
				string sCompletePath = oSelectedTreeNode.FullPath;
				if (oSelectedTreeNode.Text == p_strSelectedListViewItemName)
				{
					return oSelectedTreeNode;
				}
				if (oSelectedTreeNode.FirstNode == null)
				{
					return oSelectedTreeNode;
				}
				TreeNode tn = null;

				for (tn = oSelectedTreeNode.FirstNode, oinNode = tn; oinNode != null; tn = tn.NextNode, oinNode = tn)
				{
					if (oinNode.Text == p_strSelectedListViewItemName)
						break;
					if (tn.NextNode == null)
					{
						oinNode = oSelectedTreeNode;
						break;
					}
				}
			}
			catch
			{
				Trace.WriteLine("SelectNodeinLFTV exception");
			}
			return (oinNode);
		}
		/// <summary>
		/// Runs only when the VISA library check passes. Connect and Disconnect start disabled.
		/// With no connected instrument, all instrument controls are disabled; otherwise the
		/// connection is checked against ArbList. An empty ArbList triggers a fresh scan; a
		/// non-empty one rebuilds the tree from the stored list.
		/// </summary>
		private void FileConnectivity_Load(object sender, System.EventArgs e)
		{
			try
			{
				if (CheckVisa32dll() == true)
				{
					this.Highlight_Last_Selected_Node();

					this.dotNetBarMgr1.Bars["Toolbar"].Items["tb_Connect"].Enabled = false;
					this.dotNetBarMgr1.Bars["Toolbar"].Items["tb_Disconnect"].Enabled = false;

					// If no instruments found make sure controls are disabled
					if (m_MnFrmconnectedInstrDetails.Count == 0)
					{
						EnableAllInstrumentControls(false);
						EnableDisableAWGMarkerUpDownControls(false);
						EnableDisableAWGMarkerCheckBxControls(false);
						EnableDisableAWGVOffsetControl(false);
						EnableDisableAWGFilterControl(false);
						EnableDisableAWGRunStopControl(false);

					}
					else // regardless of whether its visa or ethernet we need to check and update
					{
						CheckConnectedInstronArbList();
					}
					// To fix randomly invisible ethernet node
					ShowAWGEthernetNode();

					if (ArbList.Count == 0)
					{
						// Scan here when there are no instruments configured with PC
						ClearInstrTree();
						RefreshList();
					}
					else
					{
						// Add any instruments like upon re-launching the app
						RebuildInstrTree();
					}
				}
			}
			catch
			{
				Trace.WriteLine("FileConnectivity_Load exception");
			}
		}
		/// <summary>
		/// For each ArbList entry, appends a root node with the instrument name and a single child
		/// with its interface name. It does not clear the tree first and returns without change
		/// when the VISA check fails or the list is empty.
		/// </summary>
		void RebuildInstrTree()
		{
			int nCount = 0;
			string strInterfacename = string.Empty;
			string strInstrname = string.Empty;
			TreeNode tn = null;
			TreeNode chld = null;

			try
			{

				if (CheckVisa32dll() == false)
				{
					return;
				}

				nCount = ArbList.Count;
				if(nCount==0)
				{
					return;
				}
				
				for (int i = 0; i < nCount; i++)
				{
					strInterfacename = ((ARBLIST_DETAILS)ArbList[i]).l_strInterfaceName;
					strInstrname = ((ARBLIST_DETAILS)ArbList[i]).l_strInstrName;
			
					tn = new TreeNode(strInstrname);

					this.m_objInstTreeView.Nodes.AddRange(new TreeNode[] { tn });

					chld = new TreeNode(strInterfacename);

					tn.Nodes.Add(chld);

					strInterfacename = string.Empty;
					strInstrname = string.Empty;
				}
			}
			catch
			{
				Trace.WriteLine("FileConnectivity_Load exception");
			}
		}
	}
}
