/*
 * Sends text commands through the class's Write and Read calls and returns the reply. One command
 * sets the interleave state. Each command is a write followed by a read, and a nonzero status from
 * either step returns m_nFAIL; otherwise the result is 0. The file also declares two event
 * delegates, a sequential-layout header struct for marshalling, a waveform info struct, and event
 * args that carry a transfer size.
 */
using System;
using System.Runtime.InteropServices;

namespace ArbConnect
{
	public partial class ArbVisa : ArbBase
	{
		public delegate uint ArbVisaFileTransferEventHandler(object sender, ArbVisaFileTransferEventArgs e);
		public delegate void ArbVisaStatusHandler(object sender, ArbConnectParam e);

		#region Public
		/// <summary>
		/// The command is copied into a buffer one byte longer than the string. Up to m_nBUFFERSIZE
		/// reply bytes are read into byteReadMsg and converted into strValue. If Write or Read
		/// fails, strValue is left unchanged.
		/// </summary>
		public uint SendCmd(string strCommand, ref string strValue)
		{
			uint nRetStatus = m_nFAIL;
			uint nRetReadCnt = 0;
			byte[] byteReadMsg = new byte[m_nBUFFERSIZE];

			try
			{
				byte[] buffer_write = new byte[strCommand.Length + 1];
				ConvertStrToByteArray(strCommand, ref buffer_write);
				nRetStatus = Write(buffer_write);
				if (nRetStatus != 0)
				{
					return m_nFAIL;
				}

				nRetStatus = Read(ref byteReadMsg, 200, ref nRetReadCnt);
				if (nRetStatus != 0)
				{
					return m_nFAIL;
				}

				ConvertByteArrayToString(ref strValue, byteReadMsg);
			}
			catch
			{
			}

			return 0;
		}

		/// <summary>
		/// Sequential layout with ByValArray sizes fixes the field order and array lengths when
		/// marshalled: Comment has 256 one-byte chars, Marker1 and Marker2 have two shorts each,
		/// and Padding has 28 bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct AWGHeaderInfo 
		{ 
			 public ushort Id;
			 public ushort Version;
			 [MarshalAs(UnmanagedType.ByValArray, SizeConst=256, ArraySubType=UnmanagedType.I1)] 
			 public char[] Comment; 
			 public int DataPoint; 
			 public int TotalPoint; 
			 public ushort View; 
			 public ushort UseTime; 
			 public int HweSetupOffset; 
			 public int IconOffset; 
			 public int DataOffset; 
			 public ushort ClockSource; 
			 public double Clock; 
			 public ushort Operation; 
			 public ushort Filter; 
			 public double Amplitude; 
			 public double Offset; 
			 [MarshalAs(UnmanagedType.ByValArray, SizeConst=2, ArraySubType=UnmanagedType.I2)] 
			 public short[] Marker1; 
			 [MarshalAs(UnmanagedType.ByValArray, SizeConst=2, ArraySubType=UnmanagedType.I2)] 
			 public short[] Marker2; 
			 [MarshalAs(UnmanagedType.ByValArray, SizeConst=28, ArraySubType=UnmanagedType.I1)] 
			 public char[] Padding; 
		};

		#endregion

		#region INFO_WFM Structure
		public struct INFO_WFM2
		{
			public long lSize;
			public double dblClock;
			public long lDataBit;
		};		
		#endregion

		/// <summary>
		/// For val 1 the command sent is "AWGCONTROL:INTERLEAVE:STATE 1". The reply is read only
		/// for its status, and its content is discarded.
		/// </summary>
		public override uint SetInterleaveOn(int val)
		{
			string strCmd			= "";
			uint rtnStatus	= m_nFAIL;
			uint nRetReadCnt = 0;
			byte[] byteReadMsg = new byte[m_nBUFFERSIZE];

			try 
			{

				strCmd = "AWGCONTROL:INTERLEAVE:STATE " + val;
				byte[] WriteBuffer_cmd = new byte[strCmd.Length + 1];
				ConvertStrToByteArray(strCmd, ref WriteBuffer_cmd);
				rtnStatus = this.Write(WriteBuffer_cmd);
				if (rtnStatus != 0) 
				{
					return m_nFAIL;
				}

				rtnStatus = this.Read(ref byteReadMsg, 200, ref nRetReadCnt);
				if (rtnStatus != 0) 
				{
					return m_nFAIL;
				}
			}
			catch
			{
			}

			return rtnStatus = 0;
		}
	}

	/// <summary>
	/// Carries a size count for a transfer event. The setter lets a handler change it after
	/// construction.
	/// </summary>
	public class ArbLanFileTransferEventArgs : EventArgs
	{
		uint m_nCountSize;

		public ArbLanFileTransferEventArgs(uint p_nCntSize)
		{
			m_nCountSize = p_nCntSize;
		}

		public uint Size
		{
			get { return m_nCountSize; }
			set { m_nCountSize = value; }
		}
	}
}
