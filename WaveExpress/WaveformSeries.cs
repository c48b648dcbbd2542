/*
 * Keeps one waveform in memory (its samples, two marker arrays, sampling rate, point count,
 * amplitude and offset) and moves it to and from files through a CFileManager tied to the same
 * CalibMDIDoc. WaveformDecode loads a file, then copies the manager's arrays and header here and
 * pushes size and rate to the document. Saves hand data and m_objIW2 to the manager and may then
 * write .set and .TFS files. Only the three-argument constructor creates the manager; without it,
 * decode returns -1.
 */
using System;
using System.Text;
using ElmeVel;

namespace WaveExpress
{
    /// <summary>
    /// Note to reader
    /// currently  simple waveform series acts WE waveform , if we consider using Arbexpress
    /// for standalone app , use these interfaces , they abstract waveform format from the 
    /// document .
    /// </summary>

    public class WaveformSeries:IDisposable
    {
        /// <summary>
        /// Its first view supplies the data for FileSaveAs and FileSave, and it receives size and
        /// rate after a decode.
        /// </summary>
        private CalibMDIDoc m_objDoc;
        /// <summary>
        /// Created once, in the constructor, for the same document; all file reading and writing
        /// goes through it.
        /// </summary>
        private CFileManager m_objFileManager;
        /// <summary>
        /// Often the very array held by the manager, the view or a caller, because loads, saves and
        /// SetWaveformData assign references rather than copying.
        /// </summary>
        public double[] m_dbVal;
        public int[] m_nMark1;
        public int[] m_nMark2;
        public double m_dbSamplingRate;
        /// <summary>
        /// Updated by reads of WaveformSize, by CreateDoubleData and by decode, but not by
        /// ResizeWaveform or SetWaveformData, so it can differ from the array length until
        /// WaveformSize is read.
        /// </summary>
        public long m_nPoints;
        public string m_sFilePath;
        /// <summary>
        /// Cleared by each save method only after every step up to the companion files has run
        /// without throwing.
        /// </summary>
        private bool m_bNewWfm = true;
        private bool m_bWfmDirty = false;
        /// <summary>
        /// Exchanged with the manager: decode copies it in, and saves overwrite lSize and dblClock
        /// before passing it out.
        /// </summary>
        public INFO_WFM2 m_objIW2;
        public INFO_WFM m_objIW;
        /// <summary>
        /// Passed to every save and to both companion files.
        /// </summary>
        private double m_dbAmplitude = 2.00;
        private double m_dbOffset;
        /// <summary>
        /// Gates both companion files, .set and .TFS, on every save path.
        /// </summary>
        private bool m_bSetFile = true;
        /// <summary>
        /// GetFullInstrumentNameFromID turns this code into the name used for format choice and
        /// companion files; codes above 12 also produce a .TFS file.
        /// </summary>
        private int m_nInstrType;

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
        /// <summary>
        /// Reads the live array length and resyncs m_nPoints to it; a null array reads as 0 and
        /// leaves m_nPoints untouched.
        /// </summary>
        public long WaveformSize
        {
            get
            {
                if (m_dbVal == null)
                {
                    return 0;
                }
                m_nPoints = m_dbVal.GetLength(0);
                return m_dbVal.GetLength(0);
            }
        }
        /// <summary>
        /// Leaves both the document and the manager null.
        /// </summary>
        public WaveformSeries()
        {
        }
        public WaveformSeries(CalibMDIDoc p_objDoc, bool p_bNewWfm, string p_sFileName)
        {
            m_sFilePath = p_sFileName;
            m_objDoc = p_objDoc;
            IsNewWaveform = p_bNewWfm;
            // The manager gets the path at once, so WaveformDecode and the size checks need no
            // separate SetFilePath call.
            m_objFileManager = new CFileManager(p_objDoc);
            m_objFileManager.SetFilePath(this.m_sFilePath);
           
        }
        public bool CreateNewWaveform_Series()
        {
            // Does nothing and always returns false.
            return false;
        }
        /// <summary>
        /// Only stores the values; nothing is allocated and the document is not told.
        /// </summary>
        public void SetWaveformProperties(int p_nInstrType, long p_nPoints, double p_dbSR)
        {
            this.InstrumentID = p_nInstrType;
            this.m_nPoints = p_nPoints;
            this.m_dbSamplingRate = p_dbSR;
        }

        /// <summary>
        /// Allocates fresh zeroed sample and marker arrays of p_nPoints and builds a header with
        /// clock p_dbSR and data bit 0. The document's rate is set to a fixed 100000000.0 whatever
        /// p_dbSR is. Returns false on success and on failure; a null document throws before
        /// allocation, and the catch swallows it.
        /// </summary>
        public bool CreateNewWaveform_Series(int p_nInstrType, long p_nPoints, double p_dbSR)
        {
            try
            {
                this.InstrumentID = p_nInstrType;
                this.m_nPoints = p_nPoints;
                this.m_dbSamplingRate = p_dbSR;
                this.m_objDoc.SetWaveformSamplingRate(100000000.0);
                this.CreateWFM2Struct((double)(m_dbSamplingRate), (long)m_nPoints, 0);
                this.CreateDoubleData(m_nPoints, ref m_dbVal);
                this.CreateMarker1Data(m_nPoints, ref m_nMark1);
                this.CreateMarker2Data(m_nPoints, ref m_nMark2);
                this.m_objDoc.SetWaveformSize((int)m_objIW2.lSize);
            }
            catch
            {
            }

            return false;
        }
        public void SetFilePath(string p_sFileName)
        {
            try
            {


                m_sFilePath = p_sFileName;
                // With a null manager this throws after m_sFilePath is already set, and only the
                // trace records it.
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
                return this.m_dbSamplingRate;
            }
            catch
            {
                 System.Diagnostics.Trace.WriteLine("\n EXCEPTION in GetSamplingRate in WaveformSeries");
            }
            return 0.0d;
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
                if (m_objFileManager == null)
                {
                    return -1;
                }

                // Only a FileDecode result of 0 counts as success; any other code, including a
                // cancelled CSV prompt, is traced as a zero size and returns -1 with this series
                // unchanged.
                int nRet = m_objFileManager.FileDecode();
                if (nRet == 0)
                {
                    // Arrays are taken by reference, so this series and the manager share them
                    // until either is given new ones.
                    this.m_objIW2 = m_objFileManager.GetInfo_wfm2();
                    this.m_dbVal = m_objFileManager.GetData();
                    this.m_nMark1 = m_objFileManager.GetMarker1();
                    this.m_nMark2 = m_objFileManager.GetMarker2();
                    // Rate and size come from the file's header and are then pushed to the
                    // document so both match the loaded file.
                    this.m_dbSamplingRate = m_objIW2.dblClock;
                    this.m_nPoints = m_objIW2.lSize;
                    this.m_objDoc.SetWaveformSize(m_objIW2.lSize);
                    this.m_objDoc.SetWaveformSamplingRate(m_objIW2.dblClock);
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
        /// <summary>
        /// Replaces m_dbVal with a zeroed array and returns that same array through p_dbVal, so the
        /// caller's writes land in this series. A negative size throws OverflowException, which is
        /// swallowed; the result is 0 in every case.
        /// </summary>
        public int CreateDoubleData(long p_nSize, ref double[] p_dbVal)
        {
            try
            {
                m_dbVal = new double[p_nSize];
                p_dbVal = m_dbVal;
                this.m_nPoints = p_nSize;
            }
            catch
            {
            }

            return 0;
        }
        /// <summary>
        /// Same pattern as CreateDoubleData for marker 1, except m_nPoints is not touched.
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
            catch (Exception)
            {
            }

            return 0;
        }

        /// <summary>
        /// Replaces the header with a default one and returns it through p_objWI2.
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
        /// The clock is cast to float before it is stored, so it keeps only single precision;
        /// 100000000.0 survives exactly, but many other rates are rounded.
        /// </summary>
        public INFO_WFM2 CreateWFM2Struct(double p_dbClock, long p_nSize, long p_nDatabit)
        {
            try
            {
                m_objIW2 = new INFO_WFM2();
                m_objIW2.dblClock = (float)p_dbClock;
                m_objIW2.lSize = p_nSize;
                m_objIW2.lDataBit = p_nDatabit;

            }
            catch
            {
            }

            return this.m_objIW2;
        }
        public void CreateINFO_WFM(int p_nAction, double p_dbAmp, double p_dbOffset,
          int p_nStart, int p_nStop, int p_nSize, ref INFO_WFM p_objIW)
        {
            // Fills a new operation header from the arguments, keeps it in m_objIW and returns it
            // through p_objIW.
            m_objIW = new INFO_WFM();
            m_objIW.lAction = p_nAction;
            m_objIW.dblAmp = p_dbAmp;
            m_objIW.dblOffset = p_dbOffset;
            m_objIW.lStart = p_nStart;
            m_objIW.lStop = p_nStop;
            m_objIW.lSize = p_nSize;
            p_objIW = m_objIW;

        }

        /// <summary>
        /// True only when the file's point count equals p_nPoints. The query uses the manager's
        /// stored path and resets the manager's header through the document; any exception gives
        /// false.
        /// </summary>
        public bool CheckFileSize_FromFile(long p_nPoints)
        {
            bool bOK = false;
            try
            {
                long nFileSize = m_objFileManager.GetFileSizeExt();
                if (nFileSize == p_nPoints)
                {
                    bOK = true;
                }

            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("\n Exception in CheckFileSize_FromFile in WfmSeries");
            }

            return bOK;
        }

        /// <summary>
        /// Compares against the in-memory length through WaveformSize, which also resyncs
        /// m_nPoints.
        /// </summary>
        public bool CheckWaveformFileSize(long p_nPoints)
        {
            bool bOK = false;
            if (WaveformSize == p_nPoints)
            {
                bOK = true;
            }
            return bOK;
        }
        public void SetWaveformData(double[] p_dbVal)
        {
            try
            {
                // The array allocated below is replaced at once by the caller's, so m_dbVal ends
                // up referring to p_dbVal itself. A null p_dbVal throws at GetLength, and the
                // catch leaves the fields unchanged.
                long nSize = p_dbVal.GetLength(0);
                if (this.m_dbVal != null)
                {
                    this.m_dbVal = null;
                }
                this.m_dbVal = new double[nSize];
                this.m_dbVal = p_dbVal;

            }
            catch
            {
            }
        }

        public void SetWaveformData(double[] p_dbVal, int[] p_nM1, int[] p_nM2)
        {
            try
            {
                // All three fields end up referring to the caller's arrays, and marker arrays of
                // any length are accepted; a null p_dbVal leaves all three unchanged.
                long nSize = p_dbVal.GetLength(0);
                if (this.m_dbVal != null)
                {
                    this.m_dbVal = null;
                }

                this.m_dbVal = new double[nSize];
                this.m_dbVal = p_dbVal;

                this.m_nMark1 = new int[nSize];
                this.m_nMark1 = p_nM1;

                this.m_nMark2 = new int[nSize];
                this.m_nMark2 = p_nM2;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Grows by zero-padding the tail or shrinks by truncating, for the samples and both
        /// markers; an equal size returns at once. A null sample array throws at the start and the
        /// outer catch leaves everything as it was, while a null marker array becomes a zeroed one
        /// of the new size.
        /// </summary>
        public void ResizeWaveform(long p_nNewSize, int p_nResample)
        {
            try
            {
                long nOldSize = m_dbVal.GetLength(0);
                double nTemp = nOldSize;
                double nNewTemp = p_nNewSize;
                double nIndex = 0;
                long nFloor = 0;
                double[] dbTempData = null;
                int[] nTempMark1 = null;
                int[] nTempMark2 = null;
                if (p_nNewSize > nOldSize)
                {
                    // replace existing waveformdata with new size
                    dbTempData = m_dbVal;
                    m_dbVal = new double[p_nNewSize];
                    Array.Copy(dbTempData, m_dbVal, nOldSize);
                    // copy markers
                    nTempMark1 = m_nMark1;
                    m_nMark1 = new int[p_nNewSize];
                    if (nTempMark1 != null)
                    {
                        Array.Copy(nTempMark1, m_nMark1, nOldSize);
                    }
                    nTempMark2 = m_nMark2;
                    m_nMark2 = new int[p_nNewSize];
                    if (nTempMark2 != null)
                    {
                        Array.Copy(nTempMark2, m_nMark2, nOldSize);
                    }
                }
                else if (p_nNewSize < nOldSize)
                {
                    dbTempData = m_dbVal;
                    m_dbVal = new double[p_nNewSize];
                    // copy data
                    Array.Copy(dbTempData, m_dbVal, (p_nNewSize));
                    // copy marker data
                    nTempMark1 = m_nMark1;
                    m_nMark1 = new int[p_nNewSize];
                    if (nTempMark1 != null)
                    {
                        Array.Copy(nTempMark1, m_nMark1, (p_nNewSize));
                    }
                    nTempMark2 = m_nMark2;
                    m_nMark2 = new int[p_nNewSize];
                    if (nTempMark2 != null)
                    {
                        Array.Copy(nTempMark2, m_nMark2, (p_nNewSize));
                    }
                }
                else
                {
                    return;
                }
                try
                {
                    // Mode 1 overwrites the padded or truncated samples by interpolating linearly
                    // over the old data across the new length; markers are only padded or
                    // truncated. Going from 4 to 8 points, ln 3 maps to index 1.5, halfway between
                    // old[1] and old[2], and ln 7 maps to 3.5, whose floor 3 has no successor, so
                    // old[3] is copied. Going from 8 to 4, ln 1 maps to index 2 and copies old[2].
                    if (p_nResample == 1)
                    {
                        for (int ln = 0; ln < nNewTemp; ln++)
                        {
                            nIndex = ((double)nTemp / (double)nNewTemp) * ln;
                            nFloor = (long)nIndex;
                            if (nFloor + 1 < dbTempData.Length)
                            {
                                m_dbVal[ln] = dbTempData[nFloor] + ((dbTempData[nFloor + 1] -
                                  dbTempData[nFloor]) * (nIndex - nFloor));
                            }
                            else
                            {
                                m_dbVal[ln] = dbTempData[nFloor];
                            }
                        }
                    }
                    else if (p_nResample == 2)// resample Algo 2
                    {
                         // Mode 2 hands the old and new arrays to ResampleAlgo, and any other mode
                         // keeps the plain pad or truncate. Failures here are swallowed after the
                         // size change has already been made.
                         ResampleAlgo objResample = new ResampleAlgo();
                        objResample.Interpolate(dbTempData,ref m_dbVal);

                    }
                }
                catch
                {

                }

                dbTempData = null;
                nTempMark1 = null;
                nTempMark2 = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Saves waveform p_nWfmID of the first view to p_sFileName using the caller's type code.
        /// The manager's path becomes p_sFileName, so the companion files are named after it, while
        /// this series keeps its own m_sFilePath.
        /// </summary>
        public void FileSaveAs(int p_nFileType, string p_sFileName, long p_nWfmSize, int p_nWfmID)
        {
            try
            {
                // The fields are cleared first, so if the view lookup throws, this series is left
                // without data.
                this.m_dbVal = null;
                this.m_nMark1 = null;
                this.m_nMark2 = null;
                WaveformView objView = (WaveformView)m_objDoc.viewList[0];
                m_dbVal = objView.GetWaveformData(p_nWfmID);
                m_nMark1 = objView.GetMarker1(p_nWfmID);
                m_nMark2 = objView.GetMarker2(p_nWfmID);
                // lSize takes the caller's size, not the length of the view's arrays, and dblClock
                // takes this series' rate.
                m_objIW2.lSize = p_nWfmSize;
                m_objIW2.dblClock = m_dbSamplingRate;
                m_objFileManager.SetData(ref m_dbVal, ref m_nMark1, ref m_nMark2);
                m_objFileManager.SetInfo_wfm2(ref m_objIW2);
                StringBuilder sbFileName = new StringBuilder(p_sFileName);
                m_objFileManager.SetFilePath(p_sFileName);
                // A failed write leaves IsNewWaveform as it was.
                if (m_objFileManager.FileSave(p_nFileType, sbFileName, Amplitude, Offset) != 0)
                    throw new System.IO.IOException("Unable to save " + p_sFileName);
                Utils objUtils = new Utils();
                // The .set file is skipped only when GetFileExt returns exactly the lowercase
                // string tfw.
                if (SaveSetFile && (objUtils.GetFileExt(p_sFileName) != "tfw"))
                {
                    string sInstrument = objUtils.GetFullInstrumentNameFromID(this.InstrumentID);
                    m_objFileManager.SaveSetFile(sInstrument, 1, Amplitude, Offset);
                }

                // Codes above 12 also get a .TFS file with frequency 1000000 and phase 0. Both
                // companion writers swallow their own errors, so a failure there still ends with
                // IsNewWaveform false.
                if (SaveSetFile && (this.InstrumentID > 12))
                {
                    string sInstrument = objUtils.GetFullInstrumentNameFromID(this.InstrumentID);
                    m_objFileManager.SaveRFSFile(sInstrument, "Test", 1, Amplitude, Offset, 1000000, 0);
                }
                this.IsNewWaveform = false;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("\n EXCEPTION:- FileSave in WaveformSeries");
                // The exception is rethrown after tracing, so callers see a failed write as an
                // IOException and also see any other error.
                throw;
            }
        }

        /// <summary>
        /// Saves to this series' own path. The type code comes from the path's extension, with the
        /// MDO3/MDO4 flag passed to GetFileExtVal, unless p_bIs2000 forces code 6, which the
        /// manager sends to its 2000 writer.
        /// </summary>
        public void FileSave(long p_nWfmSize, int p_nWfmID,bool p_bIs2000)
        {
            try
            {

                this.m_dbVal = null;
                this.m_nMark1 = null;
                this.m_nMark2 = null;
                Utils objUtils = new Utils();
           
                string sInstrument = objUtils.GetFullInstrumentNameFromID(this.InstrumentID);
                bool bIs2k4k = false;
                if (sInstrument.StartsWith("MDO3") || sInstrument.StartsWith("MDO4"))
                {
                    bIs2k4k = true;
                }


                int nFileExtType = objUtils.GetFileExtVal(this.m_sFilePath, bIs2k4k);
                // overwrite for 2000
                if (p_bIs2000)
                {
                    nFileExtType = 6;
                }

                // These arrays are replaced by the view's arrays a few lines later, while the
                // header still takes p_nWfmSize as lSize.
                m_dbVal = new double[p_nWfmSize];
                m_nMark1 = new int[p_nWfmSize];
                m_nMark2 = new int[p_nWfmSize];
                WaveformView objView = (WaveformView)m_objDoc.viewList[0];
                m_dbVal = objView.GetWaveformData(p_nWfmID);
                m_nMark1 = objView.GetMarker1(p_nWfmID);
                m_nMark2 = objView.GetMarker2(p_nWfmID);
                m_objIW2.lSize = p_nWfmSize;
                m_objIW2.dblClock = m_dbSamplingRate;
                m_objFileManager.SetData(ref m_dbVal, ref m_nMark1, ref m_nMark2);
                m_objFileManager.SetInfo_wfm2(ref m_objIW2);
                StringBuilder sbFileName = new StringBuilder(m_sFilePath);
                m_objFileManager.SetFilePath(m_sFilePath);
                if (m_objFileManager.FileSave(nFileExtType, sbFileName, Amplitude, Offset) != 0)
                    throw new System.IO.IOException("Unable to save " + m_sFilePath);
                if (SaveSetFile && objUtils.GetFileExt(this.m_sFilePath) != "tfw")
                {

                    m_objFileManager.SaveSetFile(sInstrument, 1, Amplitude, Offset);
                }
                if (SaveSetFile && (this.InstrumentID > 12))
                {
                    m_objFileManager.SaveRFSFile(sInstrument, "Test", 1, Amplitude, Offset, 1000000, 0);
                }

                this.IsNewWaveform = false;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("\n EXCEPTION:- FileSave in WaveformSeries");
                throw;
            }
        }

        /// <summary>
        /// Works like FileSave, but writes the arrays already held here instead of fetching them
        /// from a view, and puts p_dbFreq and p_dbPhase into the .TFS file in place of 1000000 and
        /// 0.
        /// </summary>
        public void FileSave_Stdwfm(long p_nWfmSize, int p_nWfmID, bool bIs2000,
          double p_dbFreq, double p_dbPhase)
        {
            try
            {
                Utils objUtils = new Utils();
                string sInstrument = objUtils.GetFullInstrumentNameFromID(InstrumentID);
                bool bIs2k4k = false;
                if (sInstrument.StartsWith("MDO3") || sInstrument.StartsWith("MDO4"))
                {
                    bIs2k4k = true;
                }

                int nFileExtType = objUtils.GetFileExtVal(this.m_sFilePath, bIs2k4k);
                // overwrite for 2000
                if (bIs2000)
                {
                    nFileExtType = 6;
                }
                WaveformView objView = (WaveformView)m_objDoc.viewList[0];
                m_objIW2.lSize = p_nWfmSize;
                m_objIW2.dblClock = m_dbSamplingRate;
                // The header's size is p_nWfmSize even if m_dbVal has a different length.
                m_objFileManager.SetData(ref m_dbVal, ref m_nMark1, ref m_nMark2);
                m_objFileManager.SetInfo_wfm2(ref m_objIW2);
                StringBuilder sbFileName = new StringBuilder(m_sFilePath);
                m_objFileManager.SetFilePath(m_sFilePath);
                if (m_objFileManager.FileSave(nFileExtType, sbFileName, Amplitude, Offset) != 0)
                    throw new System.IO.IOException("Unable to save " + m_sFilePath);
                if (SaveSetFile && (objUtils.GetFileExt(m_sFilePath) != "tfw"))
                {

                    m_objFileManager.SaveSetFile(sInstrument, 1, Amplitude, Offset);
                }

                if (SaveSetFile && (this.InstrumentID > 12))
                {
                    m_objFileManager.SaveRFSFile(sInstrument, "Test", 1, Amplitude, Offset,
                      p_dbFreq, p_dbPhase);
                }

                this.IsNewWaveform = false;
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("\n EXCEPTION:- FileSave in WaveformSeries");
                throw;
            }
        }


        /// <summary>
        /// Returns 0 when the manager reports an error or throws.
        /// </summary>
        public int GetFileFormatType(string p_sFileName)
        {
            int nType = 0;
            try
            {
                nType = this.m_objFileManager.GetFileFormatType(p_sFileName);
            }
            catch
            {
            }
            return nType;
        }

        /// <summary>
        /// Drops references only. Afterwards decode returns -1, and other methods that use the
        /// document or the manager fail into their catch blocks.
        /// </summary>
        public void Dispose()
        {
            this.m_dbVal = null;
            this.m_nMark1 = null;
            this.m_nMark2 = null;
            this.m_objDoc = null;
            this.m_objFileManager = null;
        }


    }
}
