/*
 * Reads waveform files for an instrument connection, either from a local file or by pulling them
 * from the instrument, and classifies the connected instrument by its name. CheckAWGSeries_NEW
 * combines GetInstrType's prefix type with the digits of m_strInstrName into a series code. Both
 * read methods branch on that code, so m_strInstrName has to be set before they run. ReadFileData2
 * either parses a local file into WfmData and the marker arrays or copies its raw bytes into
 * m_cReadBuffDest. ReadFileData1 sends text queries, captures the reply in a local file and strips
 * its block header; for one series it also prefixes a byte-reversed header filled by
 * UpdateAWGHeaderStruct. The paths that create Temp.wfm under the application base directory
 * remove it on success and in their catch blocks.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Globalization;

namespace ArbConnect
{
    public partial class ArbVisa : ArbBase
    {
        // 0x00AA02, Methods, private
        private string GetFileFolderSize(byte[] p_cbuf, ref int p_nj, UInt32 p_nRetCount, ref bool  p_bEOStrgIndictr)
        {
            // Copies bytes from p_cbuf, starting at p_nj, into a string until it reaches
            // p_nRetCount, the byte 0x22, or m_nBufForFileSIZE characters, whichever comes first.
            // p_nj is passed by ref and is left on the byte that stopped the scan, so a caller
            // parsing a reply can continue from there; the stop byte itself is not consumed.
            // Example: the bytes for '1' and '2' followed by 0x22, with p_nj 0, give "12", leave
            // p_nj at 2 and set p_bEOStrgIndictr true.
            string st_FileName = "";
            char [] ch_FileName = new char[m_nBufForFileSIZE];
            int k = 0;
            
            // Cleared first so the flag is true only when the scan stops on a 0x22 byte that lies
            // inside p_nRetCount; running out of data or out of room leaves it false.
            p_bEOStrgIndictr = false;
            while( (p_nj < p_nRetCount) && (0x022 != (p_cbuf[p_nj])) && (k < m_nBufForFileSIZE))
            {						
                // Each byte becomes the char with the same code (0 to 255); no text encoding is
                // applied.
                ch_FileName[k] = (char)(p_cbuf[p_nj]);
                p_nj++;
                k++;
            }
            // The bounds test comes first so p_cbuf[p_nj] is never read past the count when the
            // data ran out.
            if(p_nj < p_nRetCount )
                if(0x022 == p_cbuf[p_nj])
                    p_bEOStrgIndictr = true;
            // When the array is full (k equals m_nBufForFileSIZE) no terminator fits, and the loop
            // below walks the whole array.
            if(k < m_nBufForFileSIZE)	
                ch_FileName[k] = '\0';
            // Stops at the first '\0', so a zero byte inside the copied range also truncates the
            // returned name.
            for (int i = 0; i < ch_FileName.GetLength(0); i++)
            {
                if (ch_FileName[i] == '\0')
                    break;	
                st_FileName += (ch_FileName[i]);	
            }
            return st_FileName;
        }

        /// <summary>
        /// Classifies the instrument from the digits in m_strInstrName alone and caches the number
        /// in m_nInstrModelNumber. Digits are joined regardless of position, so "AWG710" gives 710
        /// and returns 7, while a name with two digit groups such as "AFG3022B-2" gives 30222 and
        /// matches no range. Any failure lands in the catch and ends at 0.
        /// </summary>
        public override UInt32 CheckAWGSeries()
        {
            if (m_strInstrName == "")
                return 0;

            string l_strNumber = "";
            try
            {
                if (m_strInstrName == "")
                    return 0;
                for (int k = 0; k < m_strInstrName.Length; k++)
                {
                    // Char.IsDigit accepts any Unicode decimal digit, unlike the ASCII range test
                    // in CheckAWGSeries_NEW.
                    if (Char.IsDigit(m_strInstrName, k))
                        l_strNumber += m_strInstrName[k];
                }

                // Throws FormatException for an empty digit string and OverflowException above
                // UInt32.MaxValue; the catch swallows both, the method returns 0 and
                // m_nInstrModelNumber keeps its previous value.
                UInt32 l_nInstrModelNumber = Convert.ToUInt32(l_strNumber);
                m_nInstrModelNumber = l_nInstrModelNumber;
                
                // Ranges are half-open and checked in order: 400..799 gives 7, 5000..7999 gives 8,
                // 2000..2999 gives 2 unless the name starts with "AFG", and 300..399 gives 3.
                // Anything else, including an AFG name in the 2000 range, falls to the final
                // return 0.
                if (l_nInstrModelNumber >= 400 && l_nInstrModelNumber < 800)
                    return 7; // Instr_Is_AWGLIVE,
                else if (l_nInstrModelNumber >= 5000 && l_nInstrModelNumber < 8000)
                    return 8; // DPOG
                else if (l_nInstrModelNumber >= 2000 && l_nInstrModelNumber < 3000)
                {
                    if (m_strInstrName.Substring(0, 3) != "AFG")
                        return 2 ; // Instr_Is_MSO2,
                }
                else if (l_nInstrModelNumber >= 300 && l_nInstrModelNumber < 400)
                    return 3; // Instr_Is_AFG_3000Series
            }
            catch
            {
               Trace.WriteLine("ArbVisa Exception in CheckAWGSeries");
            }
            return 0; // Instr_Is_AWG500, p_nSRC = 0x00,  predefined index
        }

        /// <summary>
        /// Returns a type from the name's leading characters: "AWG4" gives 1, then "AWG" gives 0,
        /// "AFG" gives 1, "MDO" gives 2, and anything else keeps the default 3. The AWG4 test must
        /// come before the plain AWG test, since every AWG4 name also starts with AWG. Example:
        /// "AWG4162" gives 1 and "AWG5014" gives 0.
        /// </summary>
        public override int GetInstrType(string p_strInstrName)
        {
          
            int currentFind= 0;       // 0x000
            int startzero = 0;      //0x000
            int Lenth = 3;          //3 hard
            int instrtype = 3;      //3 hard
            try
            {
                // IndexOf with a count searches only the first Lenth + 1 = 4 characters, so a
                // match means the name starts with AWG4. A name shorter than that count makes
                // IndexOf throw ArgumentOutOfRangeException, so any name under four characters,
                // and a null name, ends in the catch and returns 3 without the later tests.
                currentFind = p_strInstrName.IndexOf("AWG4", startzero, Lenth + 1);
                if (-1 != currentFind)
                {
                    instrtype = 1;  //type 1
                }
                else
                {
                    // Only the first three characters are searched here, so a name such as
                    // "XAWG..." does not match.
                    currentFind = p_strInstrName.IndexOf("AWG", startzero, Lenth );
                    if (-1 != currentFind)
                    {
                        instrtype = 0;  //type 0
                    }
                    else
                    {
                        currentFind = p_strInstrName.IndexOf("AFG", startzero, Lenth );
                        if (-1 != currentFind)
                        {
                            instrtype = 1;  //type 1
                        }
                        else
                        {
                            currentFind = p_strInstrName.IndexOf("MDO", startzero, Lenth );
                            if (-1 != currentFind)
                            {
                                instrtype = 2;  //type 2
                            }
                        }
                    }
                }
            }
            catch
            {
               Trace.WriteLine("ArbVisa Exception in IsAWGSeries");
            }
            return instrtype;
           
        }
        /// <summary>
        /// Combines GetInstrType's prefix type with the joined digits of m_strInstrName, storing
        /// the number in m_nInstrModelNumber, and returns the series code that ReadFileData1 and
        /// ReadFileData2 branch on; 8 means no known series. Example: "AFG3022" gives type 1 and
        /// model 3022, which falls in 2000..3999 and returns 3; "MDO3024" gives type 2 and returns
        /// 5. An empty name returns 0 before the try, not 8.
        /// </summary>
        public override int CheckAWGSeries_NEW()
        {
            if (m_strInstrName == "")
                return 0;

            int l_nInstrType = 3;
            string l_strNumber = "";
            try
            {
                if (m_strInstrName == "")
                    return 0;
                for (int k = 0; k < m_strInstrName.Length; k++)
                {
                    // Only ASCII digits are kept; "AWG5014C" yields "5014".
                    if (m_strInstrName[k] >= '0' && m_strInstrName[k] <= '9')
                        l_strNumber += m_strInstrName[k];
                }

                // The type is taken before the conversion, but a conversion failure still sends
                // control to the catch and to the result 8.
                l_nInstrType = GetInstrType(m_strInstrName);

                UInt32 l_nInstrModelNumber = Convert.ToUInt32(l_strNumber);
                m_nInstrModelNumber = l_nInstrModelNumber;

                // Each case returns only when the model falls in one of its half-open ranges; a
                // miss breaks out to the final return 8. Example: type 1 with model 31102 matches
                // none of 300..399, 2000..3999 or 4000..4999 and returns 8.
                switch (l_nInstrType)
                {
                    // Type 0 maps 400..799 to 0, 5000..7999 to 4 and 2000..2999 to 1.
                    case 0:
                        if (l_nInstrModelNumber >= 400 && l_nInstrModelNumber < 800)
                            return 0; // Instr_Is_AWGLIVE,
                        else if (l_nInstrModelNumber >= 5000 && l_nInstrModelNumber < 8000)
                            return 4; // DPOG
                        else if (l_nInstrModelNumber >= 2000 && l_nInstrModelNumber < 3000)
                            return 1;// Instr_Is_MSO2,
                        
                        break;
                    case 1:
                        if (l_nInstrModelNumber >= 300 && l_nInstrModelNumber < 400)
                            return 2; // Instr_Is_AFG_3000Series
                        else if (l_nInstrModelNumber >= 2000 && l_nInstrModelNumber < 4000)
                            return 3;//instr_is_AFG_2000
                        else if (l_nInstrModelNumber >= 4000 && l_nInstrModelNumber < 5000)
                            return 7;

                        break;
                    case 2: //3000-E, 4000-E series
                        if (l_nInstrModelNumber >= 3000 && l_nInstrModelNumber < 4000)
                            return 5;   //3000E
                        else if (l_nInstrModelNumber >= 4000 && l_nInstrModelNumber < 5000)
                            return 6;   //4000E

                        break;
                    // Type 3 is GetInstrType's default for an unrecognised prefix, so such names
                    // return 8 whatever their digits.
                    case 3:
                        return 8;
                    default:
                        break;
                }
            }
            catch
            {
               Trace.WriteLine("ArbVisa Exception in CheckAWGSeries");
            }
            return 8; // Instr_Is_AWG500, p_nSRC = 0x00,  predefined index
        }

        // 0x00AA03, Methods, public
        override public UInt32 ReadFileData2(string p_strFileName, string p_strLocalFFilePath)//Visa32
        {
            // Loads a local waveform file. For series codes 2, 3, 5, 6 and 7 it parses the file
            // through arbLoadWfmDataSize and arbLoadWfmData into WfmData, Marker1 and Marker2;
            // every other code copies the raw bytes into m_cReadBuffDest. Returns 0 on success, 5
            // when the point count is out of range, 4 for an empty raw file, and m_nFAIL for an
            // empty name or any exception.
            string st_name;
            // The C# literal "\\\\" inserts two backslash characters; only the raw-copy branch
            // opens this form, because the parsing branch rebuilds the path with one.
            st_name = p_strLocalFFilePath + "\\\\" + p_strFileName;
            // AppDomain BaseDirectory normally ends with a separator, which is why "Temp.wfm" is
            // appended to it directly.
            string Appdir = AppDomain.CurrentDomain.BaseDirectory;

            try
            {
                INFO_WFM2 m_structWfm2 = new INFO_WFM2();

                if (0 == p_strFileName.Length)
                    return m_nFAIL;

                // Codes 2, 3, 5, 6 and 7 are the results of the type-1 and type-2 cases in
                // CheckAWGSeries_NEW; codes 0, 1, 4 and 8 take the raw-copy branch.
                int nInstrType = CheckAWGSeries_NEW();
                if (3 == nInstrType || 2 == nInstrType || 7 == nInstrType || 5 == nInstrType || 6 == nInstrType)
                {
                    string localPath = p_strLocalFFilePath;
                    st_name = localPath + "\\" + p_strFileName;

                    // lType goes by ref, and later steps test it for 0, 11 and 12, so they act on
                    // whatever value arbLoadWfmDataSize leaves in it.
                    int lType = 0;	//If user wants .Wfm file type, lType must be 0,
                    //if .Rfl file type, lType must be 1,
                    //and if .afc file type, lType must be 2.

                    arbLoadWfmDataSize(ref lType, st_name, ref m_structWfm2);
                    // Check whether loaded file exceeds instrument limitation
                    if (5 == nInstrType || 6 == nInstrType) //3000E or 4000E
                    {
                        // For codes 5 and 6 the point count must lie in 2..131072 inclusive; for
                        // example, 131073 points returns 5.
                        if (2 > m_structWfm2.lSize || 131072 < m_structWfm2.lSize)
                        {
                            return 5; //ERROR_EXCEED_RECLEN
                        }
                    }
                    else
                    {
                        // Code 2 first gets a 10..16384 check and then also passes through the
                        // model check below, so both limits apply to it.
                        if (2 == nInstrType)
                        {
                            if (10 > m_structWfm2.lSize || 16384 < m_structWfm2.lSize)
                            {
                                return 5; //ERROR_EXCEED_RECLEN
                            }
                        }
                        // The model number comes from m_nInstrModelNumber as set by
                        // CheckAWGSeries_NEW: 3021 and 3022 allow up to 65536 points, 4162 up to
                        // 16384, and every other model in this branch up to 131072, all with a
                        // minimum of 2.
                        if (3021 == m_nInstrModelNumber || 3022 == m_nInstrModelNumber)
                        {
                            if (2 > m_structWfm2.lSize || 65536 < m_structWfm2.lSize)
                            {
                                return 5; //ERROR_EXCEED_RECLEN
                            }
                        }
                        else if (4162 == m_nInstrModelNumber) //4162
                        {
                            if (2 > m_structWfm2.lSize || 16384 < m_structWfm2.lSize)
                            {
                                return 5; //ERROR_EXCEED_RECLEN
                            }
                        }
                        else
                        {//AFG31000
                            if (2 > m_structWfm2.lSize || 131072 < m_structWfm2.lSize)
                            {
                                return 5; //ERROR_EXCEED_RECLEN
                            }
                        }
                    }

                    // The three arrays are sized from the reported point count before loading, and
                    // m_nTotalFileDataPoints keeps the same count for callers.
                    long lSkip;
                    long m_lSize = (long)m_structWfm2.lSize;
                    WfmData = new double[m_lSize];
                    m_nTotalFileDataPoints = m_lSize;
                    Marker1 = new int[m_lSize];
                    Marker2 = new int[m_lSize];
                    // lSkip is 2 only when lType is still 0 after the size call; every other type
                    // loads with no skip.
                    if (0 == lType)
                    {
                        lSkip = 2;
                        arbLoadWfmData(lType, st_name, ref m_structWfm2,
                                            WfmData,
                                            Marker1,
                                            Marker2,
                                            lSkip);
                    }
                    else
                    {
                        lSkip = 0;
                        arbLoadWfmData(lType, st_name, ref m_structWfm2,
                                            WfmData,
                                            Marker1,
                                            Marker2,
                                            lSkip);
                    }

                    // Normalisation and the clock copy into scopeWfm happen only for codes 5 and 6
                    // with lType 11 or 12; all other loads reset l_dbMaxVal and l_dbMinVal to 0.
                    if ((5 == nInstrType || 6 == nInstrType) && (11 == lType || 12 == lType))
                    {
                        Normalize(ref WfmData);
                        scopeWfm.dblClock = m_structWfm2.dblClock;
                    }
                    else
                    {
                        l_dbMaxVal = 0d;
                        l_dbMinVal = 0d;
                    }

                    m_structWfm2.lSize = 0;
                    m_structWfm2.dblClock = 0;

                    return 0;
                }
                else
                {
                    
                    // In the raw-copy branch, a first pass copies the file into Temp.wfm in
                    // 1000-byte chunks to count its bytes, and a second pass fills
                    // m_cReadBuffDest, sized from that count.
                    int l_Ret = 0;  //return 
                    UInt32 l_nRetCount = 0;
                    m_fileStream = new FileStream(st_name,
                                                  FileMode.Open, FileAccess.Read);
                    
                    //++ Delete Any Temp of the same name
                    if (File.Exists(Appdir + "Temp.wfm"))
                        File.Delete(Appdir + "Temp.wfm");

                    FileStream fileTempStream = new FileStream(Appdir + "Temp.wfm", FileMode.Create, FileAccess.Write);
                    //### 0x001AF, memory allocation and new buffer

                    byte[] l_cReadBuffDest = new byte[1000];

                    l_nRetCount = 0;
                    // l_Ret is the number of bytes actually read, and the loop stops after the
                    // first read that returns fewer than 1000. Example: a 2500-byte file is read
                    // as 1000, 1000 and 500, giving l_nRetCount 2500; a 2000-byte file needs a
                    // third read that returns 0.
                    do
                    {
                        l_Ret = m_fileStream.Read(l_cReadBuffDest, 0, 1000);
                        fileTempStream.Write(l_cReadBuffDest, 0, l_Ret);
                        l_nRetCount += Convert.ToUInt32(l_Ret);
                      
                    } while (l_Ret == 1000);

                    // An empty source file returns 4; both streams are closed first so that
                    // Temp.wfm is no longer held open when it is deleted.
                    if (m_fileStream.Length == 0)
                    {
                        m_fileStream.Close();
                        fileTempStream.Close();
                         
                        if (File.Exists(Appdir + "Temp.wfm"))
                            File.Delete(Appdir + "Temp.wfm");
                        return 4; //ERROR_NULL_FILE
                    }
                    
                  
                    m_fileStream.Close();
                    fileTempStream.Close();

                    // This pass reopens st_name rather than Temp.wfm, so the bytes placed in
                    // m_cReadBuffDest come from the source file and Temp.wfm is only deleted
                    // afterwards.
                    fileTempStream = new FileStream(st_name,
                                                 FileMode.Open, FileAccess.Read);
                    int l_nM = 0;
                    int l_nDBufInx = 0;
                    m_nTotalBufferSize = l_nRetCount;
                    // m_nTotalBufferSize and m_cReadBuffDest are both set from the first-pass
                    // count, so the buffer holds exactly as many bytes as were seen then.
                    m_cReadBuffDest = new byte[l_nRetCount];

                    do
                    {
                        l_Ret = fileTempStream.Read(l_cReadBuffDest, 0, 1000);

                        // l_nDBufInx runs on across chunks while l_nM restarts at 0 for each one,
                        // so the nth chunk (from 0) lands at offset 1000 × n.
                        while (l_nM < l_Ret)
                        {
                            if(l_nDBufInx <= m_nTotalBufferSize)
                                m_cReadBuffDest[l_nDBufInx] = l_cReadBuffDest[l_nM];
                            l_nM++;
                            l_nDBufInx++;
                        }
                        l_nM = 0;
                        
                    } while (l_Ret == 1000);
                    
                    // m_nTotalFileDataBytes reports the same count as the buffer size.
                    m_nTotalFileDataBytes = l_nRetCount;

                    fileTempStream.Close();
                    
                    //Incase if voilate file sharing for file access
                    if (File.Exists(Appdir + "Temp.wfm"))
                        File.Delete(Appdir + "Temp.wfm");

                    return 0;
                }
            }
            catch
            {
                // Every failure, for example a source file that cannot be opened, removes Temp.wfm
                // and reports m_nFAIL.
                if (File.Exists(Appdir + "Temp.wfm"))
                    File.Delete(Appdir + "Temp.wfm");

                Trace.WriteLine("ArbVisa ReadFileData2 exception");

                return m_nFAIL;
            }
        }
               
        // GetFileSizeFromUI by VISA
        // Indeed this is called from the session layer
        override public UInt32 GetFileSizeFromUI(string p_strFileName, ref int p_nSize)
        {
            // Looks up the instrument's index for p_strFileName with GetFileIndex, then asks
            // GetFileSize for that index. p_nSize is written only on success, when the size is
            // above zero; because l_nSize is unsigned, the <= 0 test catches exactly a size of 0.
            // A nonzero result from either call, or a zero size, gives m_nFAIL, and an exception
            // gives m_nFail.
            UInt32 l_nError = 0;
            UInt32 l_nSize = 0;
            
            try
            {
                int l_nIndex = 0;
                l_nError = GetFileIndex(p_strFileName, ref l_nIndex);
                if (0 != l_nError)
                {
                    return m_nFAIL;
                }
                l_nError = GetFileSize(l_nIndex, ref l_nSize);
                if (0 != l_nError)
                {
                    return m_nFAIL;
                }
                if (l_nSize <= 0)
                    return m_nFAIL;
                else
                {
                    p_nSize = (int)l_nSize;
                    return 0;
                }
            }

            catch
            {
                Trace.WriteLine("Arbvisa exception in GetFileSize(string s)");
            }
            return m_nFail;
        }


        /// <summary>
        /// Fetches a waveform file from the instrument into p_strListVFilePath. Codes 3, 7, 5 and 6
        /// go to the two EMEM readers. Code 0 asks for the file with mmemory:data?, and code 1 sets
        /// up the data source and reads the waveform preamble before sending Curve?. The reply is
        /// captured into the local file and stripped of its block header; for code 1 a header is
        /// prepended, and the result replaces the local file by way of Temp.wfm. Returns 0 on
        /// success or abort, 4 on an empty reply, and m_nFAIL otherwise.
        /// </summary>
        override public UInt32 ReadFileData1(string p_strFileName, string p_strListVFilePath, Int16 l_nCh, bool has2EMEM)
        {
            string l_strPathName = p_strListVFilePath + "\\\\" + p_strFileName;
            string Appdir = AppDomain.CurrentDomain.BaseDirectory;
            string l_str;
            UInt32 l_nRet = 0;
            // A single reply buffer of m_nBUFFERSIZE bytes is reused for every preamble query,
            // with InitializeBufToZero called on it before each read after the first.
            byte[] l_acReadBuffDest = new byte[m_nBUFFERSIZE];
            UInt32 dwSize = 0;
            try
            {
                l_str = "";
                if (0 == p_strFileName.Length)
                    return m_nFAIL;
                int nInstrType = CheckAWGSeries_NEW();
                // Code 8 means CheckAWGSeries_NEW found no known series, so nothing is sent to the
                // instrument.
                if (8 == nInstrType)
                {
                    return m_nFAIL;
                }
                // These readers receive the fixed name "EMEMFile" rather than p_strFileName, and
                // any result other than m_nFail becomes 0.
                if (3 == nInstrType || 7 == nInstrType) //3000 or LIVE- (or AFG LIVE) series
                {
                    l_nRet = ReadFileAFG_EMEM_To_PC("EMEMFile", p_strListVFilePath, l_nCh, has2EMEM);
                    if (m_nFail == l_nRet)
                        return m_nFail;
                    else
                        return 0;
                }
                else if (5 == nInstrType || 6 == nInstrType) //3000E or 4000E
                {
                    l_nRet = ReadFileScopeAFG_EMEM_To_PC("EMEMFile", p_strListVFilePath, l_nCh, has2EMEM);
                    if (m_nFail == l_nRet)
                        return m_nFail;
                    else
                        return 0;
                }
                string command = string.Empty;
                // Each Write or Read below that returns nonzero ends the method with m_nFAIL,
                // possibly after some settings have already been sent to the instrument.
                switch (nInstrType)
                {
                    case 0://1000 series
                        command = "mmemory:data? \"" + p_strFileName + "\"";
                        break;

                    case 1://2000 series
                        // The conversions below parse each preamble reply as a bare number, so the
                        // source, width, encoding and header settings are sent before those
                        // queries.
                        string l_StrData = ":data:source \"" + p_strFileName + "\"";
                        byte[] l_buffCommand = new byte[l_StrData.Length + 1];
                        ConvertStrToByteArray(l_StrData, ref l_buffCommand);
                        l_nRet = Write(l_buffCommand);
                        if (0 != l_nRet)
                            return m_nFAIL;
                        l_StrData = string.Empty;
                        byte[] l_buffCommand1 = new byte[100];
                        l_StrData = ":data:width 2";
                        ConvertStrToByteArray(l_StrData, ref l_buffCommand1);
                        l_nRet = Write(l_buffCommand1);
                        if (0 != l_nRet)
                            return m_nFAIL;
                        l_StrData = string.Empty;
                        byte[] l_buffCommand2 = new byte[100];
                        l_StrData = ":data:encdg rpbinary";
                        ConvertStrToByteArray(l_StrData, ref l_buffCommand2);
                        l_nRet = Write(l_buffCommand2);
                        if (0 != l_nRet)
                            return m_nFAIL;

                        l_StrData = string.Empty;
                        byte[] l_buffCommand3 = new byte[100];
                        l_StrData = ":header off";
                        ConvertStrToByteArray(l_StrData, ref l_buffCommand3);
                        l_nRet = Write(l_buffCommand3);
                        if (0 != l_nRet)
                            return m_nFAIL;

                        l_StrData = string.Empty;

                        LoadFile(1, p_strFileName);

                        //wfmpre:nr_pt?
                        l_StrData = "wfmpre:nr_pt?";
                        byte[] l_buffCommand4 = new byte[l_StrData.Length];
                        ConvertStrToByteArray1(l_StrData, ref l_buffCommand4);
                        l_nRet = Write(l_buffCommand4);
                        if (0 != l_nRet)
                            return m_nFAIL;

                        l_StrData = string.Empty;
                        l_nRet = Read(ref l_acReadBuffDest, m_nBUFFERSIZE, ref dwSize);
                        if (0 != l_nRet)
                            return m_nFAIL;

                        // m_nWfmNrPt later becomes DataPoint and TotalPoint in
                        // UpdateAWGHeaderStruct, so this query has to come before that call.
                        ConvertByteArrayToInt(ref m_nWfmNrPt, l_acReadBuffDest, 0);
                        byte[] l_buffCommand5 = new byte[100];
                        l_StrData = "wfmpre:yoff?";
                        ConvertStrToByteArray(l_StrData, ref l_buffCommand5);
                        l_nRet = Write(l_buffCommand5);
                        if (0 != l_nRet)
                            return m_nFAIL;

                        l_StrData = string.Empty;
                        InitializeBufToZero(ref l_acReadBuffDest);
                        l_nRet = Read(ref l_acReadBuffDest, m_nBUFFERSIZE, ref dwSize);
                        if (0 != l_nRet)
                            return m_nFAIL;

                        l_str = string.Empty;
                        ConvertByteArrayToString(ref l_str, l_acReadBuffDest);
                        // Invariant culture makes a '.' decimal separator parse the same under
                        // every system locale; a reply that is not a number throws, and the catch
                        // returns m_nFAIL.
                        m_nYOff = Convert.ToDouble(l_str, CultureInfo.InvariantCulture);
                        byte[] l_buffCommand6 = new byte[100];
                        l_StrData = "wfmpre:yzero?";
                        ConvertStrToByteArray(l_StrData, ref l_buffCommand6);
                        l_nRet = Write(l_buffCommand6);
                        if (0 != l_nRet)
                            return m_nFAIL;
                        l_StrData = string.Empty;
                        InitializeBufToZero(ref l_acReadBuffDest);
                        l_nRet = Read(ref l_acReadBuffDest, m_nBUFFERSIZE, ref dwSize);
                        if (0 != l_nRet)
                            return m_nFAIL;
                        l_str = string.Empty;
                        ConvertByteArrayToString(ref l_str, l_acReadBuffDest);
                        m_nYZero = Convert.ToDouble(l_str, CultureInfo.InvariantCulture);
                        byte[] l_buffCommand7 = new byte[100];
                        l_StrData = "wfmpre:ymult?";
                        ConvertStrToByteArray(l_StrData, ref l_buffCommand7);
                        l_nRet = Write(l_buffCommand7);
                        if (0 != l_nRet)
                            return m_nFAIL;
                        l_StrData = string.Empty;
                        InitializeBufToZero(ref l_acReadBuffDest);
                        l_nRet = Read(ref l_acReadBuffDest, m_nBUFFERSIZE, ref dwSize);
                        if (0 != l_nRet)
                            return m_nFAIL;
                        l_str = string.Empty;
                        ConvertByteArrayToString(ref l_str, l_acReadBuffDest);
                        m_nYMult = Convert.ToDouble(l_str, CultureInfo.InvariantCulture);
                        byte[] l_buffCommand8 = new byte[100];
                        l_StrData = "wfmpre:xincr?";
                        ConvertStrToByteArray(l_StrData, ref l_buffCommand8);
                        l_nRet = Write(l_buffCommand8);
                        if (0 != l_nRet)
                            return m_nFAIL;

                        l_StrData = string.Empty;
                        InitializeBufToZero(ref l_acReadBuffDest);
                        l_nRet = Read(ref l_acReadBuffDest, m_nBUFFERSIZE, ref dwSize);
                        if (0 != l_nRet)
                            return m_nFAIL;

                        l_str = string.Empty;
                        ConvertByteArrayToString(ref l_str, l_acReadBuffDest);
                        m_nXIncr = Convert.ToDouble(l_str, CultureInfo.InvariantCulture);
                        byte[] l_buffCommand9 = new byte[100];
                        l_StrData = "wfmpre:pt_off?";
                        ConvertStrToByteArray(l_StrData, ref l_buffCommand9);
                        l_nRet = Write(l_buffCommand9);
                        if (0 != l_nRet)
                            return m_nFAIL;
                        InitializeBufToZero(ref l_acReadBuffDest);
                        l_nRet = Read(ref l_acReadBuffDest, m_nBUFFERSIZE, ref dwSize);
                        if (0 != l_nRet)
                            return m_nFAIL;
                        ConvertByteArrayToInt(ref m_nYPtOffset, l_acReadBuffDest, 0);

                        // Queries voltage, offset and clock and fills m_structAWGHeader, which is
                        // written out for code 1 once the reply has been captured.
                        UpdateAWGHeaderStruct();

                        command = "Curve?";
                        break;

                    case 8://undefined series
                        return m_nFAIL;

                    default:
                        break;
                }


                // The chosen query is sent with a 100-byte buffer; its reply is read by
                // ReadFileDataString only after the local file has been recreated.
                byte[] l_buffCommand10 = new byte[100];
                ConvertStrToByteArray(command, ref l_buffCommand10);
                l_nRet = Write(l_buffCommand10);
                if (0 != l_nRet)
                    return m_nFAIL;

                // An existing local file of the same name is removed before the new capture file
                // is created.
                if (File.Exists(l_strPathName))
                {
                    File.Delete(l_strPathName);
                }

                //++ 0x00100, File IO
                m_fileStream = new FileStream(l_strPathName, FileMode.Create, FileAccess.Write);
                BinaryWriter l_binWriter = new BinaryWriter(m_fileStream);
                l_binWriter.BaseStream.Seek(0, SeekOrigin.Begin);
                //-- 0x00100, File IO

                l_nRet = ReadFileDataString();
                // An abort from ReadFileDataString (m_nAbortRd) deletes the partial file and is
                // reported as 0, the same as success; any other nonzero result deletes it and
                // gives m_nFAIL.
                if (l_nRet == m_nAbortRd)
                {
                    l_binWriter.Close();
                    m_fileStream.Close();

                    if (File.Exists(l_strPathName))
                    {
                        File.Delete(l_strPathName);
                    }
                    return 0;
                }
                else if (l_nRet != 0)
                {
                    l_binWriter.Close();
                    m_fileStream.Close();

                    if (File.Exists(l_strPathName))
                    {
                        File.Delete(l_strPathName);
                    }
                    return m_nFAIL;
                }
                // The reply is judged by m_fileStream's length after ReadFileDataString returns;
                // an empty file gives 4.
                if (0 == m_fileStream.Length)
                {
                    l_binWriter.Close();
                    m_fileStream.Close();

                    if (File.Exists(l_strPathName))
                    {
                        File.Delete(l_strPathName);
                    }
                    return 4; //ERROR_NULL_FILE
                }

                //++ 0x11000

                l_binWriter.Close();
                m_fileStream.Close();

                // Temp.wfm is recreated here and becomes the assembled output: the optional header
                // first, then the reply data without its block header.
                if (File.Exists(Appdir + "Temp.wfm"))
                    File.Delete(Appdir + "Temp.wfm");

                FileStream fileTempStream = new FileStream(Appdir + "Temp.wfm", FileMode.Create, FileAccess.Write);
              
                int l_Ret;
                UInt32 l_nRetCount;

                l_Ret = 0;
                l_nRetCount = 0;
                // The captured file is reopened for reading; the block-header skip below leaves
                // its position on the first data byte.
                m_fileStream = new FileStream(l_strPathName, FileMode.Open, FileAccess.Read);
         
                //++ Skip the preceding block header made of '#' and digits
                byte[] l_cSkipChar = new byte[1];	
                int l_nSkipCount = 0;
                int l_nHdrLen = 0;
                l_Ret = m_fileStream.Read(l_cSkipChar, 0, 1);
                if ((l_Ret == 1) && (l_cSkipChar[0] == '#'))
                    l_nHdrLen = 1;
                // Worked example: a reply starting "#41000" then data. The digit after '#' gives
                // the number of length digits, so the loop reads the seventh byte and stops with
                // the count at 6. After the decrement and the rereads below, the stream sits on
                // that seventh byte. If the first byte is not '#', the count drops to -1 and
                // nothing is skipped.
                while ((l_Ret == 1) && (l_nSkipCount < l_nHdrLen))
                {
                    l_Ret = m_fileStream.Read(l_cSkipChar, 0, 1);
                    l_nSkipCount++;
                    if ((l_Ret == 1) && (l_nSkipCount == 1) && (l_cSkipChar[0] >= '0') && (l_cSkipChar[0] <= '9'))
                        l_nHdrLen += 1 + (l_cSkipChar[0] - '0');
                }
                l_nSkipCount--;
                m_fileStream.Seek(0,SeekOrigin.Begin);
                int prc = 0;
                while (prc <= l_nSkipCount)
                {
                    prc++;
                    l_Ret = m_fileStream.Read(l_cSkipChar, 0, 1);
                }
            
                l_nRetCount = 0;
                // Only code 1 gets a header. m_structAWGHeader is written field by field with
                // BinaryWriter into Temp.txt in the current working directory, then read back in
                // chunks whose bytes are reversed into Temp.wfm.
                if (1 == nInstrType)
                {
                    if (File.Exists("Temp.txt"))
                    {
                        File.Delete("Temp.txt");
                    }

                    FileStream fileTempStream1;
                    fileTempStream1 = new FileStream("Temp.txt", FileMode.Create, FileAccess.ReadWrite);
                    BinaryWriter BinaryWriterTemp = new BinaryWriter(fileTempStream1);
                    BinaryWriterTemp.BaseStream.Seek(0, SeekOrigin.Begin);

                    //Fill Header Info
                    byte[] buf_arr = null;
                    byte[] inverted_buf_arr = null;

                    byte[] buf2_arr = null;
                    byte[] inverted_buf2_arr = null;

                    // header block +
                    BinaryWriterTemp.Write(m_structAWGHeader.Id);
                    // This write order fixes the layout that the chunked reads below depend on.
                    BinaryWriterTemp.Flush();
                    BinaryWriterTemp.Write(m_structAWGHeader.Version);
                    BinaryWriterTemp.Flush();
                    BinaryWriterTemp.Write(m_structAWGHeader.Comment);
                    BinaryWriterTemp.Flush();
                    BinaryWriterTemp.Write(m_structAWGHeader.DataPoint);
                    BinaryWriterTemp.Flush();
                    BinaryWriterTemp.Write(m_structAWGHeader.TotalPoint);
                    BinaryWriterTemp.Flush();
                    BinaryWriterTemp.Write(m_structAWGHeader.View);
                    BinaryWriterTemp.Flush();
                    BinaryWriterTemp.Write(m_structAWGHeader.UseTime);
                    BinaryWriterTemp.Flush();
                    BinaryWriterTemp.Write(m_structAWGHeader.HweSetupOffset);
                    BinaryWriterTemp.Flush();
                    BinaryWriterTemp.Write(m_structAWGHeader.IconOffset);
                    BinaryWriterTemp.Flush();
                    BinaryWriterTemp.Write(m_structAWGHeader.DataOffset);
                    BinaryWriterTemp.Flush();
                    BinaryWriterTemp.Write(m_structAWGHeader.ClockSource);
                    BinaryWriterTemp.Flush();
                    BinaryWriterTemp.Write(m_structAWGHeader.Clock);
                    BinaryWriterTemp.Flush();
                    BinaryWriterTemp.Write(m_structAWGHeader.Operation);
                    BinaryWriterTemp.Flush();
                    BinaryWriterTemp.Write(m_structAWGHeader.Filter);
                    BinaryWriterTemp.Flush();
                    BinaryWriterTemp.Write(m_structAWGHeader.Amplitude);
                    BinaryWriterTemp.Flush();
                    BinaryWriterTemp.Write(m_structAWGHeader.Offset);
                    BinaryWriterTemp.Flush();
                    BinaryWriterTemp.Write(m_structAWGHeader.Marker1[0]);
                    BinaryWriterTemp.Flush();
                    BinaryWriterTemp.Write(m_structAWGHeader.Marker1[1]);
                    BinaryWriterTemp.Flush();
                    BinaryWriterTemp.Write(m_structAWGHeader.Marker2[0]);
                    BinaryWriterTemp.Flush();
                    BinaryWriterTemp.Write(m_structAWGHeader.Marker2[1]);
                    BinaryWriterTemp.Flush();
                    BinaryWriterTemp.Write(m_structAWGHeader.Padding);
                    BinaryWriterTemp.Flush();
                    BinaryWriterTemp.Close();
                    fileTempStream1.Close();

                    // Chunk sizes must match, in order, the bytes BinaryWriter produced for each
                    // field above: 2, 2, 26, 4, 4, 2, 2, 4, 4, 4, 2, 8, 2, 2, 8, 8, then four
                    // 2-byte markers and 10 bytes of padding. They add up to 102 bytes, the 0x66
                    // given to DataOffset, and the first 54 end just before ClockSource, the 0x36
                    // given to HweSetupOffset. Changing a field's type shifts every later chunk.
                    inverted_buf_arr = new byte[2];
                    buf_arr = new byte[2];
                    fileTempStream1 = new FileStream("Temp.txt", FileMode.Open, FileAccess.Read);

                    fileTempStream1.Read(buf_arr, 0, 2);
                    // BinaryWriter stores numbers little-endian, and reversing each chunk puts it
                    // in big-endian order; for example, Id 0x4EE9 is written as E9 4E and comes
                    // out as 4E E9. The 26-byte comment is all zero, so reversing it changes
                    // nothing.
                    OffsetSwapPhx(inverted_buf_arr, buf_arr, 0, 2);
                    fileTempStream.Write(inverted_buf_arr, 0, 2);

                    fileTempStream1.Read(buf_arr, 0, 2);
                    OffsetSwapPhx(inverted_buf_arr, buf_arr, 0, 2);
                    fileTempStream.Write(inverted_buf_arr, 0, 2);

                    inverted_buf2_arr = new byte[26];
                    buf2_arr = new byte[26];
                    fileTempStream1.Read(buf2_arr, 0, 26);
                    OffsetSwapPhx(inverted_buf2_arr, buf2_arr, 0, 26);
                    fileTempStream.Write(inverted_buf2_arr, 0, 26);

                    inverted_buf2_arr = new byte[4];
                    buf2_arr = new byte[4];
                    fileTempStream1.Read(buf2_arr, 0, 4);
                    OffsetSwapPhx(inverted_buf2_arr, buf2_arr, 0, 4);
                    fileTempStream.Write(inverted_buf2_arr, 0, 4);
                    fileTempStream1.Read(buf2_arr, 0, 4);
                    OffsetSwapPhx(inverted_buf2_arr, buf2_arr, 0, 4);
                    fileTempStream.Write(inverted_buf2_arr, 0, 4);
                    fileTempStream1.Read(buf_arr, 0, 2);
                    OffsetSwapPhx(inverted_buf_arr, buf_arr, 0, 2);
                    fileTempStream.Write(inverted_buf_arr, 0, 2);
                    fileTempStream1.Read(buf_arr, 0, 2);
                    OffsetSwapPhx(inverted_buf_arr, buf_arr, 0, 2);
                    fileTempStream.Write(inverted_buf_arr, 0, 2);

                    fileTempStream1.Read(buf2_arr, 0, 4);
                    OffsetSwapPhx(inverted_buf2_arr, buf2_arr, 0, 4);
                    fileTempStream.Write(inverted_buf2_arr, 0, 4);
                    fileTempStream1.Read(buf2_arr, 0, 4);
                    OffsetSwapPhx(inverted_buf2_arr, buf2_arr, 0, 4);
                    fileTempStream.Write(inverted_buf2_arr, 0, 4);
                    fileTempStream1.Read(buf2_arr, 0, 4);
                    OffsetSwapPhx(inverted_buf2_arr, buf2_arr, 0, 4);
                    fileTempStream.Write(inverted_buf2_arr, 0, 4);

                    fileTempStream1.Read(buf_arr, 0, 2);
                    OffsetSwapPhx(inverted_buf_arr, buf_arr, 0, 2);
                    fileTempStream.Write(inverted_buf_arr, 0, 2);

                    inverted_buf2_arr = new byte[8];
                    buf2_arr = new byte[8];
                    fileTempStream1.Read(buf2_arr, 0, 8);
                    OffsetSwapPhx(inverted_buf2_arr, buf2_arr, 0, 8);
                    fileTempStream.Write(inverted_buf2_arr, 0, 8);

                    fileTempStream1.Read(buf_arr, 0, 2);
                    OffsetSwapPhx(inverted_buf_arr, buf_arr, 0, 2);
                    fileTempStream.Write(inverted_buf_arr, 0, 2);
                    fileTempStream1.Read(buf_arr, 0, 2);
                    OffsetSwapPhx(inverted_buf_arr, buf_arr, 0, 2);
                    fileTempStream.Write(inverted_buf_arr, 0, 2);

                    fileTempStream1.Read(buf2_arr, 0, 8);
                    OffsetSwapPhx(inverted_buf2_arr, buf2_arr, 0, 8);
                    fileTempStream.Write(inverted_buf2_arr, 0, 8);
                    fileTempStream1.Read(buf2_arr, 0, 8);
                    OffsetSwapPhx(inverted_buf2_arr, buf2_arr, 0, 8);
                    fileTempStream.Write(inverted_buf2_arr, 0, 8);

                    fileTempStream1.Read(buf_arr, 0, 2);
                    OffsetSwapPhx(inverted_buf_arr, buf_arr, 0, 2);
                    fileTempStream.Write(inverted_buf_arr, 0, 2);
                    fileTempStream1.Read(buf_arr, 0, 2);
                    OffsetSwapPhx(inverted_buf_arr, buf_arr, 0, 2);
                    fileTempStream.Write(inverted_buf_arr, 0, 2);
                    fileTempStream1.Read(buf_arr, 0, 2);
                    OffsetSwapPhx(inverted_buf_arr, buf_arr, 0, 2);
                    fileTempStream.Write(inverted_buf_arr, 0, 2);
                    fileTempStream1.Read(buf_arr, 0, 2);
                    OffsetSwapPhx(inverted_buf_arr, buf_arr, 0, 2);
                    fileTempStream.Write(inverted_buf_arr, 0, 2);

                    inverted_buf2_arr = new byte[10];
                    buf2_arr = new byte[10];
                    fileTempStream1.Read(buf2_arr, 0, 10);
                    OffsetSwapPhx(inverted_buf2_arr, buf2_arr, 0, 10);
                    fileTempStream.Write(inverted_buf2_arr, 0, 10);

                    // Temp.txt is closed and removed once the header has been copied; the catch
                    // also removes it if anything here throws.
                    fileTempStream1.Close();
                    if (File.Exists("Temp.txt"))
                    {
                        File.Delete("Temp.txt");
                    }
                }

                // The rest of the captured reply, from the position left by the header skip, is
                // appended to Temp.wfm; l_nRetCount counts only these data bytes, not the 102
                // header bytes.
                byte[] l_cReadBuffDest = new byte[1000];

                do
                {
                    l_Ret = m_fileStream.Read(l_cReadBuffDest, 0, 1000);
                    fileTempStream.Write(l_cReadBuffDest, 0, l_Ret);
                    l_nRetCount += Convert.ToUInt32(l_Ret);

                } while (l_Ret == 1000);

                m_fileStream.Close();

                // The captured file is deleted and replaced by a copy of Temp.wfm. fileTempStream
                // is closed before File.Copy reads the file, and the delete is needed because
                // File.Copy without overwrite throws when the target exists.
                if (File.Exists(l_strPathName))
                {
                    File.Delete(l_strPathName);
                }
              
                fileTempStream.Close();

                File.Copy(Appdir + "Temp.wfm", l_strPathName);
              
                fileTempStream = new FileStream(l_strPathName, FileMode.Open, FileAccess.Read);
               
                //++ Added to Check File Integrity
                UInt32 l_FileSize = 0;
                int l_Index = 0;
                // The integrity check asks the instrument for the file's index and size and fails
                // only when either call errors or the size is 0; l_FileSize is unsigned, so <= 0
                // matches only 0.
                l_nRet = GetFileIndex(p_strFileName, ref l_Index);
                if (0 != l_nRet)
                {
                    if (File.Exists(Appdir + "Temp.wfm"))
                    {
                        fileTempStream.Close();
                        File.Delete(Appdir + "Temp.wfm");
                    }
                    return m_nFAIL;
                }
                l_nRet = GetFileSize(l_Index, ref l_FileSize);
                if (l_FileSize <= 0 || 0 != l_nRet)
                {
                    if (File.Exists(Appdir + "Temp.wfm"))
                    {
                        fileTempStream.Close();
                        File.Delete(Appdir + "Temp.wfm");
                    }
                    return m_nFAIL;
                }
              
                //-- 0x11000
                m_nTotalFileDataBytes = l_nRetCount;

                fileTempStream.Close();
               
                //Incase if voilate file sharing for file access
                if (File.Exists(Appdir + "Temp.wfm"))
                    File.Delete(Appdir + "Temp.wfm");

                return 0;
            }
            catch
            {
               // Both temporary names are removed, and every failure reports m_nFAIL.
               if (File.Exists(Appdir + "Temp.wfm"))
                    File.Delete(Appdir + "Temp.wfm");

                if (File.Exists("Temp.txt"))
                    File.Delete("Temp.txt");

                Trace.WriteLine("ArbVisa ReadFileData1 exception");

                return m_nFAIL;
            }
        }

        /// <summary>
        /// Writes the first size bytes of buffer into dest in reverse order, so dest[0] gets
        /// buffer[size - 1]; for size 4 and buffer 01 02 03 04, dest becomes 04 03 02 01. Both
        /// arrays need at least size bytes or the indexing throws. dest is filled in place through
        /// the caller's reference, and the result is always true.
        /// </summary>
        private bool OffsetSwapPhx(byte[] dest, byte[] buffer, int offset, int size)
        {
            UInt32 l_nCount = Convert.ToUInt32(buffer.Length);
            UInt32 i;
            byte[] _offsetTemp = (byte[])dest;
            for (i = 0; i < size; i++)
            {
                _offsetTemp[i] = buffer[size - i - 1];
            }
            return true;
        }

        /// <summary>
        /// Fills m_structAWGHeader for the code-1 path of ReadFileData1 from three instrument
        /// queries plus fixed values, with DataPoint and TotalPoint taken from m_nWfmNrPt. The
        /// arrays are replaced before the try, so even an early return leaves fresh zeroed Comment,
        /// Marker and Padding arrays. If GetVoltage, GetOffset or GetClock returns false, the
        /// method stops there and every later field keeps its previous value.
        /// </summary>
        private void UpdateAWGHeaderStruct()
        {
            bool l_bRet = false;
            m_structAWGHeader.Comment = new char[26];
            m_structAWGHeader.Marker1 = new short[2];
            m_structAWGHeader.Marker2 = new short[2];
            m_structAWGHeader.Padding = new char[10];
            try
            {
                string l_str = string.Empty;
                l_bRet = GetVoltage(1, ref l_str);
                if (false == l_bRet)
                    return ;
                if (l_str != "")
                {
                    m_structAWGHeader.Amplitude = Convert.ToDouble(l_str);
                }

                string xstr = string.Empty;
                l_bRet = GetOffset(1, ref xstr);
                if (false == l_bRet)
                    return ;
                if (xstr != "")
                {
                    m_structAWGHeader.Offset = Convert.ToDouble(xstr);
                }

                string cstr = string.Empty;
                l_bRet = GetClock(1, ref cstr);
                if (false == l_bRet)
                    return ;
                if (cstr != "")
                {
                    m_structAWGHeader.Clock = Convert.ToDouble(cstr);
                }
                // Both point fields get the same count, the one read from wfmpre:nr_pt? in
                // ReadFileData1.
                m_structAWGHeader.DataPoint = (int)m_nWfmNrPt;

                m_structAWGHeader.TotalPoint = (int)m_nWfmNrPt;
                m_structAWGHeader.Id = 0x4EE9;
                m_structAWGHeader.Version = 0x02;
                for (int i = 0; i < 26; i++)
                {
                    m_structAWGHeader.Comment[i] = '\0';
                }
                
                m_structAWGHeader.View = 0;
                m_structAWGHeader.UseTime = 0;
                m_structAWGHeader.HweSetupOffset = 0x36;
                m_structAWGHeader.IconOffset = 0;
                m_structAWGHeader.DataOffset = 0x66;
                m_structAWGHeader.ClockSource = 0;
                m_structAWGHeader.Operation = 0;
                m_structAWGHeader.Filter = 0;
                m_structAWGHeader.Marker1[0] = 0;
                m_structAWGHeader.Marker1[1] = 0;
                m_structAWGHeader.Marker2[0] = 0;
                m_structAWGHeader.Marker2[1] = 0;
                // The loop sets indices 0 to 8; index 9 is already '\0' because new char[10]
                // starts zeroed.
                for (int i = 0; i < 9; i++)
                {
                    m_structAWGHeader.Padding[i] = '\0';
                }
            }
            catch
            {
                Trace.WriteLine("FillAWG2kHeader exception");
            }
        }	
    }
}
