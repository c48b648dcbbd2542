namespace ArbConnect
{
	using System;
	using System.Text;

	/// <summary>
	/// VISA specification constants used by the VISA wrapper class: status codes, attributes,
	/// access modes and event types (values as the VISA specification defines them).
	/// </summary>
	public class VISADefs
	{
		public enum Status : int
		{
			SUCCESS = 0,
			SUCCESS_TERM_CHAR = 0x3FFF0005,
			SUCCESS_MAX_CNT = 0x3FFF0006,
			ERROR_RSRC_NFOUND = unchecked((int)0xBFFF0011),
			ERROR_TMO = unchecked((int)0xBFFF0015)
		}

		public enum Attributes : uint
		{
			SEND_END_EN = 0x3FFF0016,
			TERMCHAR = 0x3FFF0018,
			TMO_VALUE = 0x3FFF001A,
			TERMCHAR_EN = 0x3FFF0038,
			INTF_INST_NAME = 0xBFFF00E9,
			GPIB_PRIMARY_ADDR = 0x3FFF0172,
			TCPIP_ADDR = 0xBFFF0195
		}

		public enum AccessModes : uint
		{
			VI_NO_LOCK = 0,
			VI_EXCLUSIVE_LOCK = 1
		}

		public enum EventMechanism : ushort
		{
			QUEUE = 1,
			HNDLR = 2
		}

		public enum EventTypes : uint
		{
			EVENT_IO_COMPLETION = 0x3FFF2009,
			EVENT_TRIG = 0xBFFF200A,
			EVENT_SERVICE_REQ = 0x3FFF200B,
			EVENT_CLEAR = 0x3FFF200D,
			EVENT_EXCEPTION = 0xBFFF200E,
			EVENT_GPIB_CIC = 0x3FFF2012,
			EVENT_GPIB_TALK = 0x3FFF2013,
			EVENT_GPIB_LISTEN = 0x3FFF2014,
			EVENT_VXI_VME_SYSFAIL = 0x3FFF201D,
			EVENT_VXI_VME_SYSRESET = 0x3FFF201E,
			EVENT_VXI_SIGP = 0x3FFF2020,
			EVENT_VXI_VME_INTR = 0xBFFF2021,
			EVENT_TCPIP_CONNECT = 0x3FFF2036,
			ALL_ENABLED_EVENTS = 0x3FFF7FFF
		}
	}

	/// <summary>
	/// Carries a VISA error to the OnErrorProc handler.
	/// </summary>
	public class VISAErrorArgs : EventArgs
	{
		public VISA Visa;
		public string Location;
		public VISADefs.Status Status;

		public VISAErrorArgs(VISA visa, string location, VISADefs.Status status)
		{
			Visa = visa;
			Location = location;
			Status = status;
		}
	}

	/// <summary>
	/// Carries a VISA event to the EventHandlerProc handler.
	/// </summary>
	public class VISAEventArgs : EventArgs
	{
		public VISADefs.EventTypes EventType;
		public uint Context;
		public uint UserHandle;
		public ushort STB;

		public VISAEventArgs(VISADefs.EventTypes eventType, uint context, uint userHandle, ushort stb)
		{
			EventType = eventType;
			Context = context;
			UserHandle = userHandle;
			STB = stb;
		}
	}

	/// <summary>
	/// Thrown by the VISA wrapper on an error when ThrowOnError is set.
	/// </summary>
	public class VISAException : Exception
	{
		public VISADefs.Status Status;

		public VISAException(VISA visa, string location, VISADefs.Status status)
			: base(location + ": VISA status 0x" + ((int)status).ToString("X8"))
		{
			Status = status;
		}
	}

	public partial class VISA
	{
		/// <summary>
		/// Reads up to Count bytes as ASCII text; the trailing line end is removed.
		/// </summary>
		public unsafe bool Read(int Count, out int ReturnCount, out string OutputBuffer)
		{
			byte[] Buffer = new byte[Count + 1];
			uint countRead = 0;
			ReturnCount = 0;
			OutputBuffer = "";
			fixed (byte* pOutData = &Buffer[0])
			{
				if (this.OnErrorHandler(viReadByte(InstrSession, pOutData, (uint)Count, out countRead)))
					return false;
			}
			ReturnCount = (int)countRead;
			OutputBuffer = Encoding.ASCII.GetString(Buffer, 0, (int)countRead).TrimEnd('\n', '\r', '\0');
			return true;
		}

		/// <summary>
		/// Read an IEEE 488.2 Block of 1-byte samples
		/// </summary>
		public bool ReadBlock(out sbyte[] OutputBuffer)
		{
			byte[] data;
			bool retVal = ReadBlockBytes(1, out data);
			OutputBuffer = new sbyte[data.Length];
			Buffer.BlockCopy(data, 0, OutputBuffer, 0, data.Length);
			return retVal;
		}

		/// <summary>
		/// Read an IEEE 488.2 Block of 2-byte samples
		/// </summary>
		public bool ReadBlock(out short[] OutputBuffer)
		{
			byte[] data;
			bool retVal = ReadBlockBytes(2, out data);
			OutputBuffer = new short[data.Length / 2];
			Buffer.BlockCopy(data, 0, OutputBuffer, 0, OutputBuffer.Length * 2);
			return retVal;
		}

		/// <summary>
		/// Reads the block header, then the byte count it gives, cut to whole samples of Size bytes.
		/// </summary>
		private unsafe bool ReadBlockBytes(int Size, out byte[] Data)
		{
			uint Length;
			Data = new byte[0];
			GetGPIBBlockLength(out Length);
			if (Length <= 0 || Length > uint.MaxValue - 16)
				return false;
			byte[] Buffer = new byte[Length + 16];
			uint countRead;
			fixed (byte* pOutData = &Buffer[0])
			{
				// One byte more than the block, so the line end after it is read too.
				if (this.OnErrorHandler(viReadByte(InstrSession, pOutData, Length + 1, out countRead)))
					return false;
			}
			Data = new byte[Math.Min(countRead, Length) / (uint)Size * (uint)Size];
			Array.Copy(Buffer, Data, Data.Length);
			return true;
		}
	}
}
