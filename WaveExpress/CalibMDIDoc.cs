/*
 * Manages one "Wave Book" document that holds up to two WaveformSeries in WfmSeriesList and shows
 * them through WaveformView windows kept in viewList. The first and second constructor modes each
 * create one view. The add methods refuse a third waveform, and most of them also refuse a file or
 * blank size whose point count differs from the first series. They then append the series, make it
 * the active waveform of the first view, align the two sampling rates, redraw every view and load
 * the new series. The save methods write one series and clear its slot in isDirty. The Create
 * helpers store new buffers or info records in fields and return the same objects through ref
 * parameters.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.IO;

namespace WaveExpress
{
	/// <summary>
	/// Implements IDisposable because the document owns its views and series and releases both in
	/// Dispose.
	/// </summary>
	public class CalibMDIDoc:IDisposable
	{
		/// <summary>
		/// Set once by the constructor and shown in each view's caption as "Wave Book" followed by
		/// the ID and a dash.
		/// </summary>
		public int docID;
		/// <summary>
		/// Written only by SetWfmParams; m_nSR and m_nPoints can also be set by
		/// SetWaveformSamplingRate and SetWaveformSize.
		/// </summary>
		private int m_nInstrType= -1;
		private double m_nSR = 0;
		private long m_nPoints = 0;
		/// <summary>
		/// Every add, save and load method works on viewList[0], so those methods need a
		/// constructor mode that created a view.
		/// </summary>
		public	System.Collections.ArrayList viewList = new ArrayList();
		/// <summary>
		/// Index 0 sets the point count that the size checks compare against, and a third entry is
		/// never added.
		/// </summary>
		public  System.Collections.ArrayList WfmSeriesList = new ArrayList();								
		public string m_sFilePath;
		
		/// <summary>
		/// These arrays are assigned by reference, so the caller and the document share the same
		/// buffers.
		/// </summary>
		public double[] m_dbVal;
		public int[] m_nMark1;
		public int[] m_nMark2;
		public INFO_WFM2 m_objIW2;
		public INFO_WFM m_objIW;
		public INFO_SINE m_objSine;
		public INFO_SQUARE m_objSquare;
		private INFO_PULSE m_objPulse;
		private INFO_TRI m_objTri;
		private INFO_NOISE m_objNoise;
		/// <summary>
		/// Holds the view made by the constructor; no other method here changes it.
		/// </summary>
		WaveformView m_nLatestView;
		MainForm m_objMainForm = null;
		/// <summary>
		/// One dirty flag per waveform position, indexed the same way as WfmSeriesList, so only
		/// indexes 0 and 1 exist.
		/// </summary>
		public bool[] isDirty = new bool[2];
		
		public CalibMDIDoc(MainForm mainWin)
		{
			isDirty[0]=false;
			isDirty[1]=false;

			m_objMainForm = mainWin;
			// The ID is one past the main form's document count, or past any ID an open book
			// still holds; this class never raises that count, and DecrementDocumentCount lowers it.
			docID = mainWin.GetUnusedDocID(MainForm.documentCount + 1);
			// The view gets this document so that it can reach the series list, and it is made an
			// MDI child before any Show.
			WaveformView objView = new WaveformView(this, mainWin);
			objView.SetWindowCaption("Wave Book" + docID.ToString() + "-" );
			objView.MdiParent = mainWin;			
			m_nLatestView = objView;
			viewList.Add(objView);
		}
		/// <summary>
		/// A p_nType of 0 builds and shows a view and records the path; 1 builds a view without
		/// showing it; 2 builds no view; any other value leaves docID at 0 and creates no view.
		/// </summary>
		public CalibMDIDoc(MainForm mainWin, string p_sFileName, int p_nType)
		{
			isDirty[0]=false;
			isDirty[1]=false;

			m_objMainForm = mainWin;
			if(p_nType == 0) //Open - create new window and display data
			{
				isDirty[0]=true;
				isDirty[1]=true;
				docID = mainWin.GetUnusedDocID(MainForm.documentCount + 1);
				//Create a Waveformview and display the contents of waveform
				WaveformView objView = new WaveformView(this, mainWin);
				objView.SetWindowCaption("Wave Book" + docID.ToString() + "-" );
				objView.MdiParent = mainWin;
				m_nLatestView = objView;
				viewList.Add(objView);
				objView.Show();
				m_sFilePath = p_sFileName;
				

			}
			else if(p_nType == 1) //OpenNew - create new window for the waveform
			{
				isDirty[0]=true;
				isDirty[1]=true;
				docID = mainWin.GetUnusedDocID(MainForm.documentCount + 1);
				WaveformView objView = new WaveformView( this,  mainWin);
				objView.SetWindowCaption("Wave Book" + docID.ToString() + "-" );
				objView.MdiParent = mainWin;
				m_nLatestView = objView;
				viewList.Add(objView);
				
			}
			else if(p_nType == 2) //NewStdWfm 
			{
				isDirty[0]=true;
				isDirty[1]=true;
				// This mode takes the count plus one directly and does not call GetUnusedDocID.
				docID = MainForm.documentCount + 1;
			}
		}
		/// <summary>
		/// Lowers the shared static count that the constructors use as the base for new IDs.
		/// </summary>
		public void DecrementDocumentCount()
		{
			try
			{
				MainForm.documentCount = MainForm.documentCount - 1;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n Exception in Decrement doc count ");
			}

		}
		/// <summary>
		/// With one series, the point count and file index come from waveform 0. With more, both
		/// use p_nActiveWfm, so saving waveform 1 calls GetWaveformSize(1) and FileSaveAs with
		/// index 1. An empty list returns before the caption is changed, and an exception leaves
		/// isDirty set.
		/// </summary>
		public void SaveDocumentAs(int p_nActiveWfm, string fileName, string p_sExt, int p_nFileType, ref string p_sWndCaption)
		{
			try
			{
				string sCaption = "";
				if(WfmSeriesList.Count <= 0)
					return ;
				WaveformView pView = (WaveformView)viewList[0];
				WaveformSeries objSeries = (WaveformSeries)WfmSeriesList[p_nActiveWfm];
				long p_lPoints = 0;
				if(WfmSeriesList.Count == 1)
				{
					sCaption = fileName;
					p_lPoints = pView.GetWaveformSize(0);
					objSeries.FileSaveAs( p_nFileType, sCaption,  p_lPoints, 0 );
					objSeries.m_sFilePath = fileName;
				}
				else if(WfmSeriesList.Count > 1)
				{
					sCaption = fileName;
					p_lPoints = pView.GetWaveformSize(p_nActiveWfm);
					objSeries.FileSaveAs( p_nFileType, sCaption,  p_lPoints, p_nActiveWfm);
				}
				objSeries.m_sFilePath = fileName;
				// The caller gets the saved file name back for its window title.
				p_sWndCaption = sCaption;
				isDirty[p_nActiveWfm] = false;
			
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n Exception in SaveDocumentAs in CalibMDIDoc");
			}
			
		}
		/// <summary>
		/// The point count is always read from waveform 0, whichever waveform is saved.
		/// NewBlankDocument and both open methods keep a second waveform at the first one's point
		/// count.
		/// </summary>
		public void SaveDocument(int p_nActiveWaveform, bool bIs2000)
		{
			try
			{
				if (WfmSeriesList.Count <= 0)
					return ;
				WaveformView pView = (WaveformView)viewList[0];	
			
				long lAcqPoints;
				lAcqPoints = (long)pView.GetWaveformSize(0);	
				WaveformSeries objSeries = (WaveformSeries)WfmSeriesList[p_nActiveWaveform];
				objSeries.FileSave(lAcqPoints, p_nActiveWaveform, bIs2000);
				isDirty[p_nActiveWaveform] = false;
				
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n Exception in SaveDocumentAs in CalibMDIDoc");
			}
			
		}
		/// <summary>
		/// Same flow as SaveDocument, but it uses the standard-waveform size query and passes
		/// frequency and phase through to the series.
		/// </summary>
		public void SaveDocument_StdWfm(int p_nActiveWaveform, bool bIs2000, double p_dbFreq, double p_dbPhase)
		{
			try
			{
				if (WfmSeriesList.Count <= 0)
					return ;
				WaveformView pView = (WaveformView)viewList[0];	
			
				long lAcqPoints;
				lAcqPoints = (long)pView.GetWaveformSize_StdWfm(0);	
				WaveformSeries objSeries = (WaveformSeries)WfmSeriesList[p_nActiveWaveform];
				objSeries.FileSave_Stdwfm (lAcqPoints, p_nActiveWaveform, bIs2000, p_dbFreq, p_dbPhase);
				isDirty[p_nActiveWaveform] = false;
				
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n Exception in SaveDocumentAs in CalibMDIDoc");
			}
			
		}

		/// <summary>
		/// Returns -1 when the book already holds two waveforms or the first one's size differs
		/// from the main form's current size. For example, a first series of 2048 points with a
		/// main form size of 1024 is refused. It returns 0 on success and also when an exception is
		/// caught and logged.
		/// </summary>
		public int NewBlankDocument(string filename)
		{
			try
			{
				WaveformSeries objSeries = new WaveformSeries(this, true, filename);
				if(m_objMainForm.m_nWaveformSize == 0)
					m_objMainForm.m_nWaveformSize = 1024;		// default 1K size for blank doc
				if(WfmSeriesList.Count >= 1)
				{
					if(WfmSeriesList.Count >= 2)
					{
						System.Windows.Forms.MessageBox.Show("6001: Only two waveforms can be opened in a Wave Book", "ArbExpress", MessageBoxButtons.OK, MessageBoxIcon.Information);
						objSeries = null;
						return -1;
					}

					WaveformSeries pObj = (WaveformSeries)WfmSeriesList[0];
					if(pObj.WaveformSize != m_objMainForm.m_nWaveformSize)
					{
						System.Windows.Forms.MessageBox.Show("6002: You can open only file's with " + pObj.WaveformSize + " points in this Wave Book.\n\n To open the file " + filename + " in new window, \n\n" + " Select New Window option in Multi-waveform properties and use File menu's open menu or Toolbar's open button." , "ArbExpress", MessageBoxButtons.OK, MessageBoxIcon.Information);
						objSeries = null;
						return -1;
					}

				}
				// The blank series takes its size and sampling rate from the main form's current
				// settings.
				objSeries.CreateNewWaveform_Series(0, m_objMainForm.m_nWaveformSize, m_objMainForm.m_dbSR);
				
				if(objSeries == null)
					return -1;
				WfmSeriesList.Add(objSeries);

				WaveformView aView = (WaveformView)viewList[0];
				// The new series becomes the active waveform before the rates are aligned and the
				// views redraw it.
				aView.ActiveWaveform = WfmSeriesList.Count -1;
				
				ChangeSamplingRate();
				UpdateAllViews_EX();
				aView.LoadWaveform(WfmSeriesList.Count -1);

				// A second waveform switches on the main form's waveform list so the user can
				// choose between the two.
				if(WfmSeriesList.Count > 1) //Synchronize the two wave forms.
				{
					m_objMainForm.EnableWaveformList(true);
				}				

			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n EXCEPTION:- in NewBlankDocument");
			}
			return 0;
		}
		/// <summary>
		/// Adds a series after checking only the two-waveform limit, with no size check and no file
		/// decoding. It does not align rates, redraw views or load the view, and it returns 0 after
		/// a caught exception.
		/// </summary>
		public int NewDocument_EX(string filename)
		{
			try
			{
				WaveformSeries objSeries = new WaveformSeries(this, true, filename);
				if(WfmSeriesList.Count >= 1)
				{
					WaveformSeries pObj = (WaveformSeries)WfmSeriesList[0];
					if(WfmSeriesList.Count >= 2)
					{
						System.Windows.Forms.MessageBox.Show("6001: Only two waveforms can be opened in a Wave Book", "ArbExpress", MessageBoxButtons.OK, MessageBoxIcon.Information);
						objSeries.Dispose();
						objSeries = null;
						return -1;
					}
				}
				
				if(objSeries == null)
					return -1;
				WfmSeriesList.Add(objSeries);

				WaveformView aView = (WaveformView)viewList[0];
				aView.ActiveWaveform = WfmSeriesList.Count -1;

				if(WfmSeriesList.Count > 1) //Synchronize the two wave forms.
				{
					m_objMainForm.EnableWaveformList(true);
				}
				

			}
			catch(System.Exception objMsg)
			{
				System.Diagnostics.Trace.WriteLine(objMsg.ToString());
			}
			return 0;
		}
		/// <summary>
		/// Opens a file as the next waveform. It returns -1 for the limit, a size mismatch, a
		/// decode failure or any exception, and 0 on success.
		/// </summary>
		public int OpenDocument_EX(string filename)
		{
			try
			{
				WaveformSeries objSeries= new WaveformSeries(this, false, filename); 
				WaveformView objView = (WaveformView)viewList[0];
				if(WfmSeriesList.Count >= 1)
				{
					if(WfmSeriesList.Count >= 2)
					{
						System.Windows.Forms.MessageBox.Show("6001: Only two waveforms can be opened in a Wave Book", "ArbExpress", MessageBoxButtons.OK, MessageBoxIcon.Information);
						objSeries.Dispose();
						objSeries = null;
						return -1;
					}

					WaveformSeries objWfm = (WaveformSeries)WfmSeriesList[0];
					if(objWfm == null)
						return -1;
					// The size is read from the file before decoding, so a mismatched file is
					// refused without being decoded.
					if(!objSeries.CheckFileSize_FromFile(objWfm.WaveformSize))
					{
						System.Windows.Forms.MessageBox.Show("6002: You can open only files with " + objWfm.WaveformSize + " points in this Wave Book.\n\n To open the file " + filename + " in new window, \n\n" + " Select New Window option in Multi-waveform properties and use File menu's open menu or Toolbar's open button." , "ArbExpress", MessageBoxButtons.OK, MessageBoxIcon.Information);
						objSeries = null;
						return -1;

					}

				}
				// The count is 0 or 1 here, which is the slot the new series is about to take, so
				// its dirty flag starts cleared.
				isDirty[WfmSeriesList.Count] = false;	
				int p_nRet = objSeries.WaveformDecode();
				if(p_nRet != 0)
				{
					System.Windows.Forms.MessageBox.Show("7001: Invalid file or no data points available", "ArbExpress", MessageBoxButtons.OK, MessageBoxIcon.Information);
					objSeries = null;
					return -1;

				}
				p_nRet = objSeries.GetFileFormatType(filename);
				// The format check runs before the series is added, so the view's Instrument is
				// already set when the series is drawn.
				if(6 == p_nRet)
				{
					objView.Instrument = 8;
				}
				WfmSeriesList.Add(objSeries);
				objView.ActiveWaveform = WfmSeriesList.Count -1;

				ChangeSamplingRate();
				UpdateAllViews_EX();
				objView.LoadWaveform(WfmSeriesList.Count - 1);


				if(WfmSeriesList.Count > 1) //Synchronize the two wave forms.
				{
					m_objMainForm.EnableWaveformList(true);
				}
			}
			catch(System.Exception objMsg)
			{
				System.Diagnostics.Trace.WriteLine(objMsg.ToString());
				return -1;
			}
			return 0;
		}
		/// <summary>
		/// Same flow as OpenDocument_EX, except that a refusal for the limit or the size returns 0.
		/// A decode failure or a null first entry returns -1, and exceptions are shown in a message
		/// box and then 0 is returned.
		/// </summary>
		public int OpenDocument_in_Existing_Window_EX(string filename, int p_nWfmCount, int p_nWfmSize)
		{
			try
			{
				WaveformSeries objSeries= new WaveformSeries(this, false, filename); 
				if(WfmSeriesList.Count >= 1)
				{
					if(WfmSeriesList.Count >= 2)
					{
						System.Windows.Forms.MessageBox.Show("6001: Only two waveforms can be opened in a Wave Book", "ArbExpress", MessageBoxButtons.OK, MessageBoxIcon.Information);
						objSeries = null;
						return 0;
					}

					WaveformSeries objWfm = (WaveformSeries)WfmSeriesList[0];
					if(objWfm == null)
						return -1;
					if(!objSeries.CheckFileSize_FromFile(objWfm.WaveformSize))
					{
						System.Windows.Forms.MessageBox.Show("6002: You can open only file's with " + objWfm.WaveformSize + " points in this Wave Book.\n\n To open the file " + filename + " in new window, \n" + " Select New Window option in Multi-waveform properties and use File menu's open menu or Toolbar's open button." , "ArbExpress", MessageBoxButtons.OK, MessageBoxIcon.Information);
						objSeries = null;
						return 0;

					}

				}
				
				int p_nRet = objSeries.WaveformDecode();
				if(p_nRet != 0)
				{
					System.Windows.Forms.MessageBox.Show("7001: Invalid file or no data points available", "ArbExpress", MessageBoxButtons.OK, MessageBoxIcon.Information);
					objSeries = null;

				}
				// A decode failure sets objSeries to null above, so this check is how the method
				// returns -1 for it.
				if(objSeries == null)
					return -1;
				WfmSeriesList.Add(objSeries);

				WaveformView aView = (WaveformView)viewList[0];
				aView.ActiveWaveform = WfmSeriesList.Count -1;
				
				ChangeSamplingRate();
				UpdateAllViews_EX();
	
				aView.LoadWaveform(WfmSeriesList.Count -1);

				if(WfmSeriesList.Count > 1) //Synchronize the two wave forms.
				{
					m_objMainForm.EnableWaveformList(true);
				}
			}
			catch(System.Exception e)
			{
				MessageBox.Show(e.ToString());
			}
			return 0;
		}

		/// <summary>
		/// Stores the caller's arrays themselves, not copies, as the document's sample and marker
		/// data.
		/// </summary>
		public void SynchDisplayModuleData(double[] p_adbData, int[] p_aM1, int[] p_aM2)
		{
			m_dbVal = p_adbData;
			m_nMark1 = p_aM1;
			m_nMark2 = p_aM2;
		}
		
		
		/// <summary>
		/// Every view redraws the last series. With an empty list the index passed is -1.
		/// </summary>
		public void UpdateAllViews_EX()
		{
			try
			{
				int lWfmIdx;
				lWfmIdx = WfmSeriesList.Count - 1;
				WaveformView aView;

				for(int i = 0; i < viewList.Count; i++)
				{
					aView = (WaveformView)viewList[i];
					aView.DisplayWaveform_EX(lWfmIdx);
					aView.Update();
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n EXCEPTION in UpdateAllViews_EX");
			}
		
		}
		/// <summary>
		/// Aligns the rates first, so the first view loads the last series with the shared sampling
		/// rate.
		/// </summary>
		public void LoadWaveform()
		{
			WaveformView aView;

			aView = (WaveformView)viewList[0];
			ChangeSamplingRate();
			aView.LoadWaveform(WfmSeriesList.Count - 1);
		}
		/// <summary>
		/// Only acts when two series exist. If ChangeExistingWfm is true, the second series' rate
		/// overwrites the first; otherwise the first's overwrites the second. For example, rates of
		/// 100 and 250 with the flag false both become 100.
		/// </summary>
		private void ChangeSamplingRate()
		{
			if(WfmSeriesList.Count > 1)
			{
				WaveformSeries pEditObj, pConstObj;
				pConstObj =	(WaveformSeries)WfmSeriesList[0];
				pEditObj = (WaveformSeries)WfmSeriesList[1];
				if(m_objMainForm.ChangeExistingWfm == true)
					pConstObj.m_dbSamplingRate = pEditObj.m_dbSamplingRate;
				else
					pEditObj.m_dbSamplingRate = pConstObj.m_dbSamplingRate;
			}
		}
		/// <summary>
		/// Only redraws the views; no data is removed here.
		/// </summary>
		public void DeleteContents()
		{
			UpdateAllViews_EX();
		}

		/// <summary>
		/// If the allocation throws, for example on a negative size, the exception is swallowed.
		/// The ref argument and m_dbVal keep their old values, and 0 is still returned.
		/// </summary>
		public int CreateDoubleData(long p_nSize, ref double[] p_dbVal)
		{
			
			try
			{
				m_dbVal = new double[p_nSize];
				p_dbVal = m_dbVal;
				
			}
			catch
			{
				
			}
			return 0;
		}
		/// <summary>
		/// Same pattern as CreateDoubleData: one array is shared by the field and the caller, and 0
		/// is returned even after a failure.
		/// </summary>
		public int CreateMarker1Data(long p_nSize, ref int[] p_aM1)
		{
			try
			{
				m_nMark1 = new int[p_nSize];
				p_aM1 = m_nMark1;
				
			}
			catch
			{
				
			}
			return 0;
		}
		public int CreateMarker2Data(long p_nSize, ref int[] p_aM2)
		{
			try
			{
				m_nMark2 = new int[p_nSize];
				
				p_aM2 = m_nMark2;
				
			}
			catch
			{
				
			}
			return 0;
		}
		/// <summary>
		/// Creates an empty record and shares it with the caller; the overload below fills in the
		/// fields.
		/// </summary>
		public void CreateWFM2Struct(ref INFO_WFM2 p_objWI2)
		{
			try
			{
				m_objIW2 = new INFO_WFM2();
				p_objWI2 = m_objIW2;
				
				
			}
			catch
			{
					
			}
			
		}
		/// <summary>
		/// The clock is narrowed to float when stored, and the same record is returned whether or
		/// not an exception occurs.
		/// </summary>
		public INFO_WFM2 CreateWFM2Struct(double p_dbClock, long p_nSize, long p_nDatabit)
		{
			try
			{
				m_objIW2 = new INFO_WFM2();
				m_objIW2.dblClock = (float)p_dbClock;
				m_objIW2.lSize = p_nSize;
				m_objIW2.lDataBit = p_nDatabit;
				
				return m_objIW2;		
			}
			catch
			{
				return m_objIW2;
			}
			
		}
		/// <summary>
		/// Unlike the other builders, this one has no try block, so exceptions reach the caller.
		/// </summary>
		public void CreateINFO_WFM(int p_nAction, double p_dbAmp, double p_dbOffset, int p_nStart, int p_nStop, int p_nSize,ref INFO_WFM p_objIW)
		{
			m_objIW = new INFO_WFM();
			m_objIW.lAction = p_nAction;
			m_objIW.dblAmp = p_dbAmp;
			m_objIW.dblOffset = p_dbOffset;
			m_objIW.lStart = p_nStart;
			m_objIW.lStop = p_nStop;
			m_objIW.lSize = p_nSize;
			p_objIW = m_objIW;
		}
		public void CreateSineInfo(double p_dbCycle, double p_dbPhase, ref INFO_SINE p_objSine)
		{
			
			try
			{
				m_objSine = new INFO_SINE();
				m_objSine.dblCycle = p_dbCycle;
				m_objSine.dblPhase = p_dbPhase;
				p_objSine = m_objSine;
				
				
			}
			catch
			{
					
			}
			
			
		}
		/// <summary>
		/// Rise and fall types arrive as long and are cast to int. Cycle, phase, duty and edge
		/// times are copied as doubles.
		/// </summary>
		public void CreateSquareInfo(double p_dbCycle, double p_dblPhase, double p_lDuty, double p_lRiseTime, double p_lFallTime, long p_nRiseType,long p_nFallType, ref INFO_SQUARE p_objSquare)
		{
			
			try
			{
				m_objSquare = new INFO_SQUARE();
				m_objSquare.dblCycle = p_dbCycle;
				m_objSquare.dblPhase = p_dblPhase;
				m_objSquare.lDuty = p_lDuty;
				m_objSquare.lRiseTime = p_lRiseTime;
				m_objSquare.lFallTime = p_lFallTime;
				m_objSquare.lRiseType = (int)p_nRiseType;
				m_objSquare.lFallType = (int)p_nFallType;
				p_objSquare = m_objSquare;
				
			}
			catch
			{
					
			}
			
		}
		/// <summary>
		/// Delay, direction and rise and fall types are cast to int, while the width stays long.
		/// </summary>
		public void CreatePulseInfo(double p_dbCycle, double p_dblPhase, long p_nDelay, long p_n50Width, long p_nDirect,  double p_lRiseTime, double p_lFallTime , long p_nRiseType,long p_nFallType, ref INFO_PULSE p_objPulse)
		{
			
			try
			{
				m_objPulse = new INFO_PULSE();
				m_objPulse.dblCycle = p_dbCycle;
				m_objPulse.dblPhase = p_dblPhase;
				m_objPulse.lDelay = (int)p_nDelay;
				m_objPulse.l50Width = p_n50Width;
				m_objPulse.lDirect = (int)p_nDirect;
				m_objPulse.lRiseTime = p_lRiseTime;
				m_objPulse.lFallTime = p_lFallTime;
				m_objPulse.lRiseType = (int)p_nRiseType;
				m_objPulse.lFallType = (int)p_nFallType;
				p_objPulse = m_objPulse;
				
			}
			catch
			{
					
			}
			
		}
		public void CreateTriInfo(double p_dbCycle, double p_dbPhase, ref INFO_TRI p_objTri)
		{
			
			try
			{
				m_objTri = new INFO_TRI();
				m_objTri.dblCycle = p_dbCycle;
				m_objTri.dblPhase = p_dbPhase;
				p_objTri = m_objTri;
				
			}
			catch
			{
					
			}
			
		}

		private void InitializeComponent()
		{}
		/// <summary>
		/// The base is always set to zero; only the noise type comes from the caller.
		/// </summary>
		public void CreateNoiseInfo(int p_nNoiseType, ref INFO_NOISE p_objNoise)
		{
			
			try
			{
				m_objNoise = new INFO_NOISE();
				m_objNoise.dblBase = 0;
				m_objNoise.lNoiseType = p_nNoiseType;
				p_objNoise = m_objNoise;
				
			}
			catch
			{
					
			}
			
		}
		public void SetWfmParams(int p_nInstrType, double p_nSR, long p_nPts)
		{
			m_nInstrType = p_nInstrType;
			m_nSR = p_nSR;
			m_nPoints = p_nPts;
			
		}
		/// <summary>
		/// An out-of-range index is caught and logged, and null is returned instead.
		/// </summary>
		public WaveformSeries GetWaveformSeries(int p_nWfmPos)
		{
			try
			{
				return (WaveformSeries)WfmSeriesList[p_nWfmPos];
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n Exception in Getwaveform of CalibMDIDoc");
			}
			return null;
		}
		public void SetWaveformSize(long p_nSize)
		{
			m_nPoints = p_nSize;
		}
		/// <summary>
		/// Besides storing the rate, this passes it to the first view, so a view must exist.
		/// </summary>
		public void SetWaveformSamplingRate(double p_dbVal)
		{
			m_nSR = p_dbVal;
			WaveformView pView = (WaveformView)viewList[0];
			pView.SetSamplingRate(p_dbVal);
		}
		/// <summary>
		/// Makes Dispose run only once.
		/// </summary>
		private bool Disposed = false;
		
		/// <summary>
		/// Disposes the views first and then the series, and empties both lists so that a second
		/// call finds nothing to release.
		/// </summary>
		public void Dispose()
		{
			if(!Disposed)
			{
				Disposed = true;
				foreach(WaveformView obj in viewList)
				{
					obj.Dispose();
				}
				foreach(WaveformSeries obj in WfmSeriesList)
				{
					obj.Dispose();
				}
				viewList.Clear();
				WfmSeriesList.Clear();
			}
		}
	}
	
}
