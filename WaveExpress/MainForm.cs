/*
 * Routes clicks from the main MDI window's DotNetBar menus and toolbars to file, window, help,
 * instrument and waveform-editing actions, and keeps bar visibility, enabled states and check
 * marks in step. The click handler switches on the clicked item's Name and forwards editing,
 * drawing and saving commands to the active WaveformView through ExecuteToolbarCommands. New
 * documents are created through New, either blank or through the equation dialog. After the
 * switch, a second pass checks the m_objArbVisa and m_objArbEther connection objects before
 * handling channel send items. The point-draw helpers update the toolbar and the main menu copies
 * of the same setting together, and most methods swallow every exception, so one missing bar or
 * item name silently stops the remaining updates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ArbConnect;
using DisplayComponent;
using PreviewComponent;
using WaveformComponent;
using ElmeVel.XWFM;
using DevComponents.DotNetBar;
using ElmeVel.MT_WFMParams;


namespace WaveExpress
{
	public partial class MainForm : System.Windows.Forms.Form , System.Windows.Forms.IMessageFilter
	{
		#region Private members
		private void IntialMenuandToolBarButtonState()
		{

		}

		/// <summary>
		/// Enables Save, Cut and Copy on the standard bar; all three lookups share one try, so a
		/// missing item leaves the later ones unchanged.
		/// </summary>
		private void EnableStdToolbarButton()
		{
			try
			{
				dotNetBarManager1.Bars["TB_Standard"].Items["tb_Save"].Enabled = true;
				dotNetBarManager1.Bars["TB_Standard"].Items["tb_Cut"].Enabled = true;
				dotNetBarManager1.Bars["TB_Standard"].Items["tb_Copy"].Enabled = true;
			}
			catch
			{}	
		}

		/// <summary>
		/// Enables the drawing, zoom and validate buttons, then enables paste through
		/// EnablePasteTBButton(true); any lookup failure skips every assignment after it, including
		/// the paste call.
		/// </summary>
		private void EnableWFMToolbarButtons()
		{				
			try
			{
				dotNetBarManager1.Bars["TB_Waveform"].Items["tb_Cursor"].Enabled = true;
				dotNetBarManager1.Bars["TB_Waveform"].Items["tb_Marker"].Enabled = true;
				dotNetBarManager1.Bars["TB_Waveform"].Items["tb_FreeHand"].Enabled = true;
				dotNetBarManager1.Bars["TB_Waveform"].Items["tb_HorDraw"].Enabled = true;
				dotNetBarManager1.Bars["TB_Waveform"].Items["tb_VerDraw"].Enabled = true;
				dotNetBarManager1.Bars["TB_Waveform"].Items["tb_PD_Enable"].Enabled = true;
				dotNetBarManager1.Bars["TB_Zoom"].Items["tb_ZoomIn"].Enabled = true;
				dotNetBarManager1.Bars["TB_Zoom"].Items["tb_HorZoomIn"].Enabled = true;
				dotNetBarManager1.Bars["TB_Waveform"].Items["tb_Validate"].Enabled = true;

				EnablePasteTBButton(true);
			}
			catch
			{}
		}

		/// <summary>
		/// Central click handler for every menu and toolbar item, keyed on the item's Name so a
		/// menu entry and a toolbar button for the same command fall into one case.
		/// </summary>
		private void dotNetBarManager1_ItemClick(object sender, System.EventArgs e)
		{
			DevComponents.DotNetBar.BaseItem item = sender as DevComponents.DotNetBar.BaseItem;
			WaveformView  vew=this.ActiveMdiChild as WaveformView;
			try
			{
				string tag = item.Name;

				switch(tag)
				{
					case "tb_New":
					case "mnu_New_Blank":
						NewBlankWaveformHandler();
						break;                        
					case "tb_Open":
					case "mnu_Open":
						Open();
						// Puts the cursor back to the default after Open returns.
						this.Cursor = Cursors.Default;
						break;
					case "mnu_Close":
						if (vew!=null)
							vew.Close();
						break;
					case "tb_Save":
					case "mnu_Save":
					{
						WaveformView one = (WaveformView)this.ActiveMdiChild;
						one.ExecuteToolbarCommands(item);
						break;
					}
					case "mnu_SaveAs":
					{
						WaveformView two = (WaveformView)this.ActiveMdiChild;
						two.ExecuteToolbarCommands(item);
						break;
					}
					case "mnu_Preferences":
						Preferences preferences = new Preferences(this);
						preferences.ShowDialog();
						break;
					case "mnu_MultiWaveform":
						break;
					case "mnu_Exit":
						Exit();
						break;
					case "mnuCh_ShortCutView":
					case "mnu_StdTB":
					case "mnu_WfmTB":
					case "mnu_ZoomBar":
					case "mnu_InstBar":
					case "mnu_StatusBar":
					case "mnu_PointDrawBar":
					{
						DevComponents.DotNetBar.ButtonItem buttonItem = sender as DevComponents.DotNetBar.ButtonItem;
						ShowHideToolbar(buttonItem);
						break;
					}
					case "mnu_New_EquEditor":
					case "tb_EqnEditor":
					case "mnu_Equ":
						EquationHandler();
						break;                       
					case "mnu_New_StdWfm":
					{
						// The standard-waveform menu entry reuses the handler with the "mnu_Sine"
						// name, so it opens the same path as choosing Sine.
						NewWaveformHandler("mnu_Sine");
						break;
					}
					case "tb_Sine":
					case "tb_Square":
					case "tb_Triangle":
					case "tb_Pulse":
					case "tb_Noise":
					case "tb_Dc":
					case "tb_ExpRise":
					case "tb_ExpDecay":
					case "tb_Sinc":
					case "tb_Lorentz":
					case "tb_Sweep":
					case "tb_MT":
					case "mnu_Sine":
					case "mnu_Square":
					case "mnu_Tri":
					case "mnu_Pulse":
					case "mnu_Noise":
					case "mnu_Dc":
					case "mnu_ExpRise":
					case "mnu_ExpDecay":
					case "mnu_Sinc":
					case "mnu_Lorentz":
					case "mnu_Sweep":
					case "mnu_MT":
					{
						// Passes the clicked item's own name, so the handler picks the waveform
						// type from it; menu and toolbar names both arrive here.
						NewWaveformHandler(item.Name);
						break;
					}
					case "mnu_WaveformProp":
					{
						WaveformView vew46 = (WaveformView)this.ActiveMdiChild;
						// Opens the waveform properties with index 0.
						InvokeWaveformProperties(0);
						break;
					}
					case "tb_FileTrans":
					case "mnu_FileTrans":
						ArbFileTransfer(false);
						break;
					case "tb_ScopeAcq":
					case "mnu_ScopeAcq":
						ScopeAcquisition();
						break;                        
					case "mnu_ScopeAcqWizard":
					case "tb_ScopeWizard":
						ScopeAcquisitionWizard();
						break;
					case "mnu_InstrControl":
					case "tb_InstCtl":
						break;
					case "mnu_SendWfm":
					case "tb_SendWfm":
					{
						WaveformView vew55 = (WaveformView)this.ActiveMdiChild;
						// With no active view there is nothing to send, so the user is offered a
						// connection only when the connected-instrument list is empty; both paths
						// return, which also skips the connection pass after the switch.
						if (vew55 == null)
						{
							if (m_ConnectedInstrList.Count == 0)
							{
								if (MessageBox.Show("1625 : No Arb is connected.\nDo you want to connect now?", "ArbExpress", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
								{
									return;
								}
								// Reached only when the user answers Yes; it opens the transfer
								// path with true, where the file-transfer menu item passes false.
								ArbFileTransfer(true);
							}
							return;
						}
                        vew55.ExecuteToolbarCommands(item);
						break;
					}
					case "mnu_Cascade":
						Cascade();
						break;
					case "mnu_TileHor":
						TileHor();
						break;
					case "mnu_TileVer":
						TileVer();
						break;
					case "mnu_CloseAll":
						// Closing all windows has its own empty catch, so a failure there still
						// reaches the connection pass after the switch.
						try
						{
							CloseAll();
						}
						catch
						{}
						break;
					case "mnu_HelpTopic":
						// A new Button serves only as the parent control that Help.ShowHelp
						// requires; the last argument selects the topic page inside the compiled
						// help file.
						System.Windows.Forms.Button hlpTopicBtn = new System.Windows.Forms.Button();
						Help.ShowHelp(hlpTopicBtn, "ArbExpress.chm", "/Overview/About_ArbExpress_Software.htm");
						break;
					case "mnu_HelpWnd":
					{
						System.Windows.Forms.Button hlpWindow = new System.Windows.Forms.Button();
						Help.ShowHelp(hlpWindow, "ArbExpress.chm", "/Getting_Started/Opening_a_File.htm");
						break;
					}
					case "mnu_TechSupport":
					{
						System.Windows.Forms.Button hlpTopicBtnn = new System.Windows.Forms.Button();
						Help.ShowHelp(hlpTopicBtnn, "ArbExpress.chm", "/00_Intro_Files/Copyright.htm");
						break;
					}
					case "mnu_About":
					{
						About about = new About();
						about.ShowDialog();
						break;
					}
					case "tb_Help":
					{
						System.Windows.Forms.Button hlpBtn = new System.Windows.Forms.Button();
						Help.ShowHelp(hlpBtn, "ArbExpress.chm", "/Overview/About_ArbExpress_Software.htm");
						break;
					}
						//Toolbar click events associated with Edit toolbar
					case "tb_FreeHand":
					// Freehand, horizontal and vertical drawing modes go to the active view, and
					// the point-draw bar and its menu entries are then hidden and disabled.
					case "tb_HorDraw":
					case "tb_VerDraw":
						OnEditToolbarButtonClick(item);
						EnablePD_Menu_ToolbarButtons(false);
						break;
						//Toolbar click events associated with Edit toolbar
					case "tb_Undo":
					case "tb_Redo":
					case "tb_Cut":
					case "mnuCh_Cut":
					case "tb_Copy":
					case "tb_Paste":
					case "tb_ZoomIn":
					case "tb_HorZoomIn":
					case "tb_ZoomOut":
					case "tb_Fit2Wnd":
					case "tb_Cursor":
					case "tb_Marker":
					{
						// Modal display always ends, even on an early return or an exception.
						dotNetBarManager1.BeginModalDisplay();
						try
						{
							// A null ActiveMdiChild casts to a null view, so the check stops here
							// before the command is forwarded.
							WaveformView one = (WaveformView)this.ActiveMdiChild;
							if (one == null)
							{
								return;
							}
							one.ExecuteToolbarCommands(item);
						}
						finally
						{
							dotNetBarManager1.EndModalDisplay();
						}
						break;
					}
					case "tb_Wfm_Basic":
					case "tb_Wfm_Adv":
					case "tb_PD_Interpolation":
					{
						// These items only open their drop-down lists of sub-items; nothing is
						// forwarded to the view.
						item.Expanded = true;
						break;
					}
					case "tb_PD_Enable":
					{
						// The view gets the toggle first; the interpolation drop-down is then
						// reset so Smooth is the only checked mode, the bar follows the button's
						// new Checked state, and on-the-fly compile is turned on, which disables
						// the manual Compile items.
						OnEditToolbarButtonClick(item);
						DevComponents.DotNetBar.ButtonItem pm = (DevComponents.DotNetBar.ButtonItem)dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_Interpolation"].SubItems["tb_PD_Inter_Linear"];
						DevComponents.DotNetBar.ButtonItem pm1 = (DevComponents.DotNetBar.ButtonItem)dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_Interpolation"].SubItems["tb_PD_Inter_Smooth"];
						DevComponents.DotNetBar.ButtonItem pm2 = (DevComponents.DotNetBar.ButtonItem)dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_Interpolation"].SubItems["tb_PD_Inter_Staircase"];
						pm.Checked = false;
						pm1.Checked = true;
						pm2.Checked = false;
						DevComponents.DotNetBar.ButtonItem pbItem = (DevComponents.DotNetBar.ButtonItem)item;

						EnablePD_Menu_ToolbarButtons(pbItem.Checked);
						EnablePointDraw_Compile(true);
						break;
					}
					case "tb_PD_Prev_Point":
					case "tb_PD_Next_Point":
					case "tb_PD_DeletePoint":
					case "tb_PD_Table":
					case "tb_PD_Compile":
					case "tb_PD_OntheFly_Enable":
					case "tb_PD_ClearAll":
					case "tb_PD_Inter_Linear":
					case "tb_PD_Inter_Smooth":
					case "tb_PD_Inter_Staircase":
					{
						// Point-draw navigation, editing, compile and interpolation commands all
						// go to the active view, which handles them as a group.
						WaveformView one = (WaveformView)this.ActiveMdiChild;
						if (one == null)
						{
							return;
						}
						one.ExecuteToolbarCommands(item);
						break;
					}
					case "mnu_Waveform_Properties":
					{
						InvokeWaveformProperties(0);
						break;
					}
					case "tb_Validate":
					{
						WaveformView one = (WaveformView)this.ActiveMdiChild;
						if (one == null)
						{
							return;
						}
						one.ExecuteToolbarCommands(item);
						break;
					}
				}

				string button, buttonHeader, buttonNo;

				button = null;
				buttonHeader = null;
				buttonNo = null;
				int  no = 1;

				// Runs after every case that did not return early, but only acts when at least one
				// connection object exists and reports itself connected.
				if (m_objArbVisa != null || m_objArbEther != null)
				{
					if ((m_objArbVisa != null && m_objArbVisa.GetConnectionStatus() != false) ||
						(m_objArbEther != null && m_objArbEther.GetConnectionStatus() != false))
					{
						DevComponents.DotNetBar.ButtonItem arbSendButton = new DevComponents.DotNetBar.ButtonItem("mnu_SendWfm","Send to Arb");
						button = item.Name;
						// Splits the clicked name into everything but its last character and that
						// last character, so the channel number is read as a single digit; for
						// example, a six-character name ending in 2 gives header of five
						// characters and channel 2.
						buttonHeader = button.Substring(0,button.Length-1);
						if (buttonHeader.CompareTo("mnuCh ") == 0)
						{
							buttonNo = button.Remove(0,button.Length-1);					
							no = Convert.ToInt32(buttonNo);
							WaveformView activeView = (WaveformView)this.ActiveMdiChild;
							activeView.ChannelNo= no;
							// The view receives a freshly built "mnu_SendWfm" item, so it runs its
							// normal send command for the channel set just before.
							activeView.ExecuteToolbarCommands(arbSendButton);
						}
						arbSendButton = null;
					}
				}
			}
			catch
			{}
		}


		/// <summary>
		/// Forwards an item to the active view when there is one; with no active child it returns
		/// without doing anything.
		/// </summary>
		private void OnEditToolbarButtonClick(DevComponents.DotNetBar.BaseItem p_objItem)
		{
			try
			{
				WaveformView one = (WaveformView)this.ActiveMdiChild;
				if (one == null)
					return;
				one.ExecuteToolbarCommands(p_objItem);
			}
			catch
			{}
		}
		/// <summary>
		/// Shows or hides the point-draw bar, sets the View menu check mark to match, and enables
		/// or disables every point-draw command on both the bar and the Edit menu.
		/// </summary>
		public void EnablePD_Menu_ToolbarButtons(bool p_bVal)
		{
			try
			{
				dotNetBarManager1.Bars["TB_PointDraw_Bar"].Visible = p_bVal;
				DevComponents.DotNetBar.ButtonItem pmm = (DevComponents.DotNetBar.ButtonItem)dotNetBarManager1.Bars["mainmenu"].Items["mnu_View"].SubItems["mnu_PointDrawBar"];
				pmm.Checked = p_bVal;
				dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_Prev_Point"].Enabled = p_bVal;
				dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_Next_Point"].Enabled =p_bVal;
				dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_Table"].Enabled = p_bVal;
				dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_DeletePoint"].Enabled = p_bVal;
				dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_OntheFly_Enable"].Enabled = p_bVal;
				dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_ClearAll"].Enabled = p_bVal;
				dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_Interpolation"].Enabled = p_bVal;
				dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_PointDraw"].SubItems["mnuCh_PrevPDPoint"].Enabled = p_bVal;
				dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_PointDraw"].SubItems["mnuCh_NextPDPoint"].Enabled = p_bVal;
				dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_PointDraw"].SubItems["mnuCh_EditPtDrawTable"].Enabled = p_bVal;
				dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_PointDraw"].SubItems["mnuCh_DeletePoint"].Enabled = p_bVal;
				dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_PointDraw"].SubItems["mnuCh_PD_Linear"].Enabled = p_bVal;
				dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_PointDraw"].SubItems["mnuCh_PD_smooth"].Enabled = p_bVal;
				dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_PointDraw"].SubItems["mnuCh_PD_Staircase"].Enabled = p_bVal;
				dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_PointDraw"].SubItems["mnuCh_PD_DynCompile"].Enabled = p_bVal;
				dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_PointDraw"].SubItems["mnuCh_PD_ClearAll"].Enabled = p_bVal;
			}
			catch
			{}
		}
		/// <summary>
		/// Toggles on-the-fly compile: reads the toolbar button's Checked state, applies the
		/// opposite and returns it. If the lookup throws, nothing changes and the result is false.
		/// </summary>
		public bool EnablePointDraw_Compile()
		{  
            bool bCheck = false;
            try
            {                
                DevComponents.DotNetBar.ButtonItem itemm = (DevComponents.DotNetBar.ButtonItem)dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_OntheFly_Enable"];
                bCheck = !itemm.Checked;
                EnablePointDraw_Compile(bCheck);
            }
            catch
            {
            }
            return bCheck;
		}

		/// <summary>
		/// On-the-fly compile and manual compile are kept mutually exclusive: true checks both
		/// on-the-fly items and disables both Compile items, and false does the reverse.
		/// </summary>
		public void EnablePointDraw_Compile(bool p_bVal)
		{
			try
			{
                DevComponents.DotNetBar.ButtonItem poo100 = (DevComponents.DotNetBar.ButtonItem)dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_OntheFly_Enable"];
                DevComponents.DotNetBar.ButtonItem poo101 = (DevComponents.DotNetBar.ButtonItem)dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_PointDraw"].SubItems["mnuCh_CompilePtDraw"];
                DevComponents.DotNetBar.ButtonItem poo102 = (DevComponents.DotNetBar.ButtonItem)dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_PointDraw"].SubItems["mnuCh_PD_DynCompile"];
                poo100.Checked = p_bVal;
                poo102.Checked = p_bVal;
				if(p_bVal == false)
				{
					dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_Compile"].Enabled = true;
					poo101.Enabled = true;
				}
				else
				{
					dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_Compile"].Enabled = false;
					poo101.Enabled = false;
				}
			}
			catch
			{}
		}
		/// <summary>
		/// Treats the three interpolation modes as a radio group mirrored on the toolbar drop-down
		/// and the Edit menu: the chosen pair gets p_bVal and the other two pairs are cleared. For
		/// example, SPLINE with true checks both Smooth items and unchecks the Linear and Staircase
		/// items, while an unknown mode clears all six.
		/// </summary>
		public void SetPointDrawInterpolationMode(PD_Interpolation p_Mode, bool p_bVal)
		{
			try
			{
				DevComponents.DotNetBar.ButtonItem point = (DevComponents.DotNetBar.ButtonItem)dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_Interpolation"].SubItems["tb_PD_Inter_Linear"];
				DevComponents.DotNetBar.ButtonItem pointmenu = (DevComponents.DotNetBar.ButtonItem)dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_PointDraw"].SubItems["mnuCh_PD_Linear"];
				DevComponents.DotNetBar.ButtonItem point1 = (DevComponents.DotNetBar.ButtonItem)dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_Interpolation"].SubItems["tb_PD_Inter_Smooth"];
				DevComponents.DotNetBar.ButtonItem pointmenu1 = (DevComponents.DotNetBar.ButtonItem)dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_PointDraw"].SubItems["mnuCh_PD_smooth"];
				DevComponents.DotNetBar.ButtonItem point2 = (DevComponents.DotNetBar.ButtonItem)dotNetBarManager1.Bars["TB_PointDraw_Bar"].Items["tb_PD_Interpolation"].SubItems["tb_PD_Inter_Staircase"];
				DevComponents.DotNetBar.ButtonItem pointmenu2 = (DevComponents.DotNetBar.ButtonItem)dotNetBarManager1.Bars["mainmenu"].Items["mnuCh_Edit"].SubItems["mnuCh_PointDraw"].SubItems["mnuCh_PD_Staircase"];

				//Set Point Draw Interpolation Modes
				switch(p_Mode)
				{
					case PD_Interpolation.LINEAR:
						point.Checked = p_bVal;
						pointmenu.Checked = p_bVal;
						point1.Checked = false;
						pointmenu1.Checked = false;
						point2.Checked = false;
						pointmenu2.Checked = false;
						break;
					case PD_Interpolation.SPLINE:
						point.Checked = false;
						pointmenu.Checked = false;
						point1.Checked = p_bVal;
						pointmenu1.Checked = p_bVal;
						point2.Checked = false;
						pointmenu2.Checked = false;
						break;
					case PD_Interpolation.STAIRCASE:
						point.Checked = false;
						pointmenu.Checked = false;
						point1.Checked = false;
						pointmenu1.Checked = false;
						point2.Checked = p_bVal;
						pointmenu2.Checked = p_bVal;
						break;
					default:
						point.Checked = false;
						pointmenu.Checked = false;
						point1.Checked = false;
						pointmenu1.Checked = false;
						point2.Checked = false;
						pointmenu2.Checked = false;
						break;
				}
			}
			catch
			{}
		}
		/// <summary>
		/// Returns 0 only when the active document holds exactly one waveform series; two or more
		/// series give -1. With no active child, GetDocument is called on null, the catch traces a
		/// message, and the result is also -1.
		/// </summary>
		private int GetActiveWaveform()
		{
			try
			{
		 		WaveformView v = (WaveformView)this.ActiveMdiChild;

				if(v.GetDocument().WfmSeriesList.Count==1)
				{
					return 0;
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n Exception in GetActiveWaveform in MainForm");
			}
			return -1;
		}
             
		/// <summary>
		/// Each branch flips the menu item's check and then makes its bar follow that check, so the
		/// menu always shows whether the bar is visible; a name with no branch changes nothing.
		/// </summary>
		private void ShowHideToolbar(DevComponents.DotNetBar.ButtonItem item)
		{
			try
			{
				if (item.Name == "mnuCh_ShortCutView")
				{
					item.Checked= !item.Checked;
					if(!item.Checked)
					{
						// The shortcut view is a dock window, so it is hidden and shown with Hide
						// and Show rather than through Visible.
						dotNetBarManager1.Bars["dockwindow4"].Hide();
					}
					else
					{
						dotNetBarManager1.Bars["dockwindow4"].Show();
					}
				}
				else if (item.Name == "mnu_StdTB")
				{
					item.Checked= !item.Checked;
					dotNetBarManager1.Bars["TB_Standard"].Visible = item.Checked;
				}
				else if (item.Name == "mnu_WfmTB")
				{
					item.Checked= !item.Checked;
					dotNetBarManager1.Bars["TB_Waveform"].Visible = item.Checked;
				}
				else if (item.Name == "mnu_ZoomBar")
				{
					item.Checked= !item.Checked;
					dotNetBarManager1.Bars["TB_Zoom"].Visible = item.Checked;
				}
				else if (item.Name == "mnu_InstBar")
				{
					item.Checked= !item.Checked;
					dotNetBarManager1.Bars["InstBar"].Visible = item.Checked;
				}
                else if (item.Name == "mnu_PointDrawBar")
                {
                    item.Checked = !item.Checked;
                    dotNetBarManager1.Bars["TB_PointDraw_Bar"].Visible = item.Checked;
                }
				else if (item.Name == "mnu_StatusBar")
				{
					item.Checked= !item.Checked;
					dotNetBarManager1.Bars["Main_statusBar"].Visible = item.Checked;
				}
			}
			catch
			{}
		}
		
		/// <summary>
		/// Creates a new document with New(1) and opens the equation editor on it. OK loads and
		/// shows the result; Cancel removes whatever the dialog added.
		/// </summary>
		private void EquationHandler()
		{
			WaveformView newOne = null;
			try
			{
				CalibMDIDoc doc = (CalibMDIDoc)New(1);
				if (doc == null)
					return;
				// equation editor
					bool bStatus = false;
					string strMemInstName = null;
					// The Ethernet link is checked first and the VISA link second, so when both
					// are connected the VISA instrument name replaces the Ethernet one;
					// option6Available is copied only from the VISA link.
					if (m_objArbEther != null)
					{
						if (m_objArbEther.GetConnectionStatus() == true)
						{
							bStatus = true;
							if(m_objArbEther.GetConnectionStatus() )
							{
								strMemInstName = m_objArbEther.m_strInstrName;
							}
							else
							{
								strMemInstName = "";
							}
						}
					}
		
					if (m_objArbVisa != null)
					{
						if (m_objArbVisa.GetConnectionStatus() == true)
						{
							bStatus = true;
							if(m_objArbVisa.GetConnectionStatus())
							{
								strMemInstName = m_objArbVisa.m_strInstrName;
								option6Available=m_objArbVisa.option6Available;
							}
							else
							{
								strMemInstName = "";
							}
						}
					}
					// The first view of the new document is kept so the results and the active
					// waveform index can be updated after the dialog closes.
					newOne = (WaveformView)doc.viewList[0];
				CEquationEditorDlg pEquEditor = new CEquationEditorDlg(doc,this,bStatus,strMemInstName);
					DialogResult rval = pEquEditor.ShowDialog();
					// if OK execute the equations and display the wfms
					if ( DialogResult.OK == rval )
					{
						// On OK the views are refreshed and the waveform is loaded before the
						// cursor difference is set, and the waveform list is enabled only when the
						// view holds more than one waveform.
						pEquEditor.m_objDoc.UpdateAllViews_EX();
                        pEquEditor.m_objDoc.LoadWaveform();
						newOne.SetCurosrDiff();
                        EnableWaveformList(newOne.IsMultipleWaveformPresent());
					}
					else if ( DialogResult.Cancel == rval )
					{
						//if cancel , remove the document, which was created for displaying the wfms.
						if (pEquEditor.m_objDoc.WfmSeriesList.Count <= 1)
						{
							// A document with at most one series is removed completely: combo box
							// entry, views, document count (held at zero or above), document list
							// entry, and then the document itself; the UI items are disabled when
							// no documents remain.
							RemoveComboBoxEntry(pEquEditor.m_objDoc.docID);
							pEquEditor.m_objDoc.viewList.Clear();
							documentCount--;
							if (documentCount < 0)
								documentCount = 0;
							RemoveFromDocList(pEquEditor.m_objDoc.docID);
							if (DocList.Count <= 0)
							{
								DisableItems();
							}
							pEquEditor.m_objDoc.Dispose();
							pEquEditor.m_objDoc =null;
						}
						else
						{
							// With several series, only the last one in the list is removed and
							// disposed, and the active index is clamped to stay in range. For
							// example, with 3 series and active index 2, removal leaves 2 series
							// and the index becomes 1.
							WaveformSeries pLatestWfmSeries = (WaveformSeries)pEquEditor.m_objDoc.WfmSeriesList[pEquEditor.m_objDoc.WfmSeriesList.Count - 1];
							pEquEditor.m_objDoc.WfmSeriesList.Remove(pLatestWfmSeries);
							pLatestWfmSeries.Dispose();
							if (newOne.ActiveWaveform > pEquEditor.m_objDoc.WfmSeriesList.Count - 1)
							{
								newOne.ActiveWaveform = pEquEditor.m_objDoc.WfmSeriesList.Count - 1;
							}
						}
					}
				// The dialog is disposed after both OK and Cancel, and only after its document has
				// been used or cleaned up.
				pEquEditor.Dispose();
			}
			catch
			{}
		}
		
		/// <summary>
		/// Creates a blank document with New(0) and treats the active child as the new view;
		/// main_OnMdiChildActivate is then called directly so the UI state matches the new window.
		/// Any failure is only traced.
		/// </summary>
		private void NewBlankWaveformHandler()
		{
			try
			{
				New(0);
				WaveformView newOne = (WaveformView)this.ActiveMdiChild;
				newOne.SetCurosrDiff();
				main_OnMdiChildActivate();
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n NewBlanWaveformHandler in MainForm");
			}
		}
		#endregion
	}
}
