using System;
using System.IO;
using System.Text;

namespace WaveExpress
{
	public class WaveformSeries :IDisposable
	{
		private CalibMDIDoc	m_objDoc;

		public INFO_WFM2		m_objIW2;
		public INFO_WFM			m_objIW;

		public double []			m_dbVal=null;
		public int []			m_nMark1=null;
		public int []			m_nMark2=null;

		public string			m_sFilePath;
		
		public double			m_dbSamplingRate=0;
		public long				m_nPoints=0;

		CFileManager			m_objFileManager=null;

		private bool			m_bWfmDirty=false;
		private bool			m_bNewWfm=true;		//True- Automatic Waveform, False - Waveform from Library with Extention .tfw
		private double			m_dbAmplitude=2;
		private double			m_dbOffset=0;
		private int				m_nInstrType=0;
		private bool			m_bSetFile=true;
		public bool IsNewWaveform
		{
			get
			{
				return m_bNewWfm;
			}

			set
			{
				m_bNewWfm = value;
			}
		}

		public double Amplitude
		{
			get
			{
				return m_dbAmplitude;
			}

			set
			{
				m_dbAmplitude = value;
			}
		}

		public double Offset
		{
			get
			{
				return m_dbOffset;
			}

			set
			{
				m_dbOffset = value;
			}
		}

		public int InstrumentID
		{
			get
			{
				return m_nInstrType;
			}

			set
			{
				m_nInstrType = value;
			}
		}

		public bool SaveSetFile
		{
			get
			{
				return m_bSetFile;
			}

			set
			{
				m_bSetFile = value;
			}
		}

		public long WaveformSize
		{
			get
			{
				if(m_dbVal==null)
					return 0;
				// Reading this property also resyncs m_nPoints to the real array length, so
				// callers can rely on it after data was replaced.
				m_nPoints = m_dbVal.GetLength(0);
				return m_dbVal.GetLength(0);
			}
		}


		public WaveformSeries()
		{
		}


		public WaveformSeries(CalibMDIDoc p_objDoc, bool p_bNewWfm, string p_sFileName)
		{
			m_sFilePath = p_sFileName;

			m_objDoc = p_objDoc;
			IsNewWaveform = p_bNewWfm;

			m_objFileManager = new CFileManager(p_objDoc);

			m_objFileManager.SetFilePath(m_sFilePath);
		}

		public bool CreateNewWaveform_Series()
		{
			return false;
		}

		public void SetWaveformProperties(int p_nInstrType, long p_nPoints, double p_dbSR)
		{
			InstrumentID = p_nInstrType;
			m_nPoints = p_nPoints;
			m_dbSamplingRate = p_dbSR;
		}

		public bool CreateNewWaveform_Series(int p_nInstrType, long p_nPoints, double p_dbSR)
		{
			try
			{
				InstrumentID = p_nInstrType;
				m_nPoints = p_nPoints;
				m_dbSamplingRate = p_dbSR;

				//ReSetting the SR to max_sr
				m_objDoc.SetWaveformSamplingRate(1.0e8);

				//Creating WFM file in memory,for new waveform
				CreateWFM2Struct((double)m_dbSamplingRate, m_nPoints, 0);

				CreateDoubleData(m_nPoints, ref m_dbVal);

				CreateMarker1Data(m_nPoints, ref m_nMark1);

				CreateMarker2Data(m_nPoints, ref m_nMark2);

				// The document size comes from the WFM2 header built above, so it matches
				// m_nPoints.
				m_objDoc.SetWaveformSize((int)m_objIW2.lSize);
			}
			catch
			{
			}
			// Returns false even when creation succeeds, so the result cannot be used to detect
			// failure.
			return false;
		}

		public void SetFilePath(string p_sFileName)
		{
			try
			{
				m_sFilePath = p_sFileName;

				m_objFileManager.SetFilePath(m_sFilePath);
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n Exception in SetFilePath WfmSeries");
			}
		}

		public double GetSamplingRate()
		{
			try
			{
				return m_dbSamplingRate;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n EXCEPTION in GetSamplingRate in WaveformSeries");
			}
			return 0;
		}

		public void SetSamplingRate(double p_dbVal)
		{
			try
			{
				m_dbSamplingRate = p_dbVal;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n EXCEPTION in SetSamplingRate in WaveformSeries");
			}
		}

		public int WaveformDecode()
		{
			try
			{
				if(m_objFileManager==null)
					return -1;

				int nret = m_objFileManager.FileDecode();

				// Only a zero return from FileDecode replaces data, markers, header and the
				// document's size and rate; on any other value the previous waveform stays loaded.
				if( nret == 0 )
				{
					m_objIW2 = m_objFileManager.GetInfo_wfm2();

					m_dbVal = m_objFileManager.GetData();
					m_nMark1 = m_objFileManager.GetMarker1();
					m_nMark2 = m_objFileManager.GetMarker2();

					// Sampling rate and point count are taken from the decoded header, not from
					// the data array length.
					m_dbSamplingRate = (double)m_objIW2.dblClock;
					m_nPoints = m_objIW2.lSize;

					m_objDoc.SetWaveformSize( m_objIW2.lSize);
					m_objDoc.SetWaveformSamplingRate( m_objIW2.dblClock);
				}
				else
				{
					System.Diagnostics.Trace.WriteLine("\n Waveform size is Zero ");
					return -1;
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n Exception in File Decode in Waveform Sereis");
				return -1;
			}
			return 0;
		}

		public int CreateDoubleData(long p_nSize, ref double[] p_dbVal)
		{
			try
			{
				m_dbVal = new double[p_nSize];
				p_dbVal = m_dbVal;
				m_nPoints = p_nSize;
			}
			catch
			{
			}
			return 0;
		}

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
			catch(Exception)
			{
			}

			return 0;
		}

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

		public INFO_WFM2 CreateWFM2Struct(double p_dbClock, long p_nSize, long p_nDatabit)
		{
			try
			{
				m_objIW2 = new INFO_WFM2();

				// The clock is stored as float, so rates beyond float precision lose low digits.
				m_objIW2.dblClock = (float)p_dbClock;
				m_objIW2.lSize = p_nSize;
				m_objIW2.lDataBit = p_nDatabit;
			}
			catch
			{
			}

			return m_objIW2;
		}

		/// <summary>
		/// Just the declaration of the Class INFO_WFM to local class
		/// </summary>
		public void CreateINFO_WFM(int p_nAction, double p_dbAmp, double p_dbOffset, int p_nStart, 
							int p_nStop, int p_nSize, ref INFO_WFM p_objIW	)
		{
			m_objIW = new INFO_WFM();

			m_objIW.lAction	= p_nAction;
			m_objIW.dblAmp	= p_dbAmp;
			m_objIW.dblOffset= p_dbOffset;
			m_objIW.lStart	= p_nStart;
			m_objIW.lStop	= p_nStop;
			m_objIW.lSize	= p_nSize;

			p_objIW = m_objIW;
		}

		/// <summary>
		/// FileSize Check for the FromFile Waveform
		/// </summary>
		/// <param name="p_nPoints"></param>
		/// <returns></returns>
		public bool CheckFileSize_FromFile(long p_nPoints)
		{
			bool bRet = false;
			try
			{
				// Compares against the size the file manager reports for the file on disk, not
				// against decoded data; see CheckWaveformFileSize for that.
				long lnSize = m_objFileManager.GetFileSizeExt();

				if(lnSize == p_nPoints)
					bRet = true;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n Exception in CheckFileSize_FromFile in WfmSeries");
			}

			return bRet;
		}

		/// <summary>
		/// First the file is decoded, and then this function should be called, for
		/// checking whether the m_dbVal is decoded properly or not
		/// </summary>
		/// <param name="p_nPoints"></param>
		/// <returns></returns>
		public bool CheckWaveformFileSize(long p_nPoints)
		{
			bool bRet = false;
			if(WaveformSize == p_nPoints)
				bRet = true;

			return bRet;
		}

		/// <summary>
		/// Only to Set the Waveform Data alone from anywhere
		/// </summary>
		/// <param name="p_dbVal"></param>
		public void SetWaveformData(double []p_dbVal)
		{
			try
			{
				long lnPoints = p_dbVal.GetLength(0);

				m_dbVal = null;
				m_dbVal = new double[lnPoints];

				// The new array is replaced at once by the caller's array, so the series shares
				// p_dbVal rather than holding a copy; later edits by the caller show up here.
				m_dbVal = p_dbVal;
			}
			catch
			{
			}
		}

		/// <summary>
		/// some applications, the Main function will be calling WFMSeries function itself
		/// not using GetWaveformData()
		/// </summary>
		/// <param name="p_dbVal"></param>
		/// <param name="p_nM1"></param>
		/// <param name="p_nM2"></param>
		public void SetWaveformData(double []p_dbVal, int []p_nM1, int []p_nM2)
		{
			try
			{
				long lnPoints = p_dbVal.GetLength(0);

				m_dbVal = null;
				m_dbVal = new double[lnPoints];
				// As above, data and both marker arrays end up as the caller's references; marker
				// arrays of a different length are accepted as they are.
				m_dbVal = p_dbVal;

				m_nMark1 = new int[lnPoints];
				m_nMark1 = p_nM1;

				m_nMark2 = new int[lnPoints];
				m_nMark2 = p_nM2;
			}
			catch
			{

			}

		}

		/// <summary>
		/// If the user has specified a new size for the waveform (in Modify dialog)
		/// then we need to use this function to resample the waveform
		/// </summary>
		/// <param name="p_nNewSize"></param>
		public void ResizeWaveform(long p_nNewSize, int p_nResample)
		{
			try
			{
				// Throws before any change when m_dbVal is null; the outer catch then leaves the
				// waveform as it was.
				long lnPoints = m_dbVal.GetLength(0);
				double i = lnPoints;
				double j = p_nNewSize;
				double x = 0;
				long y = 0;

				double []dbVal = null;

				int []aM1 = null;

				int []aM2 = null;

				// Markers are only copied or truncated, never resampled, so after a resize their
				// positions stay in old sample indices while the data is stretched or squeezed.
				if(p_nNewSize > lnPoints)
				{
					// Enlarge the waveform and copy the data
					dbVal = m_dbVal;
					m_dbVal = new double[p_nNewSize];				
					// On enlarge, the tail beyond the old length stays zero until a resample
					// method overwrites it; with any other p_nResample value the new points remain
					// zero.
					System.Array.Copy(dbVal, m_dbVal, lnPoints);
				
					aM1 = m_nMark1;
					m_nMark1 = new int[p_nNewSize];
					System.Array.Copy( aM1, m_nMark1, lnPoints);

					aM2 = m_nMark2;
					m_nMark2 = new int[p_nNewSize];
					System.Array.Copy( aM2, m_nMark2, lnPoints);
				}
				else if(p_nNewSize < lnPoints)
				{
					// Shrink the waveform and copy the data
					dbVal = m_dbVal;
					m_dbVal = new double[p_nNewSize];                    
					// On shrink, only the first p_nNewSize samples are kept; the saved old array
					// dbVal is what the resample step reads from.
					System.Array.Copy( dbVal, m_dbVal, p_nNewSize);
				
					aM1 = m_nMark1;
					m_nMark1 = new int[p_nNewSize];
					System.Array.Copy( aM1, m_nMark1, p_nNewSize);

					aM2 = m_nMark2;
					m_nMark2 = new int[p_nNewSize];
					System.Array.Copy( aM2, m_nMark2, p_nNewSize);
				}
				else
				{
					// Equal size leaves data and markers untouched and skips resampling entirely.
					return;
				}
			
				try
				{
					if(p_nResample == 1)// WAVEFORM_LINEAR_METHOD
					{
						// j is the new size as a double, so this loop covers every new index, and
						// dbVal still holds the full old data.
						for(int k=0;k<j;k++)
						{
							x = (lnPoints * 1.0 / j) * k;
							y = (long) x;
							long yNext = (y + 1 < lnPoints) ? y + 1 : y;
							// Linear resampling: position x = k * oldSize / newSize, blended
							// between sample y and y+1 by the fraction x - y. Example: 4 points
							// grown to 8 gives x = 2.5 at k = 5, so the result is halfway between
							// samples 2 and 3. The last old sample is repeated because y+1 would
							// run past the end.
							m_dbVal[k] = dbVal[y] + (dbVal[yNext] - dbVal[y]) * (x - y);
						}
					}
					else if( p_nResample == 2)//WAVEFORM_INTERPOLATE_METHOD
					{
						ElmeVel.ResampleAlgo objAlgo = new ElmeVel.ResampleAlgo();
						objAlgo.Interpolate(dbVal, ref m_dbVal);
					}
				}
				catch
				{

				}
			
				// Dropping the old arrays here releases them once the resample step has finished
				// reading them.
				dbVal = null;
				aM1 = null;
				aM2 = null;
			}
			catch
			{

			}
		}

		/// <summary>
		/// This will be called when we need to save the selected waveform as another file
		/// 
		/// </summary>
		/// <param name="p_nFileType"></param>
		/// <param name="p_sFileName"></param>
		/// <param name="p_nWfmSize"></param>
		/// <param name="p_nWfmID"></param>
		public void FileSaveAs(int p_nFileType, string p_sFileName, long p_nWfmSize, int p_nWfmID)
		{
			try
			{
				m_dbVal = null;
				m_nMark1 = null;
				m_nMark2 = null;

				// Data always comes from the first view of the document, whatever view started the
				// save.
				WaveformView objView = (WaveformView)m_objDoc.viewList[0];

				// Previous arrays were cleared first, so if the view call throws the series is
				// left with null data.
				m_dbVal = objView.GetWaveformData(p_nWfmID);
                m_nMark1 = objView.GetMarker1(p_nWfmID);
                m_nMark2 = objView.GetMarker2(p_nWfmID);


				//Here me modify the size of the wfm2 info file, before writing to the file
				m_objIW2.lSize = p_nWfmSize;
				m_objIW2.dblClock = m_dbSamplingRate;

				m_objFileManager.SetData(ref m_dbVal, ref m_nMark1, ref m_nMark2);
				m_objFileManager.SetInfo_wfm2(ref m_objIW2);
				StringBuilder strFileName = new StringBuilder(p_sFileName);
				m_objFileManager.SetFilePath(p_sFileName);
		
				m_objFileManager.FileSave(p_nFileType, strFileName, m_dbAmplitude, m_dbOffset);

				Utils objUtils = new Utils();
				
				// No settings file is written for .tfw targets; the extension test is an exact,
				// case-sensitive match.
				if((SaveSetFile == true)&&(objUtils.GetFileExt(p_sFileName).CompareTo("tfw") != 0))
				{
					string strInstrName = objUtils.GetFullInstrumentNameFromID(InstrumentID);
					m_objFileManager.SaveSetFile(strInstrName, 1, m_dbAmplitude, m_dbOffset);
				}

				// The RF settings file is written only for instrument IDs above 12, independent of
				// the file extension.
				if((SaveSetFile == true)&&(InstrumentID > 12))//12 is for E1410
				{
					string strInstrName = objUtils.GetFullInstrumentNameFromID(InstrumentID);
					m_objFileManager.SaveRFSFile(strInstrName, "Test", 1, m_dbAmplitude, m_dbOffset, 1.0e6, 0);

				}
				// After a successful save the waveform counts as loaded from file rather than new.
				IsNewWaveform = false;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n EXCEPTION:- FileSave in WaveformSeries");
				throw;
			}

		}

		/// <summary>
		/// This Waveform Series Save will be called from A320 and other instruments
		/// </summary>
		/// <param name="p_nWfmSize"></param>
		/// <param name="p_nWfmID"></param>
		public void FileSave(long p_nWfmSize, int p_nWfmID, bool p_bIs2000)
		{
			try
			{
				m_dbVal = null;
				m_nMark1 = null;
				m_nMark2 = null;

				Utils objUtils = new Utils();
				int nExt = objUtils.GetFileExtVal(m_sFilePath);

				if (p_bIs2000 == true)
					//For Hard Disk Based Waveform Generators use .tfw as Format
					nExt = 6;//.tfw

				// These allocations are discarded at once by the view results below.
				m_dbVal = new double[p_nWfmSize];
				m_nMark1 = new int[p_nWfmSize];
				m_nMark2 = new int[p_nWfmSize];

				WaveformView objView = (WaveformView)m_objDoc.viewList[0];

				m_dbVal = objView.GetWaveformData(p_nWfmID);
                m_nMark1 = objView.GetMarker1(p_nWfmID);
                m_nMark2 = objView.GetMarker2(p_nWfmID);

				//Here we modify the size of the wfm2 info file, before writing to the file
				m_objIW2.lSize = p_nWfmSize;
				m_objIW2.dblClock = m_dbSamplingRate;

				m_objFileManager.SetData(ref m_dbVal, ref m_nMark1, ref m_nMark2);
				m_objFileManager.SetInfo_wfm2(ref m_objIW2);
				StringBuilder strFileName = new StringBuilder(m_sFilePath);
				m_objFileManager.SetFilePath(m_sFilePath);
		
				m_objFileManager.FileSave(nExt, strFileName, m_dbAmplitude, m_dbOffset);

				if((SaveSetFile == true)&&(objUtils.GetFileExt(m_sFilePath).CompareTo("tfw") != 0))
				{
					string strInstrName = objUtils.GetFullInstrumentNameFromID(InstrumentID);
					m_objFileManager.SaveSetFile(strInstrName, 1, m_dbAmplitude, m_dbOffset);
				}

				if((SaveSetFile == true)&&(InstrumentID > 12))//12 is for E1410
				{
					string strInstrName = objUtils.GetFullInstrumentNameFromID(InstrumentID);
					m_objFileManager.SaveRFSFile(strInstrName, "Test", 1, m_dbAmplitude, m_dbOffset, 1.0e6, 0);

				}
				IsNewWaveform = false;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n EXCEPTION:- FileSave in WaveformSeries");
				throw;
			}

		}


		/// <summary>
		/// This Waveform Series Save will be called from Standard Waveforms
		/// </summary>
		/// <param name="p_nWfmSize"></param>
		/// <param name="p_nWfmID"></param>
		public void FileSave_Stdwfm(long p_nWfmSize, int p_nWfmID, bool bIs2000, double p_dbFreq, double p_dbPhase)
		{
			try
			{
				Utils objUtils = new Utils();
				int nExt = objUtils.GetFileExtVal(m_sFilePath);

				if(bIs2000 == true)
					nExt = 6;//.tfw

				WaveformView objView = (WaveformView)m_objDoc.viewList[0];

				//Here me modify the size of the wfm2 info file, before writing to the file
				m_objIW2.lSize = p_nWfmSize;
				m_objIW2.dblClock = m_dbSamplingRate;

				// Unlike the other save methods, this one writes whatever m_dbVal and markers the
				// series already holds; the view is fetched but its data is not used.
				m_objFileManager.SetData(ref m_dbVal, ref m_nMark1, ref m_nMark2);
				m_objFileManager.SetInfo_wfm2(ref m_objIW2);
				StringBuilder strFileName = new StringBuilder(m_sFilePath);
				m_objFileManager.SetFilePath(m_sFilePath);
		
				m_objFileManager.FileSave(nExt, strFileName, m_dbAmplitude, m_dbOffset);

				if((SaveSetFile == true)&&(objUtils.GetFileExt(m_sFilePath).CompareTo("tfw") != 0))
				{
					string strInstrName = objUtils.GetFullInstrumentNameFromID(InstrumentID);
					m_objFileManager.SaveSetFile(strInstrName, 1, m_dbAmplitude, m_dbOffset);
				}

				if((SaveSetFile == true)&&(InstrumentID > 12))//12 is for E1410
				{
					string strInstrName = objUtils.GetFullInstrumentNameFromID(InstrumentID);
					// Frequency and phase from the standard waveform go into the RF settings file
					// instead of fixed values.
					m_objFileManager.SaveRFSFile(strInstrName, "Test", 1, m_dbAmplitude, m_dbOffset, p_dbFreq, p_dbPhase);

				}
				IsNewWaveform = false;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("\n EXCEPTION:- FileSave in WaveformSeries");
			}

		}

		/// <summary>
		/// Returns the File Type of the WaveformFile
		/// Also can be used for SetFile Types
		/// </summary>
		/// <param name="p_sFileName"></param>
		/// <returns></returns>
		public int GetFileFormatType(string p_sFileName)
		{
			int nRet = 0;
			try
			{
				// Returns 0 when the file manager throws.
				nRet = m_objFileManager.GetFileFormatType(p_sFileName);
			}
			catch
			{

			}

			return nRet;
		}

		/// <summary>
		/// Only drops references; the file manager and document are not disposed here.
		/// </summary>
		public void Dispose()
		{
			m_dbVal = null;
			m_nMark1 = null;
			m_nMark2 = null;

			m_objDoc = null;
			m_objFileManager = null;
		}


	}
}
