/*
 * Works out which kind of generator m_strInstrName names, then moves waveform data between the
 * instrument, disk and memory according to that kind. CheckAWGSeries_NEW combines GetInstrType's
 * prefix test with the digits in the name to pick an eInstrModel value, and both ReadFileData1 and
 * ReadFileData2 branch on that value. ReadFileData2 loads a local file either through
 * arbLoadWfmData into WfmData, Marker1 and Marker2, or as raw bytes into m_cReadBuffDest.
 * ReadFileData1 sends SCPI queries, saves the reply to a local file and strips its block prefix;
 * for E_FG it also puts a byte-reversed header built by UpdateAWGHeaderStruct in front of the
 * data. Temp.wfm in the application base directory and Temp.txt in the working directory are
 * scratch files that the methods delete again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Globalization;


namespace ArbConnect
{
	public partial class ArbVisa : ArbBase
	{
        /// <summary>
        /// Classifies the instrument by the number formed from every digit in m_strInstrName, in
        /// order, ignoring letters. For example "AWG5002A" gives 5002 and so E_5000_GEN, and
        /// "AWG710" gives 710 and so E_600_GEN. An empty name, digits that do not parse, or a
        /// number outside the four ranges all end at E_ARB_ERROR.
        /// </summary>
        public override uint CheckAWGSeries()
        {
            // An empty name is rejected before any parsing, so m_nInstrModelNumber keeps its
            // previous value.
            if (m_strInstrName == "")
                return (uint)eInstrModel.E_ARB_ERROR;

            string strInstrModelNumber = "";

            try
            {
                if (m_strInstrName != "")
                {
                    for (int i = 0; i < m_strInstrName.Length; i++)
                    {
                        if (char.IsDigit(m_strInstrName, i))
                        {
                            strInstrModelNumber += m_strInstrName[i];
                        }
                    }
                    // With no digits the string is empty and Convert.ToUInt32 throws
                    // FormatException. A value above uint.MaxValue throws OverflowException. Both
                    // land in the catch and give E_ARB_ERROR.
                    uint nInstrModelNumber = Convert.ToUInt32(strInstrModelNumber);

                    // The model number is stored before the range tests, so it is kept even when
                    // no range matches and the result is E_ARB_ERROR.
                    this.m_nInstrModelNumber = nInstrModelNumber;

                    // The four ranges do not overlap, so the order of these tests does not change
                    // the result.
                    if (nInstrModelNumber >= 400 && nInstrModelNumber < 800)//since AWG600,AWG610 & AWG710 model numbers range from 400-795
                        return (uint)eInstrModel.E_600_GEN;
                    else if (nInstrModelNumber >= 5000 && nInstrModelNumber < 8000)//since AWG5002A,AWG5004A model numbers
                        return (uint)eInstrModel.E_5000_GEN;
                    else if (nInstrModelNumber >= 2000 && nInstrModelNumber < 3000)
                        return (uint)eInstrModel.E_FG;
                    else if (nInstrModelNumber >= 300 && nInstrModelNumber < 400)
                        return (uint)eInstrModel.E_MSO_GEN;
                }
            }
            catch
            {
                Trace.WriteLine("ArbVisa Exception in CheckAWGSeries");
            }
            return (uint)eInstrModel.E_ARB_ERROR;
        }

        /// <summary>
        /// Returns AWG when the name starts with "AWG", FUNC_GEN when it starts with "AFG", and
        /// NOTYPE otherwise. IndexOf with start 0 and count 3 searches only the first three
        /// characters, so a three-letter match can only sit at index 0. A name such as "MyAWG"
        /// therefore gives NOTYPE.
        /// </summary>
        public override int GetInstrType(string p_strInstrName)
        {
            int nChIdx = 0;
            int xyz = 0;
            int entries = 3;
            int nInstrType = (int)eInstrType.NOTYPE;

            // A name shorter than three characters makes IndexOf throw
            // ArgumentOutOfRangeException, and a null name throws as well. The catch leaves the
            // result at NOTYPE.
            try
            {

                //Do while check for AWG entry in instrName
                nChIdx = p_strInstrName.IndexOf("AWG", xyz, entries);
                if (nChIdx != -1)
                {
                    nInstrType = (int)eInstrType.AWG;
                }
                else
                {
                    //either Do while check for AFG entry in instrName
                    nChIdx = p_strInstrName.IndexOf("AFG", xyz, entries);
                    if (nChIdx != -1)
                    {
                        nInstrType = (int)eInstrType.FUNC_GEN;
                    }
                }

            }
            catch
            {
                Trace.WriteLine("ArbVisa Exception in IsAWGSeries");
            }


            return nInstrType;
        }
		//************************************************************
		public override int CheckAWGSeries_NEW()
		{
			// Only an empty name gives E_ARB_ERROR here. Every other unrecognised case, including
			// a name with no digits, falls to E_DPO, which ReadFileData1 rejects with m_nFAIL.
			if(m_strInstrName == "")
				return (int)eInstrModel.E_ARB_ERROR;//eInstrModel.E_ARB_ERROR is enum for error type

            
			
			int nInstrType = (int)eInstrType.NOTYPE;
			string strInstrModelNumber = "";

			try
			{
				if(m_strInstrName != "")
				{
					//	Modal number is got only for AWG instruments and for FG when modal numbers are not diffrent in 4th place.
					//  for FG ,modal/GroupName number varies with changing configuration
					for(int i=0;i < m_strInstrName.Length; i++)
					{
						// Only ASCII '0' to '9' are collected, so "AFG3022B" yields "3022".
						if( (m_strInstrName[i] >= '0') && (m_strInstrName[i] <= '9') )
						{
							strInstrModelNumber += m_strInstrName[i];
						}
					}

                    // The family comes from the first three letters of the name and the number
                    // from all of its digits; the switch below needs both. Example: "AFG3022" is
                    // FUNC_GEN with 3022, which gives E_33220A_GEN.
                    nInstrType = (int)GetInstrType(m_strInstrName);

					// If this parse throws, m_nInstrModelNumber is not updated and the method ends
					// at the E_DPO return at the bottom.
					UInt32 nInstrModelNumber = Convert.ToUInt32(strInstrModelNumber);

					this.m_nInstrModelNumber = nInstrModelNumber;
					
                   
                    switch(nInstrType)
                    {
                        case (int)eInstrType.AWG:
                            //Do while parse model number from modelname
                            if(nInstrModelNumber >=400 && nInstrModelNumber<800)//since AWG600,AWG610 & AWG710 model numbers range from 400-795
                                return (int)eInstrModel.E_600_GEN;								

                            else if(nInstrModelNumber >=5000 && nInstrModelNumber <8000)//since AWG5002A,AWG5004A model numbers
                                return (int)eInstrModel.E_5000_GEN;

                            else if(nInstrModelNumber >=2000 && nInstrModelNumber <3000)
                                return (int)eInstrModel.E_FG;
                            // An AWG number in none of these ranges breaks out of the switch and
                            // ends at the final E_DPO return.
                            break;

                        // For AFG names, 300 to 399 maps to E_MSO_GEN and 3000 to 3999 maps to
                        // E_33220A_GEN. Other numbers break to E_DPO.
                        case (int)eInstrType.FUNC_GEN:
                            //Do while parse model number from modelname
                            if(nInstrModelNumber >=300 && nInstrModelNumber <400)
                                return (int)eInstrModel.E_MSO_GEN;
                            else if(nInstrModelNumber >=3000 && nInstrModelNumber <4000)//since AFG3000 model numbers
                                return (int)eInstrModel.E_33220A_GEN;
                            break;
                        // A name that starts with neither prefix is reported as E_DPO, whatever
                        // its digits are.
                        case (int)eInstrType.NOTYPE:
                            return (int)eInstrModel.E_DPO;
                    }
                    
                                      
                        
				}
			}

			catch
			{
				Trace.WriteLine("ArbVisa Exception in CheckAWGSeries");
			}
			return (int)eInstrModel.E_DPO;
		}
		//************************************************************	
		public override uint ReadFileData2(string p_strFileName, string p_strLocalFFilePath)
		{
            // Loads a waveform file from disk. For E_MSO_GEN and E_33220A_GEN it parses the file
            // into WfmData, Marker1 and Marker2 with arbLoadWfmData; for every other result of
            // CheckAWGSeries_NEW it copies the raw bytes of the file into m_cReadBuffDest. Returns
            // 0 on success and m_nFAIL on an empty name or an exception. It returns E_DPO or
            // E_5000_GEN, cast to uint, for an out-of-range point count or an empty file.
            long				nTotalSize = 0;
			string				DefaultPath = (string)System.AppDomain.CurrentDomain.BaseDirectory;
			// The "\\\\" literal puts two backslash characters between folder and name. The
			// generator branch below rebuilds the path with a single one.
			string				m_strWfmFilePath = p_strLocalFFilePath + "\\\\" + p_strFileName;

			try
			{
				INFO_WFM2 Info_Wfm2 = new INFO_WFM2();
			
				// A null name throws at this line and the catch returns m_nFAIL. An empty name
				// returns m_nFAIL directly.
				if(p_strFileName.Length == 0)
					return m_nFAIL;

                int nWaveform = CheckAWGSeries_NEW();
                if((nWaveform==(int)eInstrModel.E_MSO_GEN) || (nWaveform==(int)eInstrModel.E_33220A_GEN))
				{

                    m_strWfmFilePath = p_strLocalFFilePath;
                    m_strWfmFilePath = m_strWfmFilePath + "\\" + p_strFileName;

                    int nIsBinaryFile = 0;
					// Info_Wfm2.lSize and nIsBinaryFile are read right after this call, so this
					// size pass must come before arbLoadWfmData.
					arbLoadWfmDataSize(ref nIsBinaryFile,m_strWfmFilePath,ref Info_Wfm2);

                    if (nWaveform == (int)eInstrModel.E_MSO_GEN)
                    {
                        // E_MSO_GEN files must hold 10 to 16384 points. Because MSO numbers lie in
                        // 300 to 399, these files also go through the 2 to 131072 test below.
                        if (Info_Wfm2.lSize < 10 || Info_Wfm2.lSize > 16384)
                        {
                            return (uint)eInstrModel.E_DPO;
                        }
                    }


                    // Models 3021 and 3022 accept 2 to 65536 points and all other models accept 2
                    // to 131072. For example, an lSize of 100000 is rejected on a 3022 but
                    // accepted on a 3102.
                    if ((m_nInstrModelNumber == 3021) || (m_nInstrModelNumber == 3022))
                    {
						if(Info_Wfm2.lSize < 2 || Info_Wfm2.lSize > 65536)
						{
							return (uint)eInstrModel.E_DPO;
						}
					}
					else
					{
						if(Info_Wfm2.lSize < 2 || Info_Wfm2.lSize > 131072)
						{
							return (uint)eInstrModel.E_DPO;
						}
					}		
                    // All three arrays get the same length, so index k in WfmData, Marker1 and
                    // Marker2 refers to the same point. m_nTotalFileDataPoints records that count.
                    nTotalSize = (long)Info_Wfm2.lSize;
					WfmData = new double[nTotalSize];
					this.m_nTotalFileDataPoints = nTotalSize;

					Marker1 = new int[nTotalSize];
					Marker2 = new int[nTotalSize];

					if(nIsBinaryFile==0)
					{
						arbLoadWfmData (nIsBinaryFile,m_strWfmFilePath,ref Info_Wfm2,WfmData,Marker1,Marker2,2);
					}
					else
					{
						arbLoadWfmData (nIsBinaryFile,m_strWfmFilePath,ref Info_Wfm2,WfmData,Marker1,Marker2,0);
					}
				
				// Loose the values
					Info_Wfm2.lSize=0;
					Info_Wfm2.dblClock=0;
					return 0;
				}
			


							
				// For the remaining models the file is read raw. The first pass copies it to
				// Temp.wfm in 1000-byte chunks while counting bytes, and the second pass fills a
				// buffer of that size.
				int cReadBuff = 0;
				uint cReadBuff_index=0;
				// The source file is opened before Temp.wfm is touched. A missing file throws here
				// and the catch returns m_nFAIL.
				m_fileStream = new FileStream (m_strWfmFilePath, FileMode.Open, FileAccess.Read);
			
                // new file mapping for data buffer which sends into instr

                if (File.Exists(DefaultPath + "Temp.wfm"))
                    File.Delete(DefaultPath + "Temp.wfm");
                FileStream path = new FileStream(DefaultPath + "Temp.wfm", FileMode.Create, FileAccess.Write);

                // just a byte to verify if we are actually loading binary block
                byte[] ch = new byte[1];
                byte[] readBuff = new byte[1000];

                cReadBuff_index = 0;

				// The loop stops at the first read that returns fewer than 1000 bytes. A 2500-byte
				// file is read as 1000, 1000 and 500 and counted as 2500. A size that is an exact
				// multiple of 1000 takes one extra read that returns 0.
				do
				{		
                    cReadBuff = m_fileStream.Read(readBuff, 0, 1000);
                    path.Write(readBuff, 0, cReadBuff);
					cReadBuff_index +=(uint)Convert.ToUInt32(cReadBuff);
				}while(cReadBuff == 1000);

				// An empty source file closes both streams, removes Temp.wfm and returns
				// E_5000_GEN as a status instead of 0.
				if(0 == m_fileStream.Length)
				{
					m_fileStream.Close();
					path.Close();
					if(File.Exists(DefaultPath + "Temp.wfm"))
						File.Delete(DefaultPath + "Temp.wfm");
					return (uint)eInstrModel.E_5000_GEN;
				}
				m_fileStream.Close();
				path.Close();
				// The variable path is reused here for a second read stream on the source file
				// itself, not on Temp.wfm.
				path = new FileStream (m_strWfmFilePath, FileMode.Open, FileAccess.Read);

				int j=0; 
				// Both m_nTotalBufferSize and m_nTotalFileDataBytes end up equal to the byte count
				// from the first pass.
				m_nTotalBufferSize = cReadBuff_index;
				m_cReadBuffDest = new byte[cReadBuff_index];

                int i;
				// The second pass copies the source bytes in order into m_cReadBuffDest. j is the
				// running destination index across all chunks, and i restarts for each chunk.
				do
				{
                    cReadBuff = path.Read(readBuff, 0, 1000);   
                    for (i = 0; i < cReadBuff; i++)
            		{
                        if ( j <= m_nTotalBufferSize)
                            m_cReadBuffDest[j] = readBuff[i];
                
                        j++;
                    }
                    i=0;
                } while (cReadBuff == 1000);

				m_nTotalFileDataBytes =  cReadBuff_index;
				path.Close();

                

                if (File.Exists(DefaultPath + "Temp.wfm"))
					File.Delete(DefaultPath + "Temp.wfm");

				return 0;
			}

			catch
			{
                if (File.Exists(DefaultPath + "Temp.wfm"))
                    File.Delete(DefaultPath + "Temp.wfm");
				Trace.WriteLine("ArbVisa ReadFileData2 exception");
				return m_nFAIL;
			}
		}
		//************************************************************
		public override uint GetFileSizeFromUI(string p_strFileName,ref int p_nSize)
		{
		
			// Resolves the name to an index with GetFileIndex, then asks GetFileSize for that
			// index. A nonzero result from either call, or a size of 0, gives m_nFAIL. p_nSize is
			// written, as the size cast to int, only on success.
			uint	nError = 0;
			uint nFileSize = 0;
			int index = 0;
			try
			{
				nError = GetFileIndex ((string)p_strFileName, ref index);
				if(nError != 0)
				{
					return m_nFAIL;
				}

				nError = GetFileSize(index, ref nFileSize);
				if(nError != 0)
				{
					return m_nFAIL;
				}

				// nFileSize is unsigned, so this test only rejects 0.
				if(nFileSize <= 0)
				{
					return m_nFAIL;
				}
				
				p_nSize = (int)nFileSize;
				return 0;
			}
			catch(Exception)
			{
				Trace.WriteLine("Arbvisa exception in GetFileSize(string s)");
			}
			// This line is reached only after an exception. It returns m_nFail, while the other
			// failure returns use m_nFAIL.
			return m_nFail;	
		}
		//************************************************************
		public override uint ReadFileData1(string p_strFileName,string p_strListVFilePath)
		{
			// Fetches a waveform from the instrument into the local file p_strFileName under
			// p_strListVFilePath. E_DPO fails at once, and E_33220A_GEN is passed to
			// ReadFileAFG_EMEM_To_PC. The other models send a query, receive the reply into the
			// local file, drop its IEEE 488.2 block prefix and rewrite the file through Temp.wfm;
			// for E_FG a header built from instrument settings goes in front of the data. Returns
			// 0 on success or on a read abort, m_nFAIL on failure, and E_5000_GEN when nothing was
			// received.
			string m_strWfmFilePath;
            m_strWfmFilePath = p_strListVFilePath + "\\\\" + p_strFileName;

			string strdefpath = (string)System.AppDomain.CurrentDomain.BaseDirectory;
			try
			{
			    string strQuery = string.Empty;
                byte[] readBuff = new byte[m_nBUFFERSIZE];
				uint BytesRead=0;
				string temp= "";
				uint ret=0;
				
				if(p_strFileName.Length == 0)
					return m_nFAIL;

                int nWaveform = CheckAWGSeries_NEW();
                switch (nWaveform)
                {
                    case (int)eInstrModel.E_DPO:
                        return m_nFAIL;

                    case (int)eInstrModel.E_33220A_GEN:
                        {
                            // The AFG memory read is called with the fixed name "EMEMFile" instead
                            // of p_strFileName. Any result other than m_nFail counts as success.
                            ret = ReadFileAFG_EMEM_To_PC("EMEMFile", p_strListVFilePath);
                            if (ret == m_nFail)
                            {
                                return m_nFail;
                            }
                            else
                            {
                                return 0;
                            }

                        }


                    default:
                        // Models other than E_FG and E_600_GEN leave strQuery empty and still
                        // reach the shared write below.
                        strQuery = string.Empty;

                        switch (nWaveform)
                        {
                            case (int)eInstrModel.E_FG:
                                {
                                    //To write String into buffer
                                    string s = ":data:source \"" + p_strFileName + "\"";
                                    // Setup for E_FG selects the source file, a width of 2,
                                    // rpbinary encoding and headers off. Each Write must return 0,
                                    // or the method stops with m_nFAIL before anything is saved
                                    // locally.
                                    byte[] bWriteData1 = new byte[s.Length+1];
                                    ConvertStrToByteArray(s, ref bWriteData1);
                                    ret = this.Write(bWriteData1);
                                    if (ret != 0)
                                        return m_nFAIL;

                                    s = string.Empty;

                                    byte[] bWriteData2 = new byte[100];

                                    s = ":data:width 2";
                                    ConvertStrToByteArray(s, ref bWriteData2);
                                    ret = this.Write(bWriteData2);
                                    if (ret != 0)
                                        return m_nFAIL;


                                    s = string.Empty;
                                    byte[] bWriteData3 = new byte[100];

                                    s = ":data:encdg rpbinary";
                                    ConvertStrToByteArray(s, ref bWriteData3);
                                    ret = this.Write(bWriteData3);
                                    if (ret != 0)
                                        return m_nFAIL;

                                    s = string.Empty;

                                    byte[] bWriteData4 = new byte[100];

                                    s = ":header off";
                                    ConvertStrToByteArray(s, ref bWriteData4);
                                    ret = this.Write(bWriteData4);
                                    if (ret != 0)
                                        return m_nFAIL;

                                    s = string.Empty;

                                    // The return value of LoadFile is not examined, and the
                                    // sequence goes on to the preamble queries either way.
                                    this.LoadFile((int)eInstrModel.E_FG, p_strFileName);

                                    // SCPI cmd to get wfm data nr of points 
                                    s = "wfmpre:nr_pt?";
                                    byte[] writeBuf1 = new byte[s.Length];
                                    ConvertStrToByteArray1(s, ref writeBuf1);
                                    ret = Write(writeBuf1);
                                    if (ret != 0)
                                    {
                                        return m_nFAIL;
                                    }
                                    s = string.Empty;

                                    // Each preamble query is a Write followed by a Read into
                                    // readBuff. The nr_pt reply is parsed as an integer into
                                    // m_nWfmNrPt, which UpdateAWGHeaderStruct later copies into
                                    // the header.
                                    ret = Read(ref readBuff, m_nBUFFERSIZE, ref BytesRead);
                                    if (ret != 0)
                                    {
                                        return m_nFAIL;
                                    }
                                    ConvertByteArrayToInt(ref this.m_nWfmNrPt, readBuff, 0);
                                    byte[] writeBuf2 = new byte[100];

                                    //get the yoff
                                    s = "wfmpre:yoff?";
                                    ConvertStrToByteArray(s, ref writeBuf2);
                                    ret = Write(writeBuf2);
                                    if (ret != 0)
                                    {
                                        return m_nFAIL;
                                    }
                                    s = string.Empty;
                                    // readBuff is zeroed before each later reply so that bytes
                                    // from a longer earlier reply are not left behind a shorter
                                    // one.
                                    InitializeBufToZero(ref readBuff);
                                    ret = Read(ref readBuff, m_nBUFFERSIZE, ref BytesRead);
                                    if (ret != 0)
                                    {
                                        return m_nFAIL;
                                    }
                                    temp = string.Empty;
                                    ConvertByteArrayToString(ref temp, readBuff);

                                    // Replies are parsed with the invariant culture, so a '.'
                                    // decimal point reads correctly on any system locale. A reply
                                    // that is not a number throws, and the outer catch returns
                                    // m_nFAIL.
                                    this.m_nYOff = Convert.ToDouble(temp, CultureInfo.InvariantCulture);

                                    byte[] writeBuf3 = new byte[100];

                                    s = "wfmpre:yzero?";
                                    ConvertStrToByteArray(s, ref writeBuf3);
                                    ret = Write(writeBuf3);
                                    if (ret != 0)
                                    {
                                        return m_nFAIL;
                                    }
                                    s = string.Empty;
                                    InitializeBufToZero(ref readBuff);
                                    ret = Read(ref readBuff, m_nBUFFERSIZE, ref BytesRead);
                                    if (ret != 0)
                                    {
                                        return m_nFAIL;
                                    }
				            				
                                    temp = string.Empty;
                                    ConvertByteArrayToString(ref temp, readBuff);

                                    m_nYZero = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                                    byte[] writeBuf6 = new byte[100];
                                    s = "wfmpre:ymult?";
                                    ConvertStrToByteArray(s, ref writeBuf6);
                                    ret = Write(writeBuf6);
                                    if (ret != 0)
                                    {
                                        return m_nFAIL;
                                    }
                                    s = string.Empty;
                                    InitializeBufToZero(ref readBuff);
                                    ret = Read(ref readBuff, m_nBUFFERSIZE, ref BytesRead);
                                    if (ret != 0)
                                    {
                                        return m_nFAIL;
                                    }

                                    temp = string.Empty;
                                    ConvertByteArrayToString(ref temp, readBuff);

                                    m_nYMult = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                                    byte[] write = new byte[100];
                                    s = "wfmpre:xincr?";
                                    ConvertStrToByteArray(s, ref write);
                                    ret = Write(write);

                                    if (ret != 0)
                                        return m_nFAIL;


                                    s = string.Empty;
                                    InitializeBufToZero(ref readBuff);
                                    ret = Read(ref readBuff, m_nBUFFERSIZE, ref BytesRead);
                                    if (ret != 0)
                                        return m_nFAIL;

                                    temp = string.Empty;
                                    ConvertByteArrayToString(ref temp, readBuff);

                                    m_nXIncr = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                                    byte[] writeBuf5 = new byte[100];
                                    s = "wfmpre:pt_off?";
                                    ConvertStrToByteArray(s, ref writeBuf5);
                                    ret = Write(writeBuf5);
                                    if (ret != 0)
                                    {
                                        return m_nFAIL;
                                    }
                                    InitializeBufToZero(ref readBuff);
                                    ret = Read(ref readBuff, m_nBUFFERSIZE, ref BytesRead);
                                    if (ret != 0)
                                    {
                                        return m_nFAIL;
                                    }
                                    ConvertByteArrayToInt(ref this.m_nYPtOffset, readBuff, 0);
                                    // This must run after m_nWfmNrPt is set above, because it
                                    // copies that value into DataPoint and TotalPoint. Curve? then
                                    // requests the waveform data itself.
                                    UpdateAWGHeaderStruct();
									strQuery="Curve?";
                                    break;
                                }
                            // E_600_GEN needs no setup and asks for the named file directly with
                            // mmemory:data?.
                            case (int)eInstrModel.E_600_GEN:
							{
								//Do while Request for Waveform data
								strQuery = "mmemory:data? \"" + p_strFileName + "\"";
								break;
							}
						// This case is not reached, because the outer switch has already returned
						// for E_DPO.
						case (int)eInstrModel.E_DPO:
							return m_nFAIL;
						}

                        //Do while Request for Waveform data
                        byte[] writeBuffer = new byte[100];
                        ConvertStrToByteArray(strQuery, ref writeBuffer);
                        ret = Write(writeBuffer);
                        if (ret != 0)
                        {
                            return m_nFAIL;
                        }

                        //To create filestream object 
                        if (File.Exists(m_strWfmFilePath))
                            File.Delete(m_strWfmFilePath);

                        // The target file is recreated only after all commands have been sent.
                        m_fileStream = new FileStream(m_strWfmFilePath, FileMode.Create, FileAccess.Write);
                        BinaryWriter bw = new BinaryWriter(m_fileStream);
                        bw.BaseStream.Seek(0, SeekOrigin.Begin);

                        //To read string from file
                        ret = ReadFileDataString();
                        // m_fileStream is open on the freshly created file while
                        // ReadFileDataString runs, and its length is checked afterwards to see
                        // whether any data arrived. An abort (m_nAbortRd) deletes the partial file
                        // but still returns 0, the same as success.
                        if (ret == m_nAbortRd)
                        {
                            bw.Close();
                            m_fileStream.Close();
                            if (File.Exists(m_strWfmFilePath))
                                File.Delete(m_strWfmFilePath);
                            return 0;
                        }
				
                        if (ret != 0)
                        {
                            bw.Close();
                            m_fileStream.Close();
                            if (File.Exists(m_strWfmFilePath))
                                File.Delete(m_strWfmFilePath);
                            return m_nFAIL;
                        }

                        // A zero-length reply deletes the file and returns E_5000_GEN, the same
                        // status that ReadFileData2 uses for an empty file.
                        if (0 == m_fileStream.Length)
                        {
                            bw.Close();
                            m_fileStream.Close();
                            if (File.Exists(m_strWfmFilePath))
                                File.Delete(m_strWfmFilePath);
                            return (uint)eInstrModel.E_5000_GEN;
                        }
				
                        bw.Close();
                        m_fileStream.Close();
                        if (File.Exists(strdefpath + "Temp.wfm"))
                            File.Delete(strdefpath + "Temp.wfm");

                        // Temp.wfm in the application directory collects the rewritten file: the
                        // optional E_FG header first, then the reply without its block prefix.
                        FileStream readFileStreamBuf1 = new FileStream(strdefpath + "Temp.wfm", FileMode.Create, FileAccess.Write);
				
                        int readFlag2 = 0;
                        uint field_arbfileSize = 0;

                        m_fileStream = new FileStream(m_strWfmFilePath, FileMode.Open, FileAccess.Read);

                        byte[] chkBuf = new byte[1];
                        int Idx = 0;
                        m_fileStream.Read(chkBuf, 0, 1);
                        // Skips the IEEE 488.2 definite-length block prefix: '#' (35), one ASCII
                        // digit n, then n length digits. Idx is set to the index of the last
                        // prefix byte, or -1 when there is no prefix.
                        if (35 == chkBuf[0])
                        {
                            if ((1 == m_fileStream.Read(chkBuf, 0, 1)) && (48 <= chkBuf[0]) && (57 >= chkBuf[0]))
                                Idx = chkBuf[0] - 48 + 1;
                        }
                        else
                            Idx = -1;
                        // The stream is rewound and Idx + 1 bytes are skipped. For a reply
                        // starting "#42048" the digit is 4, so Idx is 5 and six bytes are
                        // consumed, leaving the stream on the first data byte. If '#' is followed
                        // by a non-digit, Idx stays 0 and only the '#' is skipped.
                        m_fileStream.Seek(0, SeekOrigin.Begin);
                        for (int j = 0; j <= Idx; j++)
                        {
                            m_fileStream.Read(chkBuf, 0, 1);

                        }
                        field_arbfileSize = 0;
                        // For E_FG only, the header fields are first written with BinaryWriter to
                        // Temp.txt in the current working directory. They are then read back chunk
                        // by chunk, and each chunk is reversed before it goes to Temp.wfm.
                        // BinaryWriter stores numbers least significant byte first, so reversing
                        // each chunk puts them most significant byte first.
                        if (nWaveform == (int)eInstrModel.E_FG)
                        {
                            if (File.Exists("Temp.txt"))
                                File.Delete("Temp.txt");

                            FileStream tempFileStream = new FileStream("Temp.txt", FileMode.Create, FileAccess.ReadWrite);
                            BinaryWriter kbw = new BinaryWriter(tempFileStream);
                            kbw.BaseStream.Seek(0, SeekOrigin.Begin);

                            byte[]  buffnan = null;
                            byte[]  buffnandest= null;
                            // This write order must match the read order and chunk sizes below: 21
                            // chunks totalling 102 bytes. If a field's type or the encoded length
                            // of a char array changes, the chunks no longer line up with the
                            // fields.
                            kbw.Write(this.m_structAWGHeader.Id);
                            kbw.Flush();
                            kbw.Write(this.m_structAWGHeader.Version);
                            kbw.Flush();
                            kbw.Write(this.m_structAWGHeader.Comment);
                            kbw.Flush();
                            kbw.Write(this.m_structAWGHeader.DataPoint);
                            kbw.Flush();
                            kbw.Write(this.m_structAWGHeader.TotalPoint);
                            kbw.Flush();
                            kbw.Write(this.m_structAWGHeader.View);
                            kbw.Flush();
                            kbw.Write(this.m_structAWGHeader.UseTime);
                            kbw.Flush();
                            kbw.Write(this.m_structAWGHeader.HweSetupOffset);
                            kbw.Flush();
                            kbw.Write(this.m_structAWGHeader.IconOffset);
                            kbw.Flush();
                            kbw.Write(this.m_structAWGHeader.DataOffset);
                            kbw.Flush();
                            kbw.Write(this.m_structAWGHeader.ClockSource);
                            kbw.Flush();
                            kbw.Write(this.m_structAWGHeader.Clock);
                            kbw.Flush();
                            kbw.Write(this.m_structAWGHeader.Operation);
                            kbw.Flush();
                            kbw.Write(this.m_structAWGHeader.Filter);
                            kbw.Flush();
                            kbw.Write(this.m_structAWGHeader.Amplitude);
                            kbw.Flush();
                            kbw.Write(this.m_structAWGHeader.Offset);
                            kbw.Flush();
                            kbw.Write(this.m_structAWGHeader.Marker1[0]);
                            kbw.Flush();
                            kbw.Write(this.m_structAWGHeader.Marker1[1]);
                            kbw.Flush();
                            kbw.Write(this.m_structAWGHeader.Marker2[0]);
                            kbw.Flush();
                            kbw.Write(this.m_structAWGHeader.Marker2[1]);
                            kbw.Flush();
                            kbw.Write(this.m_structAWGHeader.Padding);
                            kbw.Flush();
                            kbw.Close();
                            tempFileStream.Close();

                            buffnandest = new byte[2];
                            buffnan = new byte[2];

                            tempFileStream = new FileStream("Temp.txt", FileMode.Open, FileAccess.Read);
							// The first two 2-byte chunks are read into buffnan and reversed into
							// buffnandest. Later 2-byte chunks swap the roles of the two arrays,
							// which gives the same output because OffsetSwapPhx always writes its
							// first argument.
							tempFileStream.Read(buffnan,0,2);
							OffsetSwapPhx( (buffnandest),(buffnan), 0, 2);
							readFileStreamBuf1.Write(buffnandest,0,2);

							tempFileStream.Read(buffnan,0,2);
							OffsetSwapPhx( (buffnandest),(buffnan), 0, 2);
							readFileStreamBuf1.Write(buffnandest,0,2);

							//Do while store following data structure m_structAWGHeader.Comment for 26 byte
							//------------------------------------------------------------------------------
							byte[] buffnan1 = new byte[26];
							byte[] buffnandest1 = new byte[26];
							// The 26-byte comment chunk is reversed as a whole, so its character
							// order is mirrored too.
							tempFileStream.Read(buffnandest1,0,26);
							OffsetSwapPhx( (buffnan1),(buffnandest1), 0, 26);
							readFileStreamBuf1.Write(buffnan1,0,26);
							//------------------------------------------------------------------------------

							//m_structAWGHeader.DataPoint
							//------------------------------------------------------------------------------
							byte[] buffnan2 = new byte[4];
							byte[] buffnandest2 = new byte[4];
							tempFileStream.Read(buffnandest2,0,4);
							OffsetSwapPhx( (buffnan2),(buffnandest2), 0, 4);
							readFileStreamBuf1.Write(buffnan2,0,4);
							//------------------------------------------------------------------------------

							//m_structAWGHeader.TotalPoint
							//------------------------------------------------------------------------------
							tempFileStream.Read(buffnandest2,0,4);
							OffsetSwapPhx( (buffnan2),(buffnandest2), 0, 4);
							readFileStreamBuf1.Write(buffnan2,0,4);
							//------------------------------------------------------------------------------

							//m_structAWGHeader.View
							tempFileStream.Read(buffnandest,0,2);
							OffsetSwapPhx( (buffnan),(buffnandest), 0, 2);
							readFileStreamBuf1.Write(buffnan,0,2);

							tempFileStream.Read(buffnandest,0,2);
							OffsetSwapPhx( (buffnan),(buffnandest), 0, 2);
							readFileStreamBuf1.Write(buffnan,0,2);

							tempFileStream.Read(buffnandest2,0,4);
							OffsetSwapPhx( (buffnan2),(buffnandest2), 0, 4);
							readFileStreamBuf1.Write(buffnan2,0,4);
							tempFileStream.Read(buffnandest2,0,4);
							OffsetSwapPhx( (buffnan2),(buffnandest2), 0, 4);
							readFileStreamBuf1.Write(buffnan2,0,4);
							tempFileStream.Read(buffnandest2,0,4);
							OffsetSwapPhx( (buffnan2),(buffnandest2), 0, 4);
							readFileStreamBuf1.Write(buffnan2,0,4);
							tempFileStream.Read(buffnandest,0,2);
							OffsetSwapPhx( (buffnan),(buffnandest), 0, 2);
							readFileStreamBuf1.Write(buffnan,0,2);

							//--------------------------------------------------
							byte[] buffnan3 = new byte[8];
							byte[] buffnandest3 = new byte[8];
							tempFileStream.Read(buffnandest3,0,8);
							OffsetSwapPhx( (buffnan3),(buffnandest3), 0, 8);
							readFileStreamBuf1.Write(buffnan3,0,8);
							//--------------------------------------------------

							tempFileStream.Read(buffnandest,0,2);
							OffsetSwapPhx( (buffnan),(buffnandest), 0, 2);
							readFileStreamBuf1.Write(buffnan,0,2);
							tempFileStream.Read(buffnandest,0,2);
							OffsetSwapPhx( (buffnan),(buffnandest), 0, 2);
							readFileStreamBuf1.Write(buffnan,0,2);
							tempFileStream.Read(buffnandest3,0,8);
							OffsetSwapPhx( (buffnan3),(buffnandest3), 0, 8);
							readFileStreamBuf1.Write(buffnan3,0,8);
							tempFileStream.Read(buffnandest3,0,8);
							OffsetSwapPhx( (buffnan3),(buffnandest3), 0, 8);
							readFileStreamBuf1.Write(buffnan3,0,8);
							tempFileStream.Read(buffnandest,0,2);
							OffsetSwapPhx( (buffnan),(buffnandest), 0, 2);
							readFileStreamBuf1.Write(buffnan,0,2);
							tempFileStream.Read(buffnandest,0,2);
							OffsetSwapPhx( (buffnan),(buffnandest), 0, 2);
							readFileStreamBuf1.Write(buffnan,0,2);
							tempFileStream.Read(buffnandest,0,2);
							OffsetSwapPhx( (buffnan),(buffnandest), 0, 2);
							readFileStreamBuf1.Write(buffnan,0,2);
							tempFileStream.Read(buffnandest,0,2);
							OffsetSwapPhx( (buffnan),(buffnandest), 0, 2);
							readFileStreamBuf1.Write(buffnan,0,2);

							//m_structAWGHeader.Padding;
							//--------------------------------------------------------
							byte[]  buffnan5 = new byte[10];
							byte[] buffnandest5 = new byte[10];
							// The last 10 bytes are the Padding array, reversed in the same way.
							tempFileStream.Read(buffnandest5,0,10);
							OffsetSwapPhx( (buffnan5),(buffnandest5), 0, 10);
							readFileStreamBuf1.Write(buffnan5,0,10);
							//--------------------------------------------------------
							tempFileStream.Close();

							if (File.Exists("Temp.txt"))
								File.Delete("Temp.txt");
						}

						// Copies the rest of the reply, starting after the block prefix, into
						// Temp.wfm in 1000-byte chunks. field_arbfileSize counts only these bytes
						// and leaves out the prefix and the header.
						byte[] chkBuf2=new byte[1000];
						do
						{		
							readFlag2 = m_fileStream.Read(chkBuf2, 0, 1000);
							readFileStreamBuf1.Write(chkBuf2, 0, readFlag2);
							field_arbfileSize += Convert.ToUInt32(readFlag2);
						}while(readFlag2 == 1000);

						m_fileStream.Close();
						// The original target is deleted before File.Copy, which throws when the
						// destination already exists and no overwrite flag is given.
						if (File.Exists(m_strWfmFilePath))
							File.Delete(m_strWfmFilePath);

						readFileStreamBuf1.Close();
						File.Copy(strdefpath + "Temp.wfm", m_strWfmFilePath);

                        readFileStreamBuf1 = new FileStream(m_strWfmFilePath, FileMode.Open, FileAccess.Read);

						uint totalWrtFileSize = 0;
						int arbindex =0;
						// After the rewrite, the name is looked up again on the instrument with
						// GetFileIndex and GetFileSize. An unknown name or a zero size fails the
						// call, even though the local file has already been replaced by then.
						ret = GetFileIndex ((string)p_strFileName, ref arbindex);
						if(ret != 0)
						{
							if (File.Exists(strdefpath + "Temp.wfm"))
							{readFileStreamBuf1.Close();
							File.Delete(strdefpath + "Temp.wfm");}
							return m_nFAIL;
						}
                        ret = GetFileSize((int)arbindex, ref totalWrtFileSize);
						if(totalWrtFileSize <= 0 || ret != 0)
						{
							if (File.Exists(strdefpath + "Temp.wfm"))
							{readFileStreamBuf1.Close();
							File.Delete(strdefpath + "Temp.wfm");}
							return m_nFAIL;
						}

						// m_nTotalFileDataBytes records the data bytes copied after the prefix;
						// the E_FG header is not included.
						m_nTotalFileDataBytes =  field_arbfileSize ;
                        readFileStreamBuf1.Close();
						if (File.Exists(strdefpath + "Temp.wfm"))
							File.Delete(strdefpath + "Temp.wfm");

						return 0;
				}
			}
			catch
			{
				// On any exception, both scratch files are removed before m_nFAIL is returned.
				if (File.Exists(strdefpath + "Temp.wfm"))
					File.Delete(strdefpath + "Temp.wfm");
				if (File.Exists("Temp.txt"))
					File.Delete("Temp.txt");
				Trace.WriteLine("ArbVisa ReadFileData1 exception");
				return m_nFAIL;
			}
		}
		//***********************************
		private bool OffsetSwapPhx(byte[] dest, byte[] buffer, int offset, int size)
		{
			// Writes the first size bytes of buffer into dest in reverse order, so dest[l] =
			// buffer[size - 1 - l]. For size 4, {1,2,3,4} becomes {4,3,2,1}. Both arrays need at
			// least size elements, and the method always returns true.
			byte[] Swap = new byte[buffer.Length];
			byte[] fdest = dest;
			int l=0;
			for( l=0; l <size; l++)
			{
				fdest[l] = buffer[size - l - 1];
			}
			return true;
		}
		private void UpdateAWGHeaderStruct()
		{
			// Fills m_structAWGHeader from the channel 1 voltage, offset and clock read from the
			// instrument, together with fixed values and m_nWfmNrPt.
			bool	err=false;

			// The arrays are allocated before any query. ReadFileData1 can then write Comment,
			// Marker1, Marker2 and Padding even when this method returns early.
			m_structAWGHeader.Comment = new Char[26];
            m_structAWGHeader.Marker1 = new Int16[2];
            m_structAWGHeader.Marker2 = new Int16[2];
            m_structAWGHeader.Padding = new Char[10];

			try
			{
				string da1="";
				err=GetVoltage(1,ref da1);
				// A false result from GetVoltage, GetOffset or GetClock stops the method here, and
				// every later field keeps whatever value it already had. An empty reply skips only
				// that one field.
				if(err==false)
					return ;
				if(da1!="")
					m_structAWGHeader.Amplitude=Convert.ToDouble(da1);
				string da2="";
				err=GetOffset(1,ref da2);//though ofset is negative,voltage field contains positive offset, hence view from Generator,is correct.
				
				if(err==false)
					return ;
				if(da2!="")
					m_structAWGHeader.Offset=Convert.ToDouble(da2);
				string da3="";
				err=GetClock(1,ref da3);
				
				if(err==false)
					return ;
				if(da3!="")
					m_structAWGHeader.Clock=Convert.ToDouble(da3);
				// DataPoint and TotalPoint both take the point count from the wfmpre:nr_pt? reply.
				m_structAWGHeader.DataPoint = m_nWfmNrPt;
				m_structAWGHeader.TotalPoint = m_nWfmNrPt;
				m_structAWGHeader.Id = 0x4EE9;
				m_structAWGHeader.Version = 0x0002;
				for(int i=0;i<26;i++)
				{

                    m_structAWGHeader.Comment[i] = '\0';
				}
				m_structAWGHeader.View = 0x0000;
				m_structAWGHeader.UseTime = 0x00000000;
				m_structAWGHeader.HweSetupOffset = 0x00000036;
				m_structAWGHeader.IconOffset = 0x00000000;
				m_structAWGHeader.DataOffset = 0x0066;
				m_structAWGHeader.ClockSource = 0;
				m_structAWGHeader.Operation = 0x0000;
				m_structAWGHeader.Filter = 0x0000;
				m_structAWGHeader.Marker1[0] = 0;
				m_structAWGHeader.Marker1[1] = 0;
				m_structAWGHeader.Marker2[0] = 0;
				m_structAWGHeader.Marker2[1] = 0;
				// The loop sets indexes 0 through 8. Index 9 is already '\0' because a new
				// Char[10] starts zeroed.
				for(int i=0; i<9 ;i++)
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
