/*
 * Moves waveform samples and two marker channels between files and memory through a
 * CFileInterface, and writes companion instrument setup files beside a saved waveform. Loading
 * runs through FileDecode: the format is detected, the user picks a CSV layout when detection
 * fails, the point count is read into m_objIW2, the document allocates the sample and marker
 * arrays, and the interface fills them. FileSave reads the data, markers and header from fields,
 * so they must come from a load or from SetData and SetInfo_wfm2. StdWfmMgr is a separate thin
 * wrapper that forwards waveform generation and arithmetic calls to CArbStdWfmInterface.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ArbConnect;


using System.IO;
using ElmeVel;
namespace WaveExpress
{
    /// <summary>
    /// CFileManager This class is used to load arbitrary or standard waveform data from
    /// and into a file system.  It processes save and load requests that are passed to
    /// it from the CalibMDIDoc object.
    /// </summary>
    public class CFileManager
    {
        // File manager specific variables
        private string m_sFilePath = null; // File name with path
        private bool m_bFilePathSet = false;
        /// <summary>
        /// Every load, size query and save is delegated to this interface; both constructors create
        /// it.
        /// </summary>
        private CFileInterface m_objFI;
        /// <summary>
        /// Header shared with callers: the interface fills it by ref during loads and size queries,
        /// and SetInfo_wfm2 replaces it before a save.
        /// </summary>
        public INFO_WFM2 m_objIW2 = new INFO_WFM2();
        /// <summary>
        /// CSV layout chosen in the format dialog; FileDecode reads it only after the dialog
        /// returns OK.
        /// </summary>
        public int m_nCsvFormat = 0;

        public int l_HasMarker = 0;
        // arbitrary and standard file specific variables
        public int CSV_VOLT_FORMAT = 1;
        public int CSV_TIME_VOLT_FORMAT = 2;
        public int CSV_NUMBER_VOLT_FORMAT = 3;
        /// <summary>
        /// Format code reported by the interface. It starts at -5 until a query sets it, and -1
        /// after CheckFileFormat triggers the CSV prompt.
        /// </summary>
        private int m_nFileType = -5;

        // data pointers
        private double[] m_dbData;
        private int[] m_nMarker1;
        private int[] m_nMarker2;
        /// <summary>
        /// Allocated fresh, at the sample count, only for type 9 saves.
        /// </summary>
        private UInt16[] m_nThumbnailBuffer;
        // frequency and amplitude
        private long m_nSkip = -1;
        /// <summary>
        /// Overwritten by each FileSave call before any writer runs.
        /// </summary>
        private double m_dbAmplitude = 2;
        private double m_dbOffset;
        private CalibMDIDoc m_objDoc;

        /// <summary>
        /// Loading needs the document: the parameterless GetFileSizeExt and FileDecode call back
        /// into it to reset the header and to allocate arrays.
        /// </summary>
        public CFileManager(CalibMDIDoc p_objDoc)
        {
            this.m_objDoc = p_objDoc;
            this.m_bFilePathSet = true;
            m_objFI = new CFileInterface();
        }// Constructor with document

        /// <summary>
        /// The document stays null here, so the parameterless GetFileSizeExt and FileDecode fail
        /// into their catch blocks; only the path-taking queries, the saves and the companion
        /// writers can succeed.
        /// </summary>
        public CFileManager() { m_objFI = new CFileInterface(); m_objIW2 = new INFO_WFM2(); }


        /// <summary>
        ///  Method that allows you to set the file path for reading and writing file
        ///  system data.  It is a wrapper function for the DLL write.
        /// </summary>
        /// <param name="p_sPath"></param>
        public void SetFilePath(string p_sPath)
        {
            // The path is stored before forwarding, so GetFilePath and the companion writers see
            // it even if the interface call throws; that exception is swallowed.
            this.m_sFilePath = p_sPath;
            try
            {
                if (m_objFI != null)
                {
                    this.m_objFI.SetFilePath(p_sPath);

                }
            }
            catch
            {
            }
        }

        public string GetFilePath()
        {
            return this.m_sFilePath;
        }
        ///<summary>
        /// GetFileSizeExt(). Method that returns the waveform size for the file you want to load
        /// </summary>
        public long GetFileSizeExt()
        {
            // Resets m_objIW2 through the document, then lets the interface fill the size for the
            // stored path with format 0. The interface's return code is ignored, so the result is
            // whatever lSize holds afterwards, even after an exception; m_nFileType is updated as
            // a side effect.
            try
            {
                int nPoints = 0;
                StringBuilder sbFileName = new StringBuilder(m_sFilePath);
                //
                this.m_objDoc.CreateWFM2Struct(ref m_objIW2);
                m_objFI.LoadWaveformDataSize(ref this.m_nFileType, nPoints, sbFileName,
                  ref m_objIW2);

            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("\n EXCEPTION in GetFileSizeExt()");
            }
            return m_objIW2.lSize;

        }

        public long GetFileSizeExt(string p_sFileName)
        {
            // Unlike the parameterless overload, this does not reset the header through the
            // document, so it works without one; it still overwrites m_objIW2 and m_nFileType.
            // Returns -1 unless the interface reports 0.
            try
            {
                int nPoints = 0;
                StringBuilder sbFileName = new StringBuilder(p_sFileName);
                int nRet = m_objFI.LoadWaveformDataSize(ref this.m_nFileType, nPoints, sbFileName,
                  ref m_objIW2);
                if (nRet == 0)
                {
                    return m_objIW2.lSize;
                }
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("\n EXCEPTION in GetFileSizeExt()");
            }
            return -1;


        }
        public int GetFileFormatType(string p_sFileName)
        {
            // Runs the same size query only to learn the format code; a nonzero return or an
            // exception yields 0.
            try
            {
                int nPoints = 0;

                StringBuilder sbFileName = new StringBuilder(p_sFileName);
                int nRet = m_objFI.LoadWaveformDataSize(ref this.m_nFileType, nPoints, sbFileName,
                  ref m_objIW2);
                if (nRet == 0)
                {
                    return m_nFileType;
                }
            }
            catch
            {

            }
            return 0;
        }
        /// <summary>
        /// FileDecode() This method will determine the file that you are loading and decode it
        /// appropriately. Afterwards, it will transfer a pointer to document which will then be
        /// called by the view.  If the file format is unknown, a dialog box and variable will have to be
        /// passed in to let the file manager know the file format.
        /// </summary>
        /// <returns> 0  if success and err n otherwise </returns>
        public int FileDecode()
        {
            // Stays 0 unless the CSV prompt or a type 8 file changes it.
            int nSelectedFormat = 0;
            int nRet = 0;
            try
            {
                StringBuilder sbFileName = new StringBuilder(this.m_sFilePath);
                //
                this.m_objDoc.CreateWFM2Struct(ref m_objIW2);
                // create the info wfm
                m_objFI.CheckFileFormat(ref m_nFileType, sbFileName);

                //if the format is uknown, make a prompt to ask what the file format is.
                if (m_nFileType == -1)
                {
                    // The dialog receives this manager through SetParent, and the choice is read
                    // back from m_nCsvFormat, not from the local passed by ref. Cancelling returns
                    // -1 before any size query or allocation.
                    CSVFormatSelection objCSVFile = new CSVFormatSelection(ref nSelectedFormat);
                    objCSVFile.SetParent(this);
                    DialogResult l_result = objCSVFile.ShowDialog();
                    if (DialogResult.OK == l_result)
                    {
                        nSelectedFormat = m_nCsvFormat;

                    }
                    else
                    {
                        nSelectedFormat = 0;
                        return -1;
                    }

                }
                // A type 8 file is loaded with selected format 5.
                if(m_nFileType == 8)
                {
                    nSelectedFormat = 5;

                }
                //
                m_objFI.LoadWaveformDataSize(ref m_nFileType, nSelectedFormat, sbFileName,
                  ref m_objIW2);
                // A point count of zero or less ends the load before the document allocates
                // anything, so m_dbData and the markers keep their previous arrays.
                if (m_objIW2.lSize <= 0)
                {
                    return -1;
                }
                //
                m_objDoc.CreateDoubleData(this.m_objIW2.lSize, ref this.m_dbData);
                m_objDoc.CreateMarker1Data(this.m_objIW2.lSize, ref this.m_nMarker1);
                m_objDoc.CreateMarker2Data(this.m_objIW2.lSize, ref this.m_nMarker2);
                // The skip value is set only here and never cleared, so after a type 0, 1 or 8
                // file every later load and save on this manager passes 2.
                if ((m_nFileType == 0) || (m_nFileType == 1) || (m_nFileType == 8))
                {
                    this.m_nSkip = 2;
                }
                if (m_nFileType == 8)
{
                  nSelectedFormat = 5;
                }
                // The interface's return code becomes FileDecode's result;
                // WaveformSeries.WaveformDecode treats only 0 as success.
                nRet = m_objFI.LoadWaveformDataInterface(
                  this.m_nFileType,
                  (int)nSelectedFormat,
                  sbFileName,
                  ref this.m_objIW2,
                  this.m_dbData,
                  this.m_nMarker1,
                  this.m_nMarker2,
                  this.m_nSkip);


            }
            catch
            {
                return -1;
            }
            //
            return nRet;
        }

        /// <summary>
        /// FileSave():: This method takes the waveform currently set and saves it in the given file format.
        /// It must receive the setup parameters of the instrument the file is to be saved for;
        /// these are used to calculate important aspects of the waveform.
        /// </summary>
        /// <param name="lType"> file format type </param>
        /// <param name="filename"> file to write </param>
        /// <param name="p_dbAmp"> The amplitude of the waveform in volts(peak to peak) </param>
        /// <param name="p_dbOff"> offset of the waveform in volts</param>
        /// <returns> returns 0 if no errors</returns>
        public int FileSave(int lType, StringBuilder filename, double p_dbAmp, double p_dbOff)
        {

            // The result stays -1 if anything below throws, because the catch swallows the
            // exception.
            int nRet = -1;
            this.m_dbAmplitude = p_dbAmp;
            this.m_dbOffset = p_dbOff;

            try
            {

                // Data and markers come from fields, not parameters, so SetData or an earlier
                // FileDecode must have supplied them.
                m_dbData = this.GetData();
                m_nMarker1 = this.GetMarker1();
                m_nMarker2 = this.GetMarker2();
                if (lType == 6)	//if type is 2000
                {
                    nRet = m_objFI.Save2000WaveformData(m_dbAmplitude, m_dbOffset, filename,
                      ref m_objIW2, m_dbData, m_nMarker1, m_nMarker2,
                      m_nSkip);
                }
                else if (lType == 9)
                {
                  // The type 9 writer gets a new zeroed buffer the length of the sample array; a
                  // null m_dbData throws here and the save returns -1.
                  m_nThumbnailBuffer = new UInt16[m_dbData.Length];
                  nRet = m_objFI.Save3000WaveformData(lType, filename,
                    ref m_objIW2, m_nThumbnailBuffer, m_dbData, m_nMarker1, m_nMarker2);
                }
               
                else if (lType == 10)//if type is Heritage
                {
                  // This writer receives amplitude and offset but no marker arrays and no skip
                  // value.
                  nRet = m_objFI.SaveScopeArbWaveformData(lType, filename,
                    ref m_objIW2, m_dbData, m_dbAmplitude, m_dbOffset);
                }
                else
                {
                  // Every remaining type code goes to the generic writer along with the markers
                  // and the skip value.
                  nRet = m_objFI.SaveWaveformData(lType, filename,
                    ref m_objIW2, m_dbData, m_nMarker1, m_nMarker2,
                    m_nSkip);
                }

            }
            catch
            {
            }
            return nRet;
        }


        // get method wrappers
        public double GetFileClock()
        {
            return (this.m_objIW2.dblClock);
        }

        public long GetFileSize()
        {
            return (this.m_objIW2.lSize);
        }

        public double[] GetFileData()
        {
            return (this.m_dbData);
        }

        // Setter Methods
        public void SetInfo_wfm2(ref INFO_WFM2 p_WF2)
        {
            // The header replaced here is used by the next FileSave and supplies the clock written
            // into the companion files.
            this.m_objIW2 = p_WF2;
        }

        public INFO_WFM2 GetInfo_wfm2()
        {
            return this.m_objIW2;
        }

        /// <summary>
        /// Only the references are stored, so later edits to the caller's arrays change what
        /// FileSave writes.
        /// </summary>
        public void SetData(ref double[] p_aData, ref int[] p_aM1, ref int[] p_aM2)
        {
            this.m_dbData = p_aData;
            this.m_nMarker1 = p_aM1;
            this.m_nMarker2 = p_aM2;
        }

        public double[] GetData()
        {
            return this.m_dbData;
        }

        public int[] GetMarker1()
        {
            return this.m_nMarker1;
        }

        public int[] GetMarker2()
        {
            return this.m_nMarker2;
        }

        public int GetFileType()
        {
            return this.m_nFileType;
        }

        public void SaveSetFile(string p_sInstrument, uint p_nCh, double p_dbAmp, double p_dbOffset)
        {
            try
            {
                // Instrument names starting with MDO3 or MDO4 get AFG command lines instead of the
                // MAGIC 4000 layout.
                bool bIsMDO3 = false;
                if (p_sInstrument.StartsWith("MDO3") || p_sInstrument.StartsWith("MDO4"))
                {
                    bIsMDO3 = true;
                }
                Utils objUtils = new Utils();
                string wavname =  objUtils.ExtractNamefrompath(this.m_sFilePath);
                string sSetFilePath = objUtils.RemoveFileExt(this.m_sFilePath);
                // The .set file sits beside the waveform, at the stored path with RemoveFileExt
                // applied; CreateText overwrites an existing file.
                string sName = sSetFilePath + ".set";
                char quote = '\"';
                FileInfo tfw = new FileInfo(sName);
                StreamWriter sw = tfw.CreateText();
                if (!bIsMDO3)
                {
                    sw.WriteLine("MAGIC 4000");
                    sw.WriteLine("Version 3");

                    sw.WriteLine("Instrument " + p_sInstrument);
                    // For channel 2 and amplitude 0.5 this block writes Ch2WaveformSequence with
                    // the quoted name from ExtractNamefrompath, then Ch2Amplitude 0.5.
                    sw.WriteLine("Ch" + p_nCh + "WaveformSequence " + quote + wavname + quote);
                    sw.WriteLine("Ch" + p_nCh + "Amplitude " + p_dbAmp);
                    sw.WriteLine("Ch" + p_nCh + "Offset " + p_dbOffset);
                    sw.WriteLine("Clock " + this.m_objIW2.dblClock);
                    sw.WriteLine("ClockReference Internal");

                }
                else
                {
                    sw.WriteLine("# Instrument " + p_sInstrument);
                    sw.WriteLine(":AFG:AMPLITUDE " + p_dbAmp);
                    sw.WriteLine(":AFG:OFFSET " + p_dbOffset);
                    // The header's dblClock is written as the AFG frequency, the same value the
                    // other layout writes as Clock.
                    sw.WriteLine(":AFG:FREQUENCY " + this.m_objIW2.dblClock);
                }
              

                // Exceptions anywhere above are swallowed, so the caller gets no sign of a failed
                // write.
                sw.Close();


            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes a .TFS file holding one block of settings per channel. The channel count comes
        /// from GetChannelFromInstrument; a non-numeric result makes Int32.Parse throw before the
        /// file is created, and the catch swallows it.
        /// </summary>
        public void SaveRFSFile(string p_sInstrument, string p_sTFWName, uint p_nCh, double p_dbAmp,
          double p_dbOffset, double p_dbFreq, double p_dbPhase)
        {

            try
            {
                Utils objUtils = new Utils();
                string sTfwName = objUtils.ExtractNamefrompath(this.m_sFilePath);
                string sChannel = objUtils.GetChannelFromInstrument(p_sInstrument);
                int nNumberOfChannel = Int32.Parse(sChannel);
                string sRfsName = objUtils.RemoveFileExt(this.m_sFilePath);
                string sName = sRfsName + ".TFS";
                FileInfo tfw = new FileInfo(sName);
                StreamWriter sw = tfw.CreateText();
                // Each block repeats the same values with the 1-based channel index appended to
                // every key and a tab before the value; two channels give FUNCTION1 File, then
                // later FUNCTION2 File.
                for (int lLoop = 1; lLoop <= nNumberOfChannel; lLoop++)
                {
                    sw.WriteLine("FREQUENCY_CONCURRENT" + lLoop + "\t" + "On");
                    sw.WriteLine("FUNCTION" + lLoop + "\t" + "File");
                    // The function file is written as a slash followed by the waveform's name.
                    sw.WriteLine("FUNCTION_FILE" + lLoop + "\t" + "/" + sTfwName);
                    sw.WriteLine("VOLTAGE_CONCURRENT" + lLoop + "\t" + "Off");
                    sw.WriteLine("AMPLITUDE_UNIT" + lLoop + "\t" + "Vpp");
                    sw.WriteLine("AMPLITUDE_VPP" + lLoop + "\t" + p_dbAmp);
                    sw.WriteLine("OFFSET" + lLoop + "\t" + p_dbOffset);
                    sw.WriteLine("AMPLITUDE_OR_LEVEL" + lLoop + "\t" + "Amplitude");
                    sw.WriteLine("INVERT" + lLoop + "\t" + "Off");
                    sw.WriteLine("FREQUENCY" + lLoop + "\t" + p_dbFreq);
                    sw.WriteLine("FREQUENCY_OR_PERIOD" + lLoop + "\t" + "Frequency");
                    sw.WriteLine("PHASE" + lLoop + "\t" + p_dbPhase);
                    sw.WriteLine("RUN_MODE" + lLoop + "\t" + "Continuous ");
                }
                sw.Close();

            }
            catch
            {
            }


        }





    }
    /// <summary>
    /// Forwards each call to CArbStdWfmInterface, passing the header, the shape parameters and the
    /// caller's array, which is the output buffer.
    /// </summary>
    public class StdWfmMgr
    {
        private CFileInterface m_FileInterface;
        private CArbStdWfmInterface m_StdWfmInterface;
        public bool m_bIsTourbillon;
        private double[] dblData;
        public StdWfmMgr()
        {
            m_FileInterface = new CFileInterface();
            m_StdWfmInterface = new CArbStdWfmInterface();
            this.dblData = null;
            m_bIsTourbillon = false;
        }

        /// <summary>
        /// creates a sine wave
        /// </summary>
        /// <param name="p_objIW"></param>
        /// <param name="p_objSine"></param>
        public void MakeSineWaveform(double[] dblData, ref INFO_SINE p_objSine,
          ref INFO_WFM p_objIW)
        {
            // This method, MakeSweepWaveform and MakeMultiToneWaveform take the array first and
            // the header last, but each one forwards in the interface's order.
            m_StdWfmInterface.MakeSineWaveform(ref p_objIW, ref p_objSine, dblData);

        }

        public void MakeSquareWaveform(ref INFO_WFM p_objIW, ref INFO_SQUARE p_objSquare,
          double[] dblData)
        {
            m_StdWfmInterface.MakeSquareWaveform(ref p_objIW, ref p_objSquare, dblData);
        }

        public void MakePulseWaveform(ref INFO_WFM p_objIW, ref INFO_PULSE p_objPulse,
          double[] dblData)
        {
            m_StdWfmInterface.MakePulseWaveform(ref p_objIW, ref p_objPulse, dblData);
        }

        public void MakeTriangleWaveform(ref INFO_WFM p_objIW, ref INFO_TRI p_objTri,
          double[] dblData)
        {
            m_StdWfmInterface.MakeTriangleWaveform(ref p_objIW, ref p_objTri, dblData);
        }

        public void MakeNoiseWaveform(ref INFO_WFM p_objIW, ref INFO_NOISE p_objNoise,
          double[] dblData)
        {
            m_StdWfmInterface.MakeNoiseWaveform(ref p_objIW, ref p_objNoise, dblData);
        }

        public void MakeSincWaveform(ref INFO_WFM p_objIW, ref INFO_SINC p_objSinc,
          double[] dblData)
        {
            m_StdWfmInterface.MakeSincWaveform(ref p_objIW, ref p_objSinc, dblData);
        }

        public void MakeExpRiseWaveform(ref INFO_WFM p_objIW, ref INFO_EXPRISE p_objExpRise,
          double[] dblData)
        {
            m_StdWfmInterface.MakeExpRiseWaveform(ref p_objIW, ref p_objExpRise, dblData);
        }

        public void MakeExpDecayWaveform(ref INFO_WFM p_objIW, ref INFO_EXPRISE p_objExpRise,
          double[] dblData)
        {
            m_StdWfmInterface.MakeExpDecayWaveform(ref p_objIW, ref p_objExpRise, dblData);
        }

        public void MakeLorentzWaveform(ref INFO_WFM p_objIW, ref double p_dblSR,
          ref INFO_LORENTZ p_objLorentz, double[] dblData)
        {
            m_StdWfmInterface.MakeLorentzWaveform(ref p_objIW, ref p_dblSR, ref p_objLorentz, dblData);
        }
        public void MakeSweepWaveform(double[] dblData, ref double p_dblSR,
          ref INFO_SWEEP p_objSweep, ref INFO_WFM p_objIW)
        {
            m_StdWfmInterface.MakeSweepWaveform(ref p_objIW, ref p_dblSR, ref p_objSweep, dblData);
        }

        public void MakeMultiToneWaveform(double[] dblData, ref double p_dblSR,
          ref INFO_MULTITONE p_objTone, ref INFO_WFM p_objIW)
        {
            m_StdWfmInterface.MakeMultiToneWaveform(ref p_objIW, ref p_dblSR, ref p_objTone, dblData);
        }

        public void MathScalar(int p_nAction, double[] p_dbWfmData, double p_dbVal,
          int p_nStart, int p_nStop)
        {
            try
            {
                // Exceptions from the interface are traced and swallowed, and p_dbWfmData is left
                // in whatever state the call reached.
                m_StdWfmInterface.MathScalar(p_nAction, p_dbWfmData, p_dbVal, p_nStart, p_nStop);
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("\n Exception in MathScalar in StdWfmMgr ");
            }

        }

        public void MathVector(int p_nAction, double[] p_dbWfmData, double[] p_dbClipBaordData,
          double p_dbVal, int p_nStart, int p_nStop)
        {
            try
            {
                // Uses the same trace-and-swallow handling as MathScalar.
                m_StdWfmInterface.MathVector(p_nAction, p_dbWfmData, p_dbClipBaordData,
                  p_dbVal, p_nStart, p_nStop);
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("\n Exception in MathVector in StdWfmMgr ");
            }

        }

    }
}
