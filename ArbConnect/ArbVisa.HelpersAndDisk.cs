using System;
using System.IO;
using ArbConnect;

namespace ArbConnect
{
	public partial class ArbVisa : ArbBase
	{
		///<summary> 
		/// This function writes the command data to the AWG via the Write function of Visa.
		/// The data is sent in chunks of 10000 bytes and the progress is reported after each chunk.
		/// The last chunk is terminated with a line feed, after which the function waits for the
		/// AWG to complete the operation.
		/// </summary>
		private uint WriteArb500(byte[] l_cCommand_dest, int myWrtCnt, uint l_nDigitCnt)
		{

	
			// VISA asserts END with the last byte of a viWrite only while send-end is enabled.
			// Keeping it off makes all chunks one message. Every exit after it is switched off
			// turns it back on first.
			uint l_nStatus	= 0; 
			uint nRetCnt	= 0;

			byte[] buff2    = new byte[10000];

			int  j			=  0;

			int  myWritingIndex        =  0;
				
			bool bIsItUnlimWrtingPhase = false;
			bool bIsLastChunk          = false;
			bool bIsCmdShorterThanChunk   = false;
			
			uint nTotalWrtFlLn     = 0;
			uint nUnlimPhseNextCnt = 0;
			string l_cTemp			 = "MAGIC 1000\r\n";
			int nTmpLen				 = l_cTemp.Length;

			//Disable sendEnd attribute
			l_nStatus = viSetAttribute(m_nviAWGSession,m_nVI_ATTR_SEND_END_EN,false);
			if(l_nStatus!= 0)
			{
				return m_nFAIL;
			}
 
			//Case Improperawg command length.
			//For example, If A.wfm is 40,006 bytes, but the file size lesser than 40006 in front panel
			//this code kept if else.
			if(m_nCmdLen < 10000)
			{
				// A command shorter than one chunk skips the last-chunk branch on the first pass.
				// The flag is cleared on the second pass.
				bIsCmdShorterThanChunk = true;
			}

			while(true)
			{
				myWritingIndex = 0;
				
				// With fewer than 10000 bytes left, send exactly the remainder and finish after
				// this write. Example: m_nCmdLen 40006 with 40000 written gives 6. Clearing the
				// phase flag stops the 10000-byte override below from replacing this count.
				if(bIsCmdShorterThanChunk == false && ((m_nCmdLen-nTotalWrtFlLn) < 10000))  
				{
					myWrtCnt	 =  Convert.ToInt32(m_nCmdLen - nTotalWrtFlLn);
					bIsItUnlimWrtingPhase = false;
					bIsLastChunk = true;
				}
					
				// nUnlimPhseNextCnt counts the non-final writes so far. At 0 the pass uses the
				// caller's myWrtCnt, at 1 the count set below, and from 2 on a full 10000-byte
				// chunk.
				if(nUnlimPhseNextCnt == 1 && bIsLastChunk == false)
				{
					bIsCmdShorterThanChunk = false;
					// Second pass: the length of the text in l_cTemp (12), plus l_nDigitCnt, plus
					// 2. With l_nDigitCnt 5 this pass sends 19 bytes.
					myWrtCnt = nTmpLen + (int)l_nDigitCnt + 0x2;
				}

				if(bIsItUnlimWrtingPhase == true && nUnlimPhseNextCnt >1)
				{
					myWrtCnt = 10000;
				}
				
				// j runs over the whole command across passes and advances by myWrtCnt each pass,
				// even where nothing is copied. Slots at or past 10000, or past m_nCmdLen, are not
				// written, so buff2 keeps the previous chunk's bytes there.
				for(; myWritingIndex < myWrtCnt ; myWritingIndex++, j++)
				{
					if(myWritingIndex < 10000 && j < m_nCmdLen)
					{
						buff2[myWritingIndex] = l_cCommand_dest[j];
					}
				}
				
				if(bIsLastChunk == true)
				{
					// The final byte sent is forced to a line feed, overwriting the data byte in
					// that slot. myWritingIndex equals myWrtCnt here, so myWrtCnt must be at least
					// 1.
					if(buff2[myWritingIndex - 1] != 0x0A) //If last character is not line feed
					{
						buff2[myWritingIndex - 1] = 0x0A; //Put line feed 
					}

                    // END goes back on before this write so its last byte closes the message.
                    l_nStatus = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);

                    l_nStatus = viWrite(m_nviAWGSession, buff2, (uint)myWrtCnt, ref nRetCnt);
					if(l_nStatus != 0)
					{
                        l_nStatus = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
                        return m_nFAIL;	//Indicate there is an error.
					}

					nTotalWrtFlLn += nRetCnt;
					
					//Fire an event to increment ProgressBar once wfm and csv file are written on to the destinaion.
					FireFileTransfer(nTotalWrtFlLn);

                    // *WAI is resent only while sending it fails, at most 1000 times. Its status
                    // is then replaced by the *OPC? poll.
                    int i = 0;
                    do
                    {
                        l_nStatus = WaitAI();
                        i++;
                    } while ((l_nStatus != 0) && (i < 1000));
					
					// Poll *OPC? until completion or 1000 tries. A query error ends the poll with
					// END re-enabled and the method fails. Running out of tries still returns 0.
					bool bIsOpComplete   = false;
					i = 0;
					do
					{
						l_nStatus = QueryOPC(ref bIsOpComplete);
						i++;
						if(l_nStatus != 0)
						{
							l_nStatus = viSetAttribute(m_nviAWGSession,m_nVI_ATTR_SEND_END_EN,true);
							break;
						}
					} while (!(bIsOpComplete) && (i < 1000));
					
					if(l_nStatus != 0)  
					{
						return m_nFAIL;
					}
					else
					{
						l_nStatus = viSetAttribute(m_nviAWGSession,m_nVI_ATTR_SEND_END_EN,true);
						return 0;
					}
				}
				
				// Intermediate chunk, sent with END off.
				l_nStatus = viWrite(m_nviAWGSession, buff2, (uint)myWrtCnt, ref nRetCnt);
				nUnlimPhseNextCnt++;
				bIsItUnlimWrtingPhase = true;

				if(l_nStatus != 0)
				{
					l_nStatus = viSetAttribute(m_nviAWGSession,m_nVI_ATTR_SEND_END_EN,true);
					return m_nFAIL;	//Indicate there is an error.
				}

				nTotalWrtFlLn += nRetCnt;

				FireFileTransfer(nTotalWrtFlLn);
			
				if(nTotalWrtFlLn >= m_nCmdLen)
				{
					// All bytes went out on a non-final pass, as when a short command is written
					// whole on the first pass. A single byte, writeData[0], is then sent with END
					// on to close the message.
					Byte[] writeData = new Byte[2]; 
					writeData[1] = 0x00;
					writeData[0] = 0x10;
					
                    l_nStatus = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
					
                    l_nStatus = viWrite(m_nviAWGSession, writeData, 1, ref nRetCnt);
					
					if(l_nStatus == 0)
					{
						break;
					}
					else
					{
                        l_nStatus = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
						return m_nFAIL;	//Indicate there is an error.
					}
				}
				
				if(nTotalWrtFlLn >= m_nCmdLen)
				{
					break;
				}
	
				// Cancel is checked only between chunks, so a chunk already started is always sent
				// whole.
				if(GetCancelState() == true)//If a cancel command is issued by the caller break !
				{
					break;
				}
			}
			
			//CAse, If user requests for cancel file transfer.
			if(GetCancelState() == true) 
			{
				// Cleared so the next transfer does not stop after its first chunk.
				SetCancelState(false);
			}
			// This poll has no try limit. It ends only when *OPC? reports done or the query fails,
			// including after a cancel.
			bool bisdone = false;
			do
			{
				l_nStatus = QueryOPC(ref bisdone);
			} while (l_nStatus == 0 && !(bisdone));
			
			//Re enable EOT
            l_nStatus = viSetAttribute(m_nviAWGSession, m_nVI_ATTR_SEND_END_EN, true);
			
			//Indicate there is an error.
			if(l_nStatus != 0)
			{
				return m_nFAIL;
			}

			return 0;
		}
		
		///<summary> 
		/// This function checks if the last write opereation is complete.
		/// Digital Instruments generate *WAI (wait for commands to complete) command.
		/// </summary>
		private uint WaitAI()
		{
			uint l_nStatus	= 0;
			// Five bytes: four for "*WAI" and the terminating zero that ConvertStrToByteArray
			// appends. A longer command needs a larger array.
			Byte[] WaitSynck = new Byte[5]; 
			string strOPC1   = "*WAI";

			ConvertStrToByteArray(strOPC1, ref WaitSynck);
			
			l_nStatus = Write(WaitSynck); 					
			
			if(l_nStatus != 0)
			{
				return m_nFAIL;
			}
			
			return 0;
		}

		///<summary> 
		/// This function gets offset value to be paded in front of the data file (FileHeader).
		/// </summary>
		private bool GetDataOffsetFromFileHeader(ref int p_nVal,int p_nIndex)
		{
			int j                = p_nIndex;
			string l_strDataOfs	 = string.Empty;
			bool bStatus         = false;
			
			try
			{
				// Reads the four bytes at p_nIndex. An index past the end of m_cReadBuffDest ends
				// in the catch, returns false and leaves p_nVal unchanged.
				for(; j < p_nIndex + 4; j++)
				{
					l_strDataOfs += Convert.ToString(m_cReadBuffDest[j],16).PadLeft(2,'0');
				}
				// Base-16 Convert.ToInt32 turns eight hex digits with the top bit set into a
				// negative number.
				p_nVal = Convert.ToInt32(l_strDataOfs,16);
				bStatus = true;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Arbvisa exception in GetDataOffsetFromHeader()");
			}
			return bStatus;			
		}

		///<summary> 
		/// This function gets offset value of the clipimg.
		/// </summary>
		private bool GetAmpOROffsetFromFileHeader(ref double p_nVal,int p_nIndex)
		{
			int j = p_nIndex;
			int l = 0;
			
			string l_sDataHeader = string.Empty;
			
			bool bStatus         = false;
			Byte[] AmpOffsetBuf = new Byte[8];
			
			try
			{
				// Copies 8 bytes from p_nIndex. A range past the buffer end returns false with
				// p_nVal unchanged.
				while(j < p_nIndex + 8)
				{
					AmpOffsetBuf[l] = m_cReadBuffDest[j];
					j++;	
					l++;
				}

				byte[] l_temp = new byte[8];
				OffsetSwapPhx(l_temp,AmpOffsetBuf,0,8);

				// The bytes go through Temp2.txt in the current working directory, and
				// BinaryReader.ReadDouble reads them as a little-endian IEEE 754 double. The file
				// is removed before, after and on failure. GetClockFromFileHeader uses Temp1.txt,
				// so the two never share a file.
				if (File.Exists("Temp2.txt")) {
					File.Delete("Temp2.txt");
				}

				FileStream fileStream = new FileStream("Temp2.txt",FileMode.Create,FileAccess.Write);
				BinaryWriter Writer = new BinaryWriter(fileStream);
				Writer.BaseStream.Seek(0,SeekOrigin.Begin);
				Writer.Write(l_temp);
				fileStream.Close();

				fileStream = new FileStream("Temp2.txt",FileMode.Open,FileAccess.Read); //Opening Temp2.txt with READ acess 
				BinaryReader Reader = new BinaryReader(fileStream);
				Reader.BaseStream.Seek(0,SeekOrigin.Begin);
				p_nVal = Reader.ReadDouble();
				Reader.Close();
				fileStream.Close();

				if (File.Exists("Temp2.txt")) {
					File.Delete("Temp2.txt");
				}
				bStatus = true;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Arbvisa exception in GetAmpOROffsetFromFileHeader()");
				if (File.Exists("Temp2.txt")) {
					File.Delete("Temp2.txt");
				}
			}
			return bStatus;			
		}		
		///<summary> 
		/// This function gets clock value to be paded in front of the data file (FileHeader).
		/// </summary>
		private bool GetClockFromFileHeader(ref double p_nVal,int p_nIndex)
		{
			int j = p_nIndex;
			int l = 0;
			
			string l_sDataHeader = string.Empty;
			
			bool bStatus = false;
			Byte[] ClkBuf = new Byte[8];
			
			try
			{
				while(j < p_nIndex + 8)
				{
					ClkBuf[l] = m_cReadBuffDest[j];
					j++;	
					l++;
				}

				byte[] l_temp = new byte[8];
				OffsetSwapPhx(l_temp,ClkBuf,0,8);

				// Same round trip as GetAmpOROffsetFromFileHeader, through Temp1.txt in the
				// current working directory.
				if (File.Exists("Temp1.txt")) {
					File.Delete("Temp1.txt");
				}

				FileStream fileStream = new FileStream("Temp1.txt",FileMode.Create,FileAccess.Write);
				BinaryWriter Writer = new BinaryWriter(fileStream);
				Writer.BaseStream.Seek(0,SeekOrigin.Begin);
				Writer.Write(l_temp);
				fileStream.Close();

				fileStream = new FileStream("Temp1.txt",FileMode.Open,FileAccess.Read); //Opening Temp1.txt with READ acess 
				BinaryReader Reader = new BinaryReader(fileStream);
				Reader.BaseStream.Seek(0,SeekOrigin.Begin);
				p_nVal = Reader.ReadDouble();
				Reader.Close();
				fileStream.Close();

				if (File.Exists("Temp1.txt")) {
					File.Delete("Temp1.txt");
				}

				bStatus = true;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Arbvisa exception in GetDataOffsetFromHeader()");
				if (File.Exists("Temp1.txt")) {
					File.Delete("Temp1.txt");
				}
			}
			return bStatus;			
		}
		///<summary> 
		/// This function saves the data to the desired destination on the AWG with the MMEM:SAVE command
		/// and waits for the AWG to complete the operation.
		/// </summary>
		private uint SaveFileToDestn(string p_strFileName)
		{
			uint l_nStatus	 = ArbBase.m_nFail; 
			bool bIsOpComplete = false;
			string l_cTemp   = string.Empty;

			//If user has not specified destination file name
			if(p_strFileName == "")
			{
				// An empty name is rejected before anything is sent.
				return m_nFAIL;
			}
			
			//Save file on INternal AWG memory / or desired folder path

			Byte[] writeRemote = new Byte[100]; 
			// writeRemote holds 100 bytes. The 12 characters around the name plus the terminating
			// zero leave room for names up to 87 characters. Longer names throw from
			// ConvertStrToByteArray, which nothing here catches.
			l_cTemp = "MMEM:SAVE \"" + p_strFileName + "\"";
			ConvertStrToByteArray(l_cTemp,ref writeRemote);
			
			l_nStatus = Write(writeRemote);
			
			if(l_nStatus != 0)
			{
				return m_nFAIL;
			}

            int i = 0;
            do
			{
				l_nStatus = WaitAI();
				i++;
			} while ((l_nStatus!=0) && (i < 1000));
			
            // *WAI and *OPC? failures are not reported; once the save command is written the
            // method returns 0.
            i = 0;	
			bIsOpComplete   = false;
			do
			{
				l_nStatus = QueryOPC(ref bIsOpComplete);
				if(l_nStatus != 0)
				{
					l_nStatus = viSetAttribute(m_nviAWGSession,m_nVI_ATTR_SEND_END_EN,true);
					break;
				}
				i++;
			} while (!(bIsOpComplete) && (i < 1000));
			
			// Device clear drops any reply still unread in the session.
			viClear(m_nviAWGSession);
			return 0;
		}
		///<summary> 
		/// This function converts unsigned 16 bit Wafeform data into 12 bit Afg grid
		/// </summary>
		private void ConvertWFMdataToAFGScale(uint l_nDataSize)
		{
			long d = 0;
			for(int i=0 ; i < l_nDataSize ; i++)
			{
				d = (long)((m_cReadBuffDest[i]+1.0)*0x7FF);
				//Clip data if it exceeds AFG12 scale
				if(d < 0)
					d = 0;
				else if(d >= 0xFFE)
					d = 0xFFE;
			}
		}
		///<summary> 
		/// This function returns file data size and number of digits.
		/// This information is used while padding header (ACTUAL/FILESIZE) infront of actual data.
		/// </summary>
		private uint GetFileDataSize(uint p_nOffset,ref uint p_nDigitCnt)
		{	
			string l_strDataSize="";
			uint nDigitCnt = 0;
			uint l_nDataSize = 0;
			
			// Collects ASCII decimal digits from p_nOffset up to the first non-digit or
			// m_nTotalBufferSize. Example: "40006" followed by a non-digit gives 40006 with
			// p_nDigitCnt 5. p_nOffset is a copy, so the caller's offset does not move.
			while( p_nOffset < m_nTotalBufferSize)
			{
				if(!(System.Convert.ToChar(m_cReadBuffDest[p_nOffset])>=0x30 && System.Convert.ToChar(m_cReadBuffDest[p_nOffset])<=0x39))
				{
					break;
				}
				l_strDataSize = l_strDataSize+System.Convert.ToChar(m_cReadBuffDest[p_nOffset]);
				nDigitCnt++;
				p_nOffset++;
			}
			// No digits: returns 0 and leaves p_nDigitCnt as it was.
			if(l_strDataSize == "")
			{
				return 0;
			}
			// Values above 4294967295 throw OverflowException.
			l_nDataSize = System.Convert.ToUInt32(l_strDataSize);
			p_nDigitCnt = nDigitCnt;

			return l_nDataSize;
		}
		///<summary> 
		/// This function returns fnumber of digits in data size.
		/// This information is used while padding header (ACTUAL/FILESIZE) infront of actual data.
		/// </summary>
		private void GetNumofDigitd(uint p_nTotalDataSize,ref uint p_nDigitCnt)
		{
			int i	 = 0;
			uint l_nDigitCnt = 0;
			// The array starts zeroed, so counting stops at the first byte ConvertIntToByteArray
			// left alone. Example: 40006 gives 5. m_nFileDataSizeDigits must exceed the digit
			// count, or the count runs off the end.
			Byte[] buff = new Byte[ m_nFileDataSizeDigits];
			
			ConvertIntToByteArray(p_nTotalDataSize,ref buff,0);
			
			while(System.Convert.ToChar(buff[i])>=0x30 && System.Convert.ToChar(buff[i])<=0x39)
			{
				l_nDigitCnt++;
				i++;
			}
			p_nDigitCnt = l_nDigitCnt;			
		}

		///<summary> 
		/// This function returns index in buffer array for a particular byte supplied by the caller.
		/// This information is used while padding header (ACTUAL/FILESIZE) infront of actual data.
		/// </summary>
		private uint GetIndex(uint p_nOffset,byte[] p_cReadBuffDest,byte p_byte)
		{	
			uint i=0;
			// Returns the first position at or after p_nOffset that holds p_byte, or the array
			// length if there is none. An offset already past the end comes back unchanged.
			for(i=p_nOffset; (i < p_cReadBuffDest.Length) && (p_byte != p_cReadBuffDest[i]); i++)
			{
			}
			return i;						
		}
		///<summary> 
		/// This function converts integer variable into byte array.
		/// It is used for padding header information infront of actual data.
		/// </summary>
		private void ConvertIntToByteArray(uint  p_number ,ref Byte[] p_bytearray ,int p_noffst)
		{
			string snumber = Convert.ToString(p_number);
			// One index picks both the digit and the target slot, so p_noffst skips leading digits
			// and places the rest. Example: 123 with offset 1 writes '2' and '3' at positions 1
			// and 2. An offset at or past the digit count throws.
			int i = p_noffst;
			int arrysize = snumber.Length;
			
			while(snumber[i] >= 0x30 && snumber[i] <= 0x39)
			{
				p_bytearray[i] = Convert.ToByte(snumber[i]);
				i++;

				if(i >= arrysize)
				{
					break;
				}
			
			}
		}
		///<summary> 
		/// This function converts Byte array into integer variable.
		/// </summary>
		private void ConvertByteArrayToInt(ref int p_number ,Byte[] p_bytearray,int p_noffst)
		{
			string snumber = string.Empty;
			int i = p_noffst;
			int noArray = p_bytearray.GetLength(0);
			p_number = 0;

			// Example: "123\n" gives 123. No digits leaves p_number 0, and more than int.MaxValue
			// throws OverflowException.
			while(p_bytearray[i] >= 0x30 && p_bytearray[i] <= 0x39)
			{
				if( p_bytearray[i] == 10)
				{	
					break;
				}
				snumber += Convert.ToString(p_bytearray[i]-0x30);
				i++;

				if(i >= noArray)
				{
					break;
				}
			}
			if(snumber != "")
			{
				p_number =Convert.ToInt32(snumber);	
			}
		}
		
		///<summary> 
		/// This function converts Byte array into string.
		/// Passed by ref non const type.
		/// </summary>
		private void ConvertByteArrayToString(ref string p_str,Byte[] p_bytearray)
		{
				string strValue = "";
				int noArray = p_bytearray.GetLength(0);
				// Stops at the first zero byte. Callers pass new arrays, so the zero fill after a
				// reply ends the string, and a reply that fills the array is taken whole. Each
				// byte becomes the char with the same code.
				for(int i=0;i<noArray;i++)
				{
					if(p_bytearray[i] == 0)
					{
						break;
					}
					strValue= strValue + Convert.ToChar(p_bytearray[i]);
				}
				p_str = strValue;
		}
		
		///<summary> 
		/// This function converts string into Byte array.
		/// Passed by ref non const type.
		/// </summary>
		private void ConvertStrToByteArray(string p_str, ref Byte[] p_byteArray)
		{
			int i		= 0;
			int nLimit	= p_str.Length;
			
			// An empty string writes nothing, not even the terminator.
			if(nLimit == 0)
				return;

			for(;i <= nLimit-1;i++)
			{
			 p_byteArray[i] = Convert.ToByte( p_str[i]);		
			}
			// The terminator needs p_str.Length + 1 bytes. Characters above 255 make
			// Convert.ToByte throw OverflowException.
			p_byteArray[i] = Convert.ToByte('\0');

		}
		///<summary> 
		/// This function converts string into Byte array.
		/// Passed by ref non const type.
		/// </summary>
		private void ConvertStrToByteArray1(string p_str, ref Byte[] p_byteArray)
		{
			int i		= 0;
			int nLimit	= p_str.Length;
			
			// No terminator here, so an array of exactly p_str.Length bytes is enough.
			if(nLimit == 0)
				return;

			for(;i <= nLimit-1;i++)
			{
				p_byteArray[i] = Convert.ToByte( p_str[i]);		
			}
		}

		///<summary> 
		/// This function sets the instrument name.
		/// </summary>
		public override void SetInstrumentName(ref string p_str)
		{
			m_strInstrName = p_str;
		}

		///<summary> 
		/// This function sets the interface name e.g. GPIB0::1.
		/// </summary>
		public override void SetInterfaceName(ref string p_str)
		{
			m_sInterfaceString = p_str;
			// The event carries m_strInstrName, so SetInstrumentName must run first for it to
			// report the right name.
			FireInstrConnect(true,m_strInstrName);
		}


		///<summary> 
		/// This function sets the boolean value so that callee can ignore any error from intrument.
		/// </summary>
		public override void SetIgnoreviStatusFlag(bool p_bIgnoreviStatus)
		{
			m_bIgnoreviStatus = p_bIgnoreviStatus;
		}

		///<summary> 
		/// This function assigns string to a given byte array converting into binary form in the process.
		/// </summary>
		private void AssignByteArray(string p_str, ref byte[] p_buf)
		{
			int i		= 0;
			int nLimit	= p_str.Length;
			// No terminator is written; callers size arrays to the text, or one byte larger to
			// keep a trailing zero.
			for(; i <= nLimit-1; i++)
			{
				p_buf[i] = Convert.ToByte(p_str[i]);
			}
		}

		///<summary> 
		/// This function extracts the text between the first and the second comma of the string supplied.
		/// </summary>
		private void FormatString(ref string p_str)
		{
			// Example: "a,b,c" becomes "b". With fewer than two commas the string is left
			// unchanged.
			int nIndex=p_str.IndexOf(",");
			if(nIndex==-1)
				return;
			int nIndexNext=p_str.IndexOf(",",nIndex+1);
			if(nIndexNext==-1)
				return;
			int nLength=nIndexNext-(nIndex+1);
			p_str=p_str.Substring(nIndex+1,nLength);
		}

		///<summary> 
		/// This function extracts the text between the second colon and the line feed of the string supplied.
		/// </summary>
		private void VersionString(ref string p_str)
		{
			int nIndex = p_str.IndexOf(":");
			if(nIndex == -1)
				return;
			int nIndexNext = p_str.IndexOf(":",nIndex+1);
			if(nIndexNext == -1)
				return;
			// The line feed is searched from the start of the string: "x:y:z\n" gives "z". A line
			// feed before the second colon makes the length negative and Substring throws.
			int nIndexEnd = p_str.IndexOf("\n");
			if(nIndexEnd == -1)
				return;
			int nIndexTemp = nIndexEnd-(nIndexNext+1);
			p_str = p_str.Substring(nIndexNext+1,nIndexTemp);
		}

		///<summary> 
		/// This functions filters waveform and Pattern files from the others.
		/// </summary>
		private bool WFMPATCSVTXTFilter(string p_strFileName)
		{
			int nLastIndex=0;
			nLastIndex=p_strFileName.LastIndexOf(".");
			if(nLastIndex == -1)
			{
				return false;
			}
			int nLength=p_strFileName.Length;
			// Only the text after the last dot counts, case-insensitively: "A.WFM" passes,
			// "a.wfm.bak" and "a." do not.
			p_strFileName = p_strFileName.ToLower();
			if( "wfm" == p_strFileName.Substring(nLastIndex+1) ||
				"pat" == p_strFileName.Substring(nLastIndex+1) ||
				"csv" == p_strFileName.Substring(nLastIndex+1) ||
				"txt" == p_strFileName.Substring(nLastIndex+1) ||
				"equ" == p_strFileName.Substring(nLastIndex+1) )
			{
				return true;
			}
			return false;						
		}

		///<summary> 
		/// This function gets teh error number from the error received from AWG.
		/// </summary>
		private int GetErrNum(string p_strErr)
		{
			int nLast = - 1;
			if(p_strErr == "")
			{
				return -1;
			}

			// SCPI error replies start with the number before a comma: "0,\"No error\"" gives 0.
			// Empty text or no comma gives -1. A non-integer prefix throws FormatException.
			nLast = p_strErr.IndexOf(",");
			if(nLast == -1)
			{
				return -1;
			}

			int nLength = p_strErr.Length;
			string l_strErrNum=p_strErr.Substring(0,nLast);
			return Convert.ToInt32(l_strErrNum);
		}

		///<summary> 
		/// Check for the floppy in AWGs connected.
		/// </summary>
		public override bool checkFloppyPresence()
		{
			int nIndex;      
			string l_strQuery="";
			string l_strRecvq="";
			Byte[] cWrite = new Byte[m_nBUFFERSIZE];
			uint nRetCount = 0;

			if(m_strInstrName == null)
				return false;

			//Check the AWG model series type.
			uint nAWGType = CheckAWGSeries(); 

		
			uint l_nStatus = 0;    

			switch (nAWGType)
			{

				//in 520,610 and 710 we just check for formatting files
				//two steps in one
				case 2:
					l_strQuery = "DISK:DIR?";
					// "DISK:DIR?" is 9 characters, so one zero byte follows it.
					cWrite=new Byte[10];
					break;
				
				//in 512/514/and 7000 series we MSIS FLOP and look for an error 
				case 7:
					l_strQuery = "MMEM:MSIS \"FLOP\"";

					Byte[] WriteData = new Byte[l_strQuery.Length];
					AssignByteArray(l_strQuery,ref WriteData);
					l_nStatus = Write(WriteData); 
					if(l_nStatus != 0)
					{
						return false;
					}
									
					l_nStatus = WaitAI();
					System.Threading.Thread.Sleep(2000);
			
					// For model numbers 500 to 699 the answer comes from the error queue: error
					// number 0 after the catalog read means a floppy.
					if( m_nInstrModelNumber < 700 && m_nInstrModelNumber >= 500)
					{
						//to clear any normal timeout errors
						l_strQuery = "*CLS";
						Byte[] CLSData = new Byte[l_strQuery.Length];
						AssignByteArray(l_strQuery,ref CLSData);
						l_nStatus = Write(CLSData); 	
						if(l_nStatus != 0)
						{
							return false;
						}
						l_strQuery = "MMEM:CAT?";
						Byte[] CDIRFLData = new Byte[l_strQuery.Length];
						Byte[] BuffFLData = new Byte[100];
						AssignByteArray(l_strQuery,ref CDIRFLData);

						l_nStatus = Write(CDIRFLData); 	
						if(l_nStatus != 0)
						{
							return false;
						}

						//clear out errors for timeout if no disk
						m_bIgnoreviStatus = true;
						// The ignore flag is raised only around this read and always left false
						// afterwards, whatever it was before.
						SetIgnoreviStatusFlag(m_bIgnoreviStatus);
						l_nStatus = Read(ref BuffFLData,m_nBUFFERSIZE,ref nRetCount);
						m_bIgnoreviStatus = false;
						SetIgnoreviStatusFlag(m_bIgnoreviStatus);	
					
						// Drops whatever the catalog read left unread before the error query.
						viClear(m_nviAWGSession);
										
						l_strQuery = "SYSTEM:ERROR?";	
						Byte[] WriteError = new Byte[( l_strQuery.Length + 1)];
						for(nIndex = 0; nIndex < l_strQuery.Length+ 1;nIndex++)
						{
							WriteError[nIndex] = 0;
						}
						AssignByteArray("SYSTEM:ERROR?",ref WriteError);
					

						l_nStatus = Write(WriteError);
						if(l_nStatus != 0)
						{
							return false;
						}
						Byte[] BuffError = new Byte[100];
						l_nStatus = Read(ref BuffError,m_nBUFFERSIZE,ref nRetCount);
						if(l_nStatus != 0)
						{
							return false;
						}
													
						string l_sErr = string.Empty;
						ConvertByteArrayToString(ref l_sErr, BuffError);
					
						int nErrNum = GetErrNum(l_sErr);
						//if there was no error then there is a flopppy!!
						if( nErrNum == 0) 
						{
							return true;
						}

						//MMEM:MSIS MAIN if no floppy, leaving instr will timeout
						l_strQuery = "MMEM:MSIS \"MAIN\"";

						// No floppy: switch back to MAIN before returning false.
						Byte[] WriteData2 = new Byte[l_strQuery.Length];
						AssignByteArray(l_strQuery,ref WriteData2);
						l_nStatus = Write(WriteData2); 
						return false;
					}
					else
					{
						// Other type 7 models ask for the current drive; the shared read below
						// gets the reply.
						l_strQuery = "MMEM:MSIS?";
					}
					break;
			}			

			if(l_strQuery == "")
			{
				return false;
			}

			AssignByteArray(l_strQuery, ref cWrite);

			l_nStatus = Write(cWrite); 		
			if(l_nStatus != 0)
			{
				return false;
			}			

			Byte[] cRead=new Byte[m_nBUFFERSIZE];
			//clear out errors for timeout if no disk
			m_bIgnoreviStatus = true;
			SetIgnoreviStatusFlag(m_bIgnoreviStatus);
			l_nStatus = Read(ref cRead, m_nBUFFERSIZE, ref nRetCount);   		
			m_bIgnoreviStatus = false;
			SetIgnoreviStatusFlag(m_bIgnoreviStatus);

			switch (nAWGType)
			{
				//77k series we have to get the results and look for FLOP, MAIN drive or error
				case 7:
					ConvertByteArrayToString(ref l_strRecvq,cRead);
					// The four characters after the first are compared, so a quoted reply "FLOP"
					// matches.
					int nOffset=4;
					if( l_strRecvq==null )
						return false;
					if(l_strRecvq.Length >= 2)
						l_strRecvq = l_strRecvq.Substring(1,Math.Min(nOffset,l_strRecvq.Length - 1));
					else
						return false;
					if(l_strRecvq =="FLOP")
					{
						return true;
					}

					//we got some error
					// reset back to the main drive on errors
					l_strQuery = "MMEM:MSIS \"MAIN\"";

					Byte[] WriteData3 = new Byte[l_strQuery.Length];
					AssignByteArray(l_strQuery,ref WriteData3);
					l_nStatus = Write(WriteData3); 

					if(l_nStatus != 0)
					{
						return false;
					}
					break;

				//For 5000,2000, 1000 arbs we just check for timeout errors.  If nostic informations reads its there
				default:
					// Type 2: any failed read counts as no floppy, and the drive is set back to
					// NVRam.
					if(l_nStatus != 0)
					{
						//reset to NVRAM
						l_strQuery = "MMEM:MSIS \"NVRam\"";

						Byte[] WriteData4 = new Byte[l_strQuery.Length];
						AssignByteArray(l_strQuery,ref WriteData4);
						l_nStatus = Write(WriteData4); 

						return false;
					}

					return true;

			}



			return false;
		}

		///<summary> 
		/// This function sets the directory to root directory of AWG.
		/// </summary>
		public override bool SetDefaultMSISMain()
		{
			uint nAWGType = CheckAWGSeries();
			string l_strMsis = string.Empty;
			uint l_nStatus = 0;
			
			// Types other than 2, 7 and 8 send nothing and still return true.
			switch (nAWGType)
			{
				case 2:
					// Type 2 takes the drive name unquoted; types 7 and 8 take it quoted.
					l_strMsis = "MMEM:MSIS NVRam";
					Byte[] WriteNVData = new Byte[l_strMsis.Length];
					AssignByteArray(l_strMsis,ref WriteNVData);
					l_nStatus = Write(WriteNVData); 
					if(l_nStatus != 0)
					{
						return false;
					}										
					break;

				case 7:
					l_strMsis = "MMEM:MSIS \"MAIN\"";
					Byte[] WriteMainData = new Byte[l_strMsis.Length];
					AssignByteArray(l_strMsis,ref WriteMainData);
					l_nStatus = Write(WriteMainData); 
					if(l_nStatus != 0)
					{
						return false;
					}	
					break;

				case 8:
					l_strMsis = "MMEM:MSIS \"c:\"";
					Byte[] WriteArbData = new Byte[l_strMsis.Length];
					AssignByteArray(l_strMsis,ref WriteArbData);
					l_nStatus = Write(WriteArbData); 
					if(l_nStatus != 0)
					{
						return false;
					}		
					break;				
			}
			
			return true;
		}
		
		///<summary> 
		/// Get the current home directory in AWG.
		/// ex "MAIN" means the are locacted in the main drive
		/// </summary>
		public override string GetDefaultMSIS()
		{
			try
			{
				// An empty string means failure from HeaderOff, the write, the read or an
				// exception.
				if(!HeaderOff())
				{
					return "";
				}
				
				uint l_nStatus = 0;
				
				string myWrite    = "MMEM:MSIS?";
				// One byte longer than the text, so a zero follows the command.
				Byte[] cWriteMsis = new Byte[myWrite.Length+1];
				
				int myWritLen     = myWrite.Length;
				
				AssignByteArray(myWrite,ref cWriteMsis);
				
				l_nStatus = Write(cWriteMsis); 
				
				if(l_nStatus != 0)
				{
					return "";
				}
				
				Byte[] cReadMsis = new Byte[m_nBUFFERSIZE];
				uint  nRetCount  = 0;
				
				l_nStatus = Read(ref cReadMsis, m_nBUFFERSIZE, ref nRetCount); 
				
				if(l_nStatus != 0)
				{
					return "";
				}
				
				string l_strMsis = "";
				// The reply comes back as read, with any quotes and line feed.
				ConvertByteArrayToString(ref l_strMsis,cReadMsis);
				return l_strMsis;
				
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("ArbVisa Exception in GetDefaultMSIS-ArbVisa.cs");
			}

			return "";
		}

		///<summary> 
		/// Get the current default directory in the AWG.
		/// </summary>
		public override uint GetDefaultDirectory(ref string p_strDefaultDir)
		{
			uint l_nStatus=m_nFAIL;
			uint nRetCnt=0;
			uint nFlag=m_nFAIL;
			
			string l_cTemp = string.Empty;
			
			Byte[] myWrite   = new Byte[100];
			
			Byte[] myRead    = new Byte[m_nBUFFERSIZE];
			
			try
			{
				l_cTemp = "mmem:cdir?";			
				ConvertStrToByteArray(l_cTemp,ref myWrite);
				
				l_nStatus = Write(myWrite); 					
				if(l_nStatus != 0)
				{
					return m_nFAIL;
				}
				// Reads at most 200 bytes, whatever m_nBUFFERSIZE is.
				l_nStatus = Read(ref myRead,200,ref nRetCnt);   		
				if(l_nStatus != 0)
				{
					return m_nFAIL;
				}
				
				// p_strDefaultDir changes only on success.
				ConvertByteArrayToString(ref p_strDefaultDir, myRead);
				nFlag = 0;
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("ArbVisa exception in GetDefaultDirectory()");
				nFlag = m_nFAIL;
			}
			return nFlag;
		}
		///<summary> 
		/// This function sets MSIS path.(ie from which drive the AWG reads the data)
		/// </summary>
		public override uint SetMSIS(string l_sRootDir)
		{
			uint l_nStatus = m_nFAIL;
			uint myReturn=m_nFail;
			byte[] cWrite = new Byte[100];
			
			string myWrite = string.Empty;
			
			uint nAWGType = CheckAWGSeries();
			try
			{
				// Types other than 2, 7 and 8 send nothing and return the initial failure value,
				// as does any exception.
				switch (nAWGType)
				{
						//in 5000 and 7000 series which are new style
					case 7:
					case 8:
						{
							// 12 characters around the path plus the terminating zero fit paths up
							// to 87 characters in cWrite.
							myWrite = "mmem:msis \"" + l_sRootDir + "\"";						
							ConvertStrToByteArray(myWrite,ref cWrite);
							l_nStatus = Write(cWrite); 
							
							if(l_nStatus != 0)
							{
								myReturn = m_nFAIL;
								return myReturn;
							}
					
							myReturn = 0;
							break;
						}
						
						//for 5014, 520, 610, and 710 ,1000,2000 i.e. all old style series
					case 2:
					{
						// Exact, case-sensitive: only "DISK" selects the disk. Any other value,
						// including "disk", selects NVRAM.
						if (l_sRootDir == "DISK")
						{
							
							myWrite = "mmem:msis DISK";
						}
						else
						{
							myWrite = "mmem:msis NVRAM";
						}
						ConvertStrToByteArray(myWrite,ref cWrite);
						l_nStatus = Write(cWrite); 
							
						if(l_nStatus != 0)
						{
							myReturn = m_nFAIL;
							return myReturn;
						}
					
						myReturn = 0;
						break;
					}
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("ArbVisa Exception in SetMSIS()");
			}
			return myReturn;

		}

		///<summary> 
		/// This function sets default directory to root directory.
		/// </summary>
		public override uint SetDefaultDirToRoot()
		{
			uint l_nStatus = m_nFAIL;
			uint l_nFlag = m_nFAIL;

			try
			{
				l_nStatus = 0;
				byte[] myWrite = new Byte[100];
				string l_sCmd = "mmem:cdir";	
				ConvertStrToByteArray(l_sCmd,ref myWrite);
				
				l_nStatus = Write(myWrite); 								
				if(l_nStatus != 0)
				{
					l_nFlag = m_nFAIL;
				}
				else
				{
					l_nFlag =0;
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("ArbVisa exception in SetDefaultDirToRoot()");
				l_nFlag = m_nFAIL;
			}
			
			return l_nFlag;
		}
		///<summary> 
		/// This function changes to specified directory.
		/// </summary>
		public override uint ChDir(string p_strInstrFolderName)
		{
			uint l_nStatus = m_nFAIL;
			uint l_nFlag = m_nFAIL;
			uint nAWGType = CheckAWGSeries();
			Byte[] cWrite  = new Byte[100];
			string l_sCmd = string.Empty;
			
			
			try
			{
				// Types other than 2, 7 and 8 send nothing and return failure.
				switch (nAWGType)
				{
						
						//in 5000 and 7000 series which are new style
					case 7:
					{
						//remote filenames have no drive pre-pended, we only need to strip this off locally
						p_strInstrFolderName = RemoveAWGxxxxstrg(p_strInstrFolderName);

						//if "" sent in the the INT MEMORY folder, go to NVRAM
						if(p_strInstrFolderName == "")  
						{
							// The first four characters were stripped, so a bare drive name such
							// as "MAIN" also ends up here.
							l_sCmd = l_sCmd = "mmem:cdir";
						}
						else  //go the the folder
						{
							l_sCmd = "mmem:cdir \"" + p_strInstrFolderName + "\"";
						}
						
						ConvertStrToByteArray(l_sCmd,ref cWrite);
						
						l_nStatus = Write(cWrite); 								
						if(l_nStatus != 0)
						{
							l_nFlag = m_nFAIL;
						}
						else
						{
							l_nFlag =0;
						}
						break;
					}
					
		
					// Type 8 sends the folder name as given, with no drive prefix stripped.
					case 8:
					{
						//if "" sent in the the INT MEMORY folder, go to NVRAM
						if(p_strInstrFolderName == "")  
						{
							l_sCmd = l_sCmd = "mmem:cdir";
						}
						else  //go the the folder
						{
							l_sCmd = "mmem:cdir \"" + p_strInstrFolderName + "\"";
						}
						
						ConvertStrToByteArray(l_sCmd,ref cWrite);
						
						l_nStatus = Write(cWrite); 								
						if(l_nStatus != 0)
						{
							l_nFlag = m_nFAIL;
						}
						else
						{
							l_nFlag =0;
						}
						break;
					}
						
						//520,610 AND 710
						//AND 5000 and 2000 old style series
					case 2:
					{
						//remote filenames have no drive pre-pended, we only need to strip this off locally
						p_strInstrFolderName = RemoveAWGxxxxstrg(p_strInstrFolderName);
						
						//if nothing sent in the INT MEMORY folder, go to NVRAM
						if(p_strInstrFolderName == "")          
						{
							// Sends disk:cdir followed by a single backslash in quotes.
							l_sCmd = l_sCmd = "disk:cdir \"\\\"";
						}
						else  //go to the folder
						{
							l_sCmd = "disk:cdir \"" + p_strInstrFolderName + "\"";
						}
						
						ConvertStrToByteArray(l_sCmd,ref cWrite);
						
						l_nStatus = Write(cWrite); 								
						if(l_nStatus != 0)
						{
							l_nFlag = m_nFAIL;
						}
						else
						{
							l_nFlag =0;
						}
						break;
					}
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("ArbVisa exception in ChDir()");
				l_nFlag = m_nFAIL;
			}
			
			return l_nFlag;
			
		}
		///<summary> 
		/// This function gets the file listing in the current AWG directroty.
		/// </summary>
		public override uint GetFileList(string p_strInstrName)
		{
			uint l_nStatus=m_nFAIL;
			uint l_nFlag=m_nFAIL;
			uint nAWGType = CheckAWGSeries();
			try
			{
				Byte[] cWrite = new Byte[100];
				string l_strCmd = "mmem:cat?";
				ConvertStrToByteArray(l_strCmd,ref cWrite);
				l_nStatus = Write(cWrite); 							
				//Unable to establish connection
				if(l_nStatus != 0)
				{
					l_nFlag=m_nFAIL;
				}
				
				//if we are connected we just read all of the file names at once
				//there is no need to send any more commends.
				l_nStatus = ReadAWGMemCatalog();
				
				//REad fil elisting
				if(l_nStatus !=0)
				{
					l_nFlag=m_nFAIL;
				}
				else
				{
					l_nFlag=0;
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("ArbVisa exception in GetFileList()");
				l_nFlag = m_nFAIL;
			}
			return l_nFlag;
		}

		///<summary> 
		/// This function sets the directory to root directory of AWG (7000 8000 Series Old GUI inteeded)
		/// </summary>
		public override uint SetDISKDefaultDirToRoot2000(string p_strInstrFolderName)
		{
			uint l_nStatus = m_nFAIL;
			uint l_nFlag   = m_nFAIL;
			try
			{
			
				string l_strCmd = string.Empty;
				Byte[] cWrite  = new Byte[100];

				// Sends :disk:cdir followed by a single backslash in quotes.
				l_strCmd = ":disk:cdir \"\\\"";			
				ConvertStrToByteArray(l_strCmd,ref cWrite);
				l_nStatus = Write(cWrite); 								
				if(l_nStatus != 0)
				{
					l_nFlag = m_nFAIL;
				}
				else
				{
					l_nFlag =0;
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("ArbVisa exception in SetDiskDefaultDirToRoot()");
				l_nFlag = m_nFAIL;
			}
			
			return l_nFlag;
		}
		///<summary> 
		/// This function sets ON / off the header (7000 8000 Series Old GUI inteeded)
		/// </summary>
		public override uint SetHeader2000(uint p_nState)
		{
			uint l_nStatus = m_nFAIL;
			uint l_nFlag = m_nFAIL;
			try
			{
				string l_strCmd;
				Byte[] cWrite = new Byte[100];

				// Only 1 turns the header on; any other value turns it off.
				if(p_nState == 1u)
				{
					l_strCmd = "header on";
				}
				else
				{
					l_strCmd = "header off";
				}
				ConvertStrToByteArray(l_strCmd,ref cWrite);
				l_nStatus = Write(cWrite); 								
				if(l_nStatus != 0)
				{
					l_nFlag = m_nFAIL;
				}
				else
				{
					l_nFlag =0;
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("ArbVisa exception in SetHeader2000()");
				l_nFlag = m_nFAIL;
			}
			return l_nFlag;
		}
		///<summary> 
		/// This function removes drive string out of CWD (like "disk","main","nvram") because remote commands don't allow it at all. 
		/// </summary>
		private string RemoveAWGxxxxstrg(string p_path)
		{
			string l_strCD;
			
			// Paths shorter than four characters, and types other than 2 and 7, come back
			// unchanged.
			uint nAWGType = CheckAWGSeries();
			
			//if empty 
			if (p_path == "") 
			{
				return p_path;
			}
			
			else
			{
				int nLen = p_path.Length;      
				
				//only look for the strings if they are there
				if(nLen >= 4)
				{
					switch (nAWGType)
					{
							//like 500 series limited command sets, so we
							//separate out the file names
						case 2:
							// A leading "DISK" in any case loses four characters: "disk\w" becomes
							// "\w". Any other path of five or more characters loses five, and a
							// four-character one is kept.
							l_strCD = p_path.Substring(0,4);
							if(l_strCD.ToUpper().CompareTo("DISK") == 0)
							{
								p_path = p_path.Substring(4);
							} 
							//if disk is truncated DISK\\...
							else if(nLen >= 5)
							{
								p_path = p_path.Substring(5);
							}
							break;
						
							//720 also have to strip out main and nvram info
						case 7:
							// Type 7 always drops four characters: "MAIN\w" becomes "\w".
							p_path = p_path.Substring(4);
							break;
					}
				}
			}
			
			
			return p_path;
		}
		///<summary> 
		/// This function formats the data.
		/// </summary>
		private void Trim(ref string p_sString)
		{
			try
			{
				// Only the first line feed is removed, and a carriage return stays: "1.5\n"
				// becomes "1.5".
				int i = p_sString.IndexOf('\n');
				if(i != -1)
				{
					p_sString = p_sString.Remove(i,1);
				}
			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Arbvisa exception in Trim");
			}
		}

		///<summary> 
		/// This function set the Amplitude for specified channel.
		/// This function is applicable for all other models of AWG.
		/// </summary>
		public override bool SetVoltage(string Voltage,short nCh)
		{
			uint l_nStatus;
			string l_strCmd = string.Empty;
			Byte[] cWrite; 

			// This local hides the field of the same name, so the model lookup below never changes
			// the field.
			int m_nInstrModelNumber=8;
			
			bool bReturn;

			try
			{		
				if(Voltage == "" || nCh <= 0)
				{
					bReturn = false;
					return bReturn;
				}

				// Parsed with the current culture only to reject non-numbers, which end in the
				// catch. The string itself is what gets sent.
				double dVoltage = Convert.ToDouble(Voltage);					

				m_nInstrModelNumber = CheckAWGSeries_NEW();
				
				switch(m_nInstrModelNumber)
				{
					case 0:
					case 7://7000 Series
					case 2://2000 and Old 1000 Series
					case 3://5000
					case 4://Series 70000
						// The command must stay under 100 characters to fit cWrite with its
						// terminating zero.
						l_strCmd = "SOURCE"+nCh.ToString()+":VOLTAGE:LEVEL:IMMEDIATE:AMPLITUDE "+Voltage;
						break;	
					case 1://Old GUI 
						if(HeaderOff()==false)
						{
							bReturn = false;
							return bReturn;
						}
						l_strCmd = ":CH"+nCh.ToString()+":AMPLITUDE "+Voltage+"\n";
						break;
					case 5://AFG	
					case 6://Office AFG
						// AFG models get no channel in the command; nCh is only checked to be
						// positive.
						l_strCmd = ":AFG:AMPLITUDE "+Voltage;
						break;
					default:
						bReturn = false;
						return bReturn;
				}
		
				cWrite = new Byte[100];
				ConvertStrToByteArray(l_strCmd,ref cWrite);
				l_nStatus = Write(cWrite); 

				if(l_nStatus!=0)
				{
					bReturn = false;
					return bReturn;
				}

				bReturn = true;

			}
			catch
			{
				System.Diagnostics.Trace.WriteLine(" Arbvisa exception in SetVoltage()");
				return false;
			}

			return bReturn;
		}

		///<summary> 
		/// This function gets the Amplitude for specified channel.
		/// This function is applicable for all other models of AWG.
		/// </summary>
		public override bool GetVoltage(short nCh, ref string p_strVolt)
		{
			uint l_nStatus = 0;			
			// This local hides the field of the same name, so the field is not updated here.
			int m_nInstrModelNumber = 8;
			uint nRetCnt=1;

			string l_strCmd = string.Empty;
			
			Byte[] cWrite = new Byte[100];
			Byte[] cRead = new Byte[100];		

			bool bReturn;

			try
			{
				if(nCh <= 0)
				{
					bReturn = false;
					return bReturn;
				}

				m_nInstrModelNumber = CheckAWGSeries_NEW();
				
				switch(m_nInstrModelNumber)
				{
					case 0:
					case 7://7000 Series
					case 2://2000 and Old 1000 Series
					case 3://5000
					case 4://Series 70000
						l_strCmd = "SOURCE"+System.Convert.ToString(nCh)+":VOLTAGE:LEVEL:IMMEDIATE:AMPLITUDE?";
						break;	
					case 1://Old GUI 
						if(HeaderOff()==false)
						{
							bReturn = false;
							return bReturn;
						}
						l_strCmd = ":CH"+System.Convert.ToString(nCh)+":AMPLITUDE?";
						break;
					case 5://AFG	
					case 6://Office AFG
						l_strCmd = ":AFG:AMPLITUDE?";
						break;
					default:
						bReturn = false;
						return bReturn;
				}
				
				ConvertStrToByteArray(l_strCmd,ref cWrite);
				// nRetCnt holds the write status here and the byte count after Read.
				nRetCnt = Write(cWrite); 
				
				if(nRetCnt!=0)
				{
					bReturn = false;
					return bReturn;
				}

				l_nStatus = (uint)Read(ref cRead,(uint)cRead.Length,ref nRetCnt);				
				if(l_nStatus!=0)
				{
					bReturn = false;
					return bReturn;
				}

				// A reply of 100 bytes or more leaves no zero in cRead and is taken whole.
				ConvertByteArrayToString(ref p_strVolt,cRead);
				Trim(ref p_strVolt);
				bReturn = true;

			}
			catch
			{
				System.Diagnostics.Trace.WriteLine("Arbvisa exception in GetVoltage");
				return false;
			}

			return bReturn;
		}


	}
}
