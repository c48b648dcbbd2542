namespace ArbConnect
{
	using System;
	using System.Threading;
	using System.Collections;
	using System.Runtime.InteropServices;
	using System.Text;

	/// <summary>
	/// Template class for Visa
	/// </summary>
	public partial class VISA 
	{
		// Imported VISA library functions

		[DllImport("VISA32.Dll", EntryPoint = "viOpenDefaultRM", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viOpenDefaultRM(out uint Session);

		[DllImport("VISA32.Dll", EntryPoint = "viClose", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viClose(uint Session);

		[DllImport("VISA32.Dll", EntryPoint = "viSetAttribute", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viSetAttributeString(uint Session, VISADefs.Attributes AttributeName, string AttributeState);

		[DllImport("VISA32.Dll", EntryPoint = "viSetAttribute", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viSetAttributeLong(uint Session, VISADefs.Attributes AttributeName, int AttributeState);

		[DllImport("VISA32.Dll", EntryPoint = "viSetAttribute", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viSetAttributeShort(uint Session, VISADefs.Attributes AttributeName, short AttributeState);

		[DllImport("VISA32.Dll", EntryPoint = "viSetAttribute", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viSetAttributeByte(uint Session, VISADefs.Attributes AttributeName, byte AttributeState);

		[DllImport("VISA32.Dll", EntryPoint = "viSetAttribute", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viSetAttributeULong(uint Session, VISADefs.Attributes AttributeName, uint AttributeState);

		[DllImport("VISA32.Dll", EntryPoint = "viSetAttribute", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viSetAttributeUShort(uint Session, VISADefs.Attributes AttributeName, ushort AttributeState);

		[DllImport("VISA32.Dll", EntryPoint = "viSetAttribute", CharSet = CharSet.Ansi)]
		public static extern unsafe VISADefs.Status viSetAttributeVoid(uint Session, VISADefs.Attributes AttributeName, void* AttributeState);

		[DllImport("VISA32.Dll", EntryPoint = "viGetAttribute", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viGetAttributeLong(uint Session, VISADefs.Attributes AttributeName, out int AttrState);

		[DllImport("VISA32.Dll", EntryPoint = "viGetAttribute", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viGetAttributeShort(uint Session, VISADefs.Attributes AttributeName, out short AttrState);

		[DllImport("VISA32.Dll", EntryPoint = "viGetAttribute", CharSet = CharSet.Ansi)]
		public static extern unsafe VISADefs.Status viGetAttributePByte(uint Session, VISADefs.Attributes AttributeName, byte* pAttrState);

		[DllImport("VISA32.Dll", EntryPoint = "viGetAttribute", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viGetAttributeByte(uint Session, VISADefs.Attributes AttributeName, out byte AttrState);

		[DllImport("VISA32.Dll", EntryPoint = "viGetAttribute", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viGetAttributeULong(uint Session, VISADefs.Attributes AttributeName, out uint AttrState);

		[DllImport("VISA32.Dll", EntryPoint = "viGetAttribute", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viGetAttributeUShort(uint Session, VISADefs.Attributes AttributeName, out ushort AttrState);

		[DllImport("VISA32.Dll", EntryPoint = "viGetAttribute", CharSet = CharSet.Ansi)]
		public static extern unsafe VISADefs.Status viGetAttributeVoid(uint Session, VISADefs.Attributes AttributeName, out void* AttrState);

		[DllImport("VISA32.Dll", EntryPoint = "viStatusDesc", CharSet = CharSet.Ansi)]
		public static extern unsafe VISADefs.Status viStatusDesc(uint Session, VISADefs.Status Status, byte* pOutData);

		[DllImport("VISA32.Dll", EntryPoint = "viLock", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viLock(uint Session, VISADefs.AccessModes AccessMode, uint Timeout, string KeyID, StringBuilder AccessKeyID);

		[DllImport("VISA32.Dll", EntryPoint = "viUnlock", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viUnlock(uint Session);

		[DllImport("VISA32.Dll", EntryPoint = "viRead", CharSet = CharSet.Ansi)]
		public static extern unsafe VISADefs.Status viReadByte(uint Session, byte* pOutData, uint Count, out uint ReturnCount);

		[DllImport("VISA32.Dll", EntryPoint = "viRead", CharSet = CharSet.Ansi)]
		public static extern unsafe VISADefs.Status viReadVoid(uint Session, void* pOutData, uint Count, out uint ReturnCount);

		[DllImport("VISA32.Dll", EntryPoint = "viWrite", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viWrite(uint Session, string InputBuffer, uint Count, out uint ReturnCount);

		[DllImport("VISA32.Dll", EntryPoint = "viClear", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viClear(uint Session);

		[DllImport("VISA32.Dll", EntryPoint = "viFindRsrc", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viFindRsrc(uint RMSession, string FindString, out uint Session, out uint ReturnCount, StringBuilder ResourceArray);

		[DllImport("VISA32.Dll", EntryPoint = "viFindNext", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viFindNext(uint Session, StringBuilder Resource);

		[DllImport("VISA32.Dll", EntryPoint = "viInstallHandler", CharSet = CharSet.Ansi)]
		private static extern VISADefs.Status viInstallHandler(uint Session, VISADefs.EventTypes EventType, EventHandlerProcs handler, uint UserHandle);

		[DllImport("VISA32.Dll", EntryPoint = "viUninstallHandler", CharSet = CharSet.Ansi)]
		private static extern VISADefs.Status viUnInstallHandler(uint session, VISADefs.EventTypes EventType, EventHandlerProcs handler, uint UserHandle);

		[DllImport("VISA32.Dll", EntryPoint = "viReadSTB", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viReadSTB(uint Session, out ushort Status);

		[DllImport("VISA32.Dll", EntryPoint = "viEnableEvent", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viEnableEvent(uint Session, VISADefs.EventTypes EventType, VISADefs.EventMechanism Mechanism, uint Context);

		[DllImport("VISA32.Dll", EntryPoint = "viDisableEvent", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viDisableEvent(uint Session, VISADefs.EventTypes EventType, VISADefs.EventMechanism Mechanism);

		[DllImport("VISA32.Dll", EntryPoint = "viDiscardEvents", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viDiscardEvents(uint Session, VISADefs.EventTypes EventType, VISADefs.EventMechanism Mechanism);

		[DllImport("VISA32.Dll", EntryPoint = "viWaitOnEvent", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viWaitOnEvent(uint Session, VISADefs.EventTypes EventType, uint Timeout, out VISADefs.EventTypes EventTypeOut, out uint EventOut);

		[DllImport("VISA32.Dll", EntryPoint = "viOpen", CharSet = CharSet.Ansi)]
		public static extern VISADefs.Status viOpen(uint RMSession, string Resource, VISADefs.AccessModes AccessMode, uint Timeout, out uint Session);

		// Session state
		private string strConType = "";
		private EventHandlerProcs MainEventHandlerProc = null;
		private uint RMSession = 0;
		private uint InstrSession = 0;
		private string ResourceString = "";
		private uint DefaultTimeout = 5000;
		private int DefaultRetries = 1;
		private static bool bFlag = false;

		// Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public VISA()
		{
			if (RMSession != 0) 
				viClose (RMSession);
			// Default Timeout Value
			DefaultTimeout = TimeoutRM;
			// Constructor to set some defaults and options
			MainEventHandlerProc = new EventHandlerProcs(this.EventsHandler);
			// Guard agains other oponents.
			InstrSession = 0;
		}
		// Destructor
		~VISA()
		{
			// The finalizer closes the instrument session before the resource manager.
			if (InstrSession != 0)
				this.Close ();
			if (RMSession != 0)
				this.Close (RMSession);
			// Revert back to unused
			bFlag = false;
		}
		// Close and free all resources
		/// <summary>
		/// Close and free all resources
		/// </summary>
		public void Dispose()
		{
			if (InstrSession!= 0 || RMSession != 0)
			{
				// Finalization is suppressed only when something was open. A later Close makes a
				// second Dispose do nothing for that handle.
				GC.SuppressFinalize(this);
				if (this.InstrSession != 0)
					this.Close ();
				// The resource manager closes after the instrument session, because closing it
				// ends the sessions opened through it.
				if (this.RMSession != 0)
				{
					this.Close (this.RMSession);
					this.RMSession = 0;
				}
			}
		}

		private static VISA instance = null;

		private bool ErrorThrowOnError = false;
		private string ErrorLocation = "";
		private OnErrorProc ErrorHandlerProc = null;

		/// <summary>
		/// Sets Error enviroment for future use
		/// </summary>
		/// <param name="Location">Location of code</param>
		/// <param name="NewThrowOnError">If true, program throws exception for error</param>
		/// <param name="ErrorHandler">Event code to handle errors</param>
		public virtual void OnError(string Location, bool NewThrowOnError, OnErrorProc ErrorHandler)
		{
			this.ErrorLocation = Location;
			this.ThrowOnError = NewThrowOnError;
			this.ErrorHandlerProc = ErrorHandler;
		}
		/// <summary>
		/// Error Handling Procedure
		/// </summary>
		/// <param name="status">Current Error Status</param>
		/// <returns></returns>
		public bool OnErrorHandler(VISADefs.Status status)
		{
			// VISA status codes below zero are errors, while zero and above are success or
			// warnings. So this returns true only on an error, and every caller negates it to get
			// "succeeded".
			if ((int)status >= 0)
				return false;
			// Call error handler
			if (ErrorHandlerProc != null)
			{
				VISAErrorArgs e = new VISAErrorArgs(this, ErrorLocation, status);
				// The user callback runs before any throw, so it sees every error even when
				// ThrowOnError is also set.
				ErrorHandlerProc(this, e);
			}
			// Don't throw error if it is only a warning.
			if (this.ThrowOnError)
			{
				VISAException exception = new VISAException(this, ErrorLocation, status);
				throw exception;
			}
			return true;
		}

		// NI-DAQ typical parameter properties as attributes

		/// <summary>
		/// Session Handle
		/// </summary>
		public uint Session
		{
			get
			{
				// This is 0 when no instrument session is open.
				return this.InstrSession;
			}
		}
		/// <summary>
		/// Get and Set Parameter for Timeout
		/// </summary>
		public uint Timeout
		{
			// Reads the live timeout from the instrument session, in milliseconds.
			get
			{
				uint retval;
				this.GetAttribute(VISADefs.Attributes.TMO_VALUE, out retval);
				return retval;
			}
			set
			{
				this.SetAttribute(VISADefs.Attributes.TMO_VALUE, value);
			}
		}
		/// <summary>
		/// Change the Timeout for the resource
		/// </summary>
		public uint TimeoutRM
		{
			// The same timeout attribute, read from the resource manager session instead.
			get
			{
				uint retval;
				this.GetAttributeRM(VISADefs.Attributes.TMO_VALUE, out retval);
				return retval;
			}
			set
			{
				this.SetAttributeRM(VISADefs.Attributes.TMO_VALUE, value);
			}
		}
		/// <summary>
		/// Error use parameter to set location
		/// </summary>
		public string Location
		{
			get
			{
				return this.ErrorLocation;
			}
			set
			{
				this.ErrorLocation = value;
			}
		}
		/// <summary>
		/// True if Protocol Throw On Error
		/// </summary>
		public bool ThrowOnError
		{ 
			get
			{
				return ErrorThrowOnError;
			}
			set
			{
				ErrorThrowOnError = value;
			}
		}
	
		// Visa methods for setting parameters
		
		/// <summary>
		/// Sets Attribute string data
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">String to set</param>
		/// <returns></returns>
		public bool SetAttribute(VISADefs.Attributes AttributeName, string AttributeState)
		{	
			return !OnErrorHandler(viSetAttributeString(
				InstrSession,
				AttributeName, AttributeState));
		}

		/// <summary>
		/// Sets Attribute Long integer data
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">U32 integer</param>
		/// <returns></returns>
		public bool SetAttribute(VISADefs.Attributes AttributeName, long AttributeState)
		{	
			// The value is cast to int, so only values that fit in 32 bits reach the driver
			// unchanged.
			return !OnErrorHandler(viSetAttributeLong(
				InstrSession,
				AttributeName, (int)AttributeState));
		}
		
		/// <summary>
		/// Sets Attribute Short Integer data
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">U16 integer</param>
		/// <returns></returns>
		public bool SetAttribute(VISADefs.Attributes AttributeName, short AttributeState)
		{	
			return !OnErrorHandler(viSetAttributeShort(
				InstrSession,
				AttributeName, AttributeState));
		}
	
		/// <summary>
		/// Sets Attribute byte data
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">Byte to set</param>
		/// <returns></returns>
		public bool SetAttribute(VISADefs.Attributes AttributeName, byte AttributeState)
		{	
			return !OnErrorHandler (viSetAttributeByte(
				InstrSession,
				AttributeName, AttributeState));
		}

		/// <summary>
		/// Sets Attribute ulong data
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">U64 integer</param>
		/// <returns></returns>
		public bool SetAttribute(VISADefs.Attributes AttributeName, ulong AttributeState)
		{	
			// The value is cast to uint, so anything above 4294967295 loses its high bits.
			return !OnErrorHandler(viSetAttributeULong(
				InstrSession,
				AttributeName, (uint)AttributeState));
		}
		
		/// <summary>
		/// Sets Attribute ushort data
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">U16 integer</param>
		/// <returns></returns>
		public bool SetAttribute(VISADefs.Attributes AttributeName, ushort AttributeState)
		{	
			return !OnErrorHandler(viSetAttributeUShort( 
				InstrSession,
				AttributeName, AttributeState));
		}
	
		/// <summary>
		/// Sets attribute void pointer data
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">Pointer to set</param>
		/// <returns></returns>
		public unsafe bool SetAttribute(VISADefs.Attributes AttributeName, void *AttributeState)
		{	
			return !OnErrorHandler(viSetAttributeVoid(
				InstrSession,
				AttributeName, AttributeState));
		}

		/// <summary>
		/// Sets Attribute string data in Resource Handle
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">String to set</param>
		/// <returns></returns>
		public bool SetAttributeRM(VISADefs.Attributes AttributeName, string AttributeState)
		{	
			return !OnErrorHandler(viSetAttributeString(
				RMSession,
				AttributeName, AttributeState));
		}

		/// <summary>
		/// Sets Attribute Long integer data in Resource Handle
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">U32 integer</param>
		/// <returns></returns>
		public bool SetAttributeRM(VISADefs.Attributes AttributeName, long AttributeState)
		{	
			// Same 32-bit cast as the instrument overload, applied to the resource manager
			// session.
			return !OnErrorHandler(viSetAttributeLong(
				RMSession,
				AttributeName, (int)AttributeState));
		}
	
		/// <summary>
		/// Sets Attribute Short Integer data in Resource Handle
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">U16 integer</param>
		/// <returns></returns>
		public bool SetAttributeRM(VISADefs.Attributes AttributeName, short AttributeState)
		{	
			return !OnErrorHandler(viSetAttributeShort(
				RMSession,
				AttributeName, AttributeState));
		}
	
		/// <summary>
		/// Sets Attribute byte data in Resource Handle
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">Byte to set</param>
		/// <returns></returns>
		public bool SetAttributeRM(VISADefs.Attributes AttributeName, byte AttributeState)
		{	
			return !OnErrorHandler (viSetAttributeByte(
				RMSession,
				AttributeName, AttributeState));
		}
	
		/// <summary>
		/// Sets Attribute ulong data in Resource Handle
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">U64 integer</param>
		/// <returns></returns>
		public bool SetAttributeRM(VISADefs.Attributes AttributeName, ulong AttributeState)
		{	
			// Same 32-bit cast as the instrument overload, applied to the resource manager
			// session.
			return !OnErrorHandler(viSetAttributeULong(
				RMSession,
				AttributeName, (uint)AttributeState));
		}
	
		/// <summary>
		/// Sets Attribute ushort data in Resource Handle
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">U16 integer</param>
		/// <returns></returns>
		public bool SetAttributeRM(VISADefs.Attributes AttributeName, ushort AttributeState)
		{	
			return !OnErrorHandler(viSetAttributeUShort( 
				RMSession,
				AttributeName, AttributeState));
		}
	
		/// <summary>
		/// Sets attribute void pointer data in Resource Handle
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">Pointer to set</param>
		/// <returns></returns>
		public unsafe bool SetAttributeRM(VISADefs.Attributes AttributeName, void *AttributeState)
		{	
			return !OnErrorHandler(viSetAttributeVoid(
				RMSession,
				AttributeName, AttributeState));
		}
		
		// Private structure used for neat string handling for retrieval
	
		private unsafe bool GetAttribute(uint Session, VISADefs.Attributes AttributeName, int Count, out string OutputBuffer)
		{
			StringBuilder s = new StringBuilder(Count);
			byte[] bytes = new byte[Math.Max(Count, 256)];
			char c;

			bytes[0] = 0;				
			// The driver writes a NUL-terminated string straight into the pinned array, which holds
			// at least the 256 bytes a VISA string attribute can need.
			fixed (byte* pOutData = &bytes[0])
			{
				this.OnErrorHandler(viGetAttributePByte
					(Session, AttributeName, pOutData));
			}
			int loop = 0;
			do
			{
				// Copies up to the first NUL, dropping carriage returns, tabs and line feeds, so
				// "ABC\r\n" becomes "ABC". The NUL itself is appended before the loop ends.
				c = (char)bytes[loop];
				if (c != '\r' && c != '\t' && c != '\n')
					s.Append(c);
				loop++;
			} while (c != 0 && loop < bytes.Length);
			OutputBuffer = s.ToString();
			// The result is cut to Count characters at most.
			if (Count < OutputBuffer.Length)
			{
				OutputBuffer = OutputBuffer.Substring(0, Count);
			}
			return true;	
		}

		// Methods for retrieving attribute state

		/// <summary>
		/// Retrieves Attribute string data
		/// </summary>
		/// <param name="AttributeName"></param>
		/// <param name="Count">Maximum length of buffer</param>
		/// <param name="OutputBuffer">Buffer to collect data</param>
		/// <returns></returns>
		public bool GetAttribute(VISADefs.Attributes AttributeName, int Count, out string OutputBuffer)
		{
			return GetAttribute(InstrSession, AttributeName, Count, out OutputBuffer);
		}

		/// <summary>
		/// Retrieves Attribute Long integer data
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">U32 integer (returned)</param>
		/// <returns></returns>
		public bool GetAttribute(VISADefs.Attributes AttributeName, out int AttributeState)
		{	
			return !OnErrorHandler(viGetAttributeLong(
				InstrSession,
				AttributeName, out AttributeState));
		}
		
		/// <summary>
		/// Retrieves Attribute Short Integer data
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">U16 integer (returned)</param>
		/// <returns></returns>
		public bool GetAttribute(VISADefs.Attributes AttributeName, out short AttributeState)
		{	
			return !OnErrorHandler(viGetAttributeShort(
				InstrSession,
				AttributeName, out AttributeState));
		}
	
		/// <summary>
		/// Retrieves Attribute byte data
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">Byte to get (returned)</param>
		/// <returns></returns>
		public bool GetAttribute(VISADefs.Attributes AttributeName, out byte AttributeState)
		{	
			return !OnErrorHandler(viGetAttributeByte(
				InstrSession,
				AttributeName, out AttributeState));
		}
		
		/// <summary>
		/// Retrieves Attribute ulong data
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">U64 integer (returned)</param>
		/// <returns></returns>
		public bool GetAttribute(VISADefs.Attributes AttributeName, out uint AttributeState)
		{	
			return !OnErrorHandler(viGetAttributeULong(
				InstrSession,
				AttributeName,out AttributeState));
		}
		
		/// <summary>
		/// Sets Attribute ushort data
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">U16 integer (returned)</param>
		/// <returns></returns>
		public bool GetAttribute(VISADefs.Attributes AttributeName, out ushort AttributeState)
		{	
			return !OnErrorHandler(viGetAttributeUShort( 
				InstrSession,
				AttributeName, out AttributeState));
		}
	
		/// <summary>
		/// Sets attribute void pointer data
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="pAttributeState">Pointer to set (returned)</param>
		/// <returns></returns>
		public unsafe bool GetAttribute(VISADefs.Attributes AttributeName, out void *pAttributeState)
		{	
			return !OnErrorHandler(viGetAttributeVoid(
				InstrSession,
				AttributeName, out pAttributeState));
		}

		/// <summary>
		/// Retrieves Attribute string data from resource instance
		/// </summary>
		/// <param name="AttributeName"></param>
		/// <param name="Count">Maximum length of buffer</param>
		/// <param name="OutputBuffer">Buffer to collect data</param>
		/// <returns></returns>
		public bool GetAttributeRM(VISADefs.Attributes AttributeName, int Count, out string OutputBuffer)
		{
			return GetAttribute(this.RMSession, AttributeName, Count, out OutputBuffer);
		}

		/// <summary>
		/// Retrieves Attribute Long integer data from resource instance
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">U32 integer (returned)</param>
		/// <returns></returns>
		public bool GetAttributeRM(VISADefs.Attributes AttributeName, out int AttributeState)
		{	
			return !OnErrorHandler(viGetAttributeLong(
				RMSession,
				AttributeName, out AttributeState));
		}
		/// <summary>
		/// Retrieves Attribute Short Integer data from resource instance
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">U16 integer (returned)</param>
		/// <returns></returns>
		public bool GetAttributeRM(VISADefs.Attributes AttributeName, out short AttributeState)
		{	
			return !OnErrorHandler(viGetAttributeShort(
				RMSession,
				AttributeName, out AttributeState));
		}
	
		/// <summary>
		/// Retrieves Attribute byte data from resource instance
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">Byte to get (returned)</param>
		/// <returns></returns>
		public bool GetAttributeRM(VISADefs.Attributes AttributeName, out byte AttributeState)
		{	
			return !OnErrorHandler (viGetAttributeByte(
				RMSession,
				AttributeName, out AttributeState));
		}
		
		/// <summary>
		/// Retrieves Attribute ulong data from resource instance
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">U64 integer (returned)</param>
		/// <returns></returns>
		public bool GetAttributeRM(VISADefs.Attributes AttributeName, out uint AttributeState)
		{	
			return !OnErrorHandler(viGetAttributeULong(
				RMSession,
				AttributeName, out AttributeState));
		}
		
		/// <summary>
		/// Sets Attribute ushort data from resource instance
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="AttributeState">U16 integer (returned)</param>
		/// <returns></returns>
		public bool GetAttributeRM(VISADefs.Attributes AttributeName, out ushort AttributeState)
		{	
			return !OnErrorHandler(viGetAttributeUShort( 
				RMSession,
				AttributeName, out AttributeState));
		}
	
		/// <summary>
		/// Sets attribute void pointer data
		/// </summary>
		/// <param name="AttributeName">Session</param>
		/// <param name="pAttributeState">Pointer to set (returned)</param>
		/// <returns></returns>
		public unsafe bool GetAttributeRM(VISADefs.Attributes AttributeName, out void *pAttributeState)
		{	
			return !OnErrorHandler(viGetAttributeVoid(
				RMSession,
				AttributeName, out pAttributeState));
		}

		/// <summary>
		/// Locks and sets up a session for writing and syncronization
		/// </summary>
		/// <param name="AccessMode">Locking scheme</param>
		/// <param name="Timeout">Timeout in msec</param>
		/// <param name="KeyID">Use ""</param>
		/// <param name="AccessKey">Return access key</param>
		/// <returns></returns>
		public bool Lock(VISADefs.AccessModes AccessMode, uint Timeout, string KeyID, out string AccessKey)
		{
			// The key buffer starts at 128 characters and can grow to 2048.
			StringBuilder s = new StringBuilder(128, 2048);
			bool retVal = false;

			// make sure to give the program a chance to respond
			retVal = !OnErrorHandler(viLock(
				InstrSession,
				AccessMode, Timeout,
				KeyID, s));
			// AccessKey is filled even when the lock fails, and may then be empty.
			AccessKey = s.ToString();
			return retVal;
		}

		/// <summary>
		/// Locks and sets up a session for writing and syncronization
		/// </summary>
		/// <param name="AccessMode">Locking scheme</param>
		/// <param name="Timeout">Timeout in msec</param>
		/// <param name="KeyID">Use ""</param>
		/// <param name="Retries">Retry Number</param>
		/// <param name="AccessKey">Return access key</param>
		/// <returns></returns>
		public bool Lock(VISADefs.AccessModes AccessMode, uint Timeout, int Retries, string KeyID, out string AccessKey)
		{
			bool retVal = false;
			AccessKey = "";
			while((retVal == false) && (Retries-- > 0))
			{
				// Each try sleeps Timeout - 1 ms and then locks with a 1 ms timeout, so one try
				// takes about Timeout ms. Retries of 3 with Timeout 100 waits about 300 ms in
				// total.
				Thread.Sleep(Math.Max((int)Timeout-1, 0));
				retVal = Lock(AccessMode, 1, KeyID, out AccessKey);
			}
			return retVal;
		}
	
		/// <summary>
		/// Locks and sets up a session for writing and syncronization
		/// </summary>
		/// <param name="AccessMode">Locking scheme</param>
		/// <param name="Timeout">Timeout in msec</param>
		/// <returns></returns>
		public bool Lock(VISADefs.AccessModes AccessMode, uint Timeout)
		{
			string AccessKey;
			return Lock(AccessMode, Timeout, "", out AccessKey);
		}
	
		/// <summary>
		/// Locks and sets up a session for writing and syncronization
		/// </summary>
		/// <param name="AccessMode">Locking scheme</param>
		/// <returns></returns>
		public bool Lock(VISADefs.AccessModes AccessMode)
		{
			// Polls in steps of about 10 ms (9 ms sleep plus a 1 ms lock timeout), so the total
			// wait roughly matches the session timeout. A 5000 ms timeout gives 500 attempts.
			long Timeout = this.Timeout / 10;
			bool retVal = false;
			// A session timeout under 10 ms makes the count 0, so no lock is tried and false is
			// returned.
			while((retVal == false) && (Timeout-- > 0))
			{
				Thread.Sleep(9);
				retVal = Lock(AccessMode, 1);
			}
			return retVal;
		}

		/// <summary>
		/// Locks and sets up a session for writing and syncronization
		/// </summary>
		/// <param name="AccessMode">Locking scheme</param>
		/// <param name="Timeout">Timeout in msec</param>
		/// <param name="Retries">Retry Number</param>
		/// <returns></returns>
		public bool Lock(VISADefs.AccessModes AccessMode, uint Timeout, int Retries)
		{
			bool retVal = false;
			while((retVal == false) && (Retries-- > 0))
			{
				Thread.Sleep((int)Timeout-1);
				retVal = Lock(AccessMode, 1);
			}
			return retVal;
		}
	
		/// <summary>
		/// Unlock the session
		/// </summary>
		/// <returns></returns>
		public bool Unlock()
		{
			return !OnErrorHandler (viUnlock(
				InstrSession));
		}
	
		/// <summary>
		/// Read bytes from the instrument
		/// </summary>
		/// <param name="Count">Maximum length of data</param>
		/// <param name="OutputBuffer">Return buffer data</param>
		/// <returns></returns>
		public bool Read(int Count, out string OutputBuffer)
		{
			int ReturnCount;
			return Read(Count, out ReturnCount, out OutputBuffer);
		}

		/// <summary>
		/// Parses an IEEE 488.2 definite-length block header: '#', one digit giving how many digits
		/// follow, then the byte count. For example "#3120" reads "3", then "120", giving Count =
		/// 120. Count stays 0 when the header is not a '#'.
		/// </summary>
		private bool GetGPIBBlockLength(out uint Count)
		{
			Count = 0;
			string Buffer;
			if (!Read(1, out Buffer)) return false;

			if (Buffer != "#") return false;
			if (!Read(1, out Buffer)) return false;
			int Length = int.Parse(Buffer);

			// Count is set only if the digit read succeeds; the method still returns true, so
			// callers must test Count rather than the result.
			if (Read(Length, out Buffer)) Count = uint.Parse(Buffer);
			return true;
		}

		/// <summary>
		/// Read an IEEE 488.2 Block of Unsigned Integers
		/// </summary>
		/// <param name="OutputBuffer">Returns integers</param>
		/// <returns></returns>
		public unsafe bool ReadBlock(out uint[] OutputBuffer)
		{
			uint Length;
			GetGPIBBlockLength(out Length);
			// Caps Length so the byte request 16 + Length * 4 cannot wrap a uint: (4294967295 -
			// 16) / 4 = 1073741819 elements at most. A zero length means no block header was
			// found.
			if (Length <= 0 || Length > (uint.MaxValue - 16) / 4)
			{
				OutputBuffer = new uint[1];
				return false;
			}
			// The array holds Length + 16 four-byte elements, which is 64 more bytes than the 16 +
			// Length * 4 bytes requested, so the driver can never write past it.
			uint[] Buffer = new uint[Length+16];
			try
			{
				uint countRead;
				fixed (uint* pOutData = &Buffer[0]) 
				{
					if (this.OnErrorHandler(viReadVoid(
						InstrSession,
						(void*)pOutData, 16 + Length * 4, out countRead)))
					{
						OutputBuffer = new uint[1];
						return false;
					}
				}
				// The driver reports bytes, so dividing by 4 gives whole elements, and Min keeps
				// the count within the header. For example, 400 bytes read with Length 120 gives
				// 100 elements.
				Length = Math.Min(countRead / 4, Length);
			}
			catch(Exception e)
			{
				e.Message.ToString();
				throw;
			}
			if(Length > 0)
			{
				OutputBuffer = new uint[Length];
				for (int i = 0; i < Length; i++) OutputBuffer[i] = Buffer[i];
			}
			else
				OutputBuffer = new uint[1];
			return true;
		}

		/// <summary>
		/// Read an IEEE 488.2 Block Data
		/// </summary>
		/// <param name="OutputBuffer">Returns data</param>
		/// <returns></returns>
		public unsafe bool ReadBlock(out float[] OutputBuffer)
		{
			uint Length;
			GetGPIBBlockLength(out Length);
			if (Length <= 0 || Length > (uint.MaxValue - 16) / 4)
			{
				OutputBuffer = new float[1];
				return false;
			}
			float[] Buffer = new float[Length+16];
			try
			{
				uint countRead;
				fixed (float*pOutData = &Buffer[0])
				{
					if (this.OnErrorHandler(viReadVoid(
						InstrSession,
						(void*)pOutData, 16 + Length * 4, out countRead)))
					{
						OutputBuffer = new float[1];
						return false;
					}
				}
				// Bytes are converted to four-byte floats, capped at the header count, the same
				// way as the uint overload.
				Length = Math.Min(countRead / 4, Length);
			}
			catch(Exception e)
			{
				e.Message.ToString();
				throw;
			}
			
			if(Length > 0)
			{
				OutputBuffer = new float[Length];
				for (int i = 0; i < Length; i++) OutputBuffer[i] = Buffer[i];
			}
			else
				OutputBuffer = new float[1];
			return true;
		}

		// Query method
		/// <summary>
		/// Query method
		/// </summary>
		/// <param name="InputBuffer">Data to write</param>
		/// <param name="Count">Maximum length of data</param>
		/// <param name="Timeout">Timeout in msec</param>
		/// <param name="Retries">Number of retries to complete</param>
		/// <param name="OutputBuffer">Data to be collected</param>
		/// <returns></returns>
		public bool Query(string InputBuffer, int Count, uint Timeout, int Retries, out string OutputBuffer)
		{
			// Passing the string length makes Write send the whole command.
			int ReturnCount = InputBuffer.Length;
			bool stats = false;
			OutputBuffer = "";
			// An exclusive lock wraps the write and the read, so another session cannot slip a
			// command between this command and its reply.
			if (this.Lock(VISADefs.AccessModes.VI_EXCLUSIVE_LOCK) == true)
			{
				try
				{
					if	(this.Write(InputBuffer, ref ReturnCount) == true)
					{
						stats = Read(Count, out OutputBuffer);
					}
				}
				finally
				{
					// Unlock runs whenever the lock was taken, even if the write failed, so the lock
					// is never left held by this method.
					this.Unlock();
				}
			}
			return stats;
		}
		/// <summary>
		/// Query method
		/// </summary>
		/// <param name="InputBuffer">Data to write</param>
		/// <param name="Count">Maximum length of data</param>
		/// <param name="OutputBuffer">Data to be collected</param>
		/// <returns></returns>
		public bool Query(string InputBuffer, int Count, out string OutputBuffer)
		{
			return this.Query(InputBuffer, Count, DefaultTimeout, DefaultRetries, out OutputBuffer);
		}

		/// <summary>
		/// Query for a 32-bit integer
		/// </summary>
		/// <param name="InputBuffer">String to Query</param>
		/// <returns></returns>
		public long QueryNR1(string InputBuffer)
		{
			string temp = QueryString(InputBuffer);
			// Throws a FormatException when the reply is not an integer, including an empty reply
			// after a failed query.
			int i = System.Convert.ToInt32(temp);
			return i;
		}

		/// <summary>
		/// Query for a floating point number
		/// </summary>
		/// <param name="InputBuffer">String to Query</param>
		/// <returns></returns>
		public double QueryNR3(string InputBuffer)
		{
			string temp = QueryString(InputBuffer);
			// Parses using the current culture's decimal separator and throws on an empty or
			// non-numeric reply.
			double d = System.Convert.ToDouble(temp);
			return d;
		}

		// Query method
		/// <summary>
		/// Query method
		/// </summary>
		/// <param name="InputBuffer">Data to write</param>
		/// <returns>String returned</returns>
		public string QueryString(string InputBuffer)
		{
			string OutputBuffer = "";
			// Replies longer than 256 characters are cut off.
			this.Query(InputBuffer, 256, out OutputBuffer);
			// A reply of just two quote marks is returned unchanged, so an empty quoted string
			// stays distinct from no reply at all.
			if( OutputBuffer == "\"\"" )
			{
				return OutputBuffer;
			}
			// Removes every leading quote, not just one; trailing quotes are handled the same way
			// below.
			while( OutputBuffer.Length > 0 && OutputBuffer[0] == '"' )
			{
				// Strip a quote mark if found
				OutputBuffer = OutputBuffer.Remove(0,1);
			}
			while( OutputBuffer.Length > 0 && OutputBuffer[OutputBuffer.Length-1] == '"' )
			{
				// Strip a quote mark if found
				OutputBuffer = OutputBuffer.Remove(OutputBuffer.Length-1,1);
			}
			return OutputBuffer;
		}

		/// <summary>
		/// Write, send to the device
		/// </summary>
		/// <param name="InputBuffer">Characters to write</param>
		/// <param name="ReturnCount">0 = Length of buffer, else values are set</param>
		/// <returns></returns>
		public bool Write(string InputBuffer, ref int ReturnCount)
		{
			// A ReturnCount of 0 means "send the whole string". Any other value sends that many
			// characters and must not exceed the string length.
			if (ReturnCount == 0)
				ReturnCount = InputBuffer.Length;
			uint count2 = 0xBADF00D;
			return false == OnErrorHandler(viWrite(
				InstrSession,
				InputBuffer, (uint)ReturnCount, out count2));
		}

		/// <summary>
		/// Write, send to the device
		/// </summary>
		/// <param name="InputBuffer">Characters to write</param>
		/// <returns></returns>
		public bool Write(string InputBuffer)
		{
			uint DataLength = (uint)InputBuffer.Length;
			uint count2 = 0xBADF00D;
			return !OnErrorHandler(viWrite(
				InstrSession,
				InputBuffer, DataLength, out count2));
		}

		/// <summary>
		/// Find a resource, and get ready to find the next resource
		/// </summary>
		/// <param name="FindString">Resources to find</param>
		/// <param name="Session">Session Handle returned via reference</param>
		/// <param name="ReturnCount">Resource Found Count</param>
		/// <param name="OutputBuffer">Found resource text</param>
		/// <returns></returns>
		public bool FindRsrc(
			string FindString, out uint Session, out uint ReturnCount, out string OutputBuffer)
		{
			// Resource names come back in a buffer that starts at 128 characters and can grow to
			// 1024.
			StringBuilder ResourceArray = new StringBuilder(128, 1024);
			if (RMSession == 0)
			{
				// The resource manager opens lazily on first use and is shared by every later find
				// and open on this object.
				OnErrorHandler(viOpenDefaultRM (out RMSession));
				// The error settings already in place are kept.
				OnError("Create VISA", this.ThrowOnError, this.ErrorHandlerProc);
			}

			if (OnErrorHandler(
				viFindRsrc( RMSession,
				FindString, out Session,
				out ReturnCount, ResourceArray)))
			{
				// Error, return empty resource
				OutputBuffer = "";
				return false;
			}
			// Found resource, return session and resource string
			OutputBuffer = ResourceArray.ToString();
			return true;
		}

		/// <summary>
		/// Finds the next resource
		/// </summary>
		/// <param name="Session">Session Handle returned via reference</param>
		/// <param name="Resource">Found resource text</param>
		/// <returns></returns>
		public bool FindNext(uint Session, out string Resource)
		{
			StringBuilder resource = new StringBuilder (128, 1024);
	
			if ( !this.OnErrorHandler (viFindNext (Session, resource)) ) 
			{
				// The resource name is returned only on success; on an error Resource is empty.
				Resource = resource.ToString ();
				return true;
			}
			Resource = "";
			return false;
		}

		/// <summary>
		/// Finds the VISA resources and returns a list of them
		/// </summary>
		/// <param name="FindString">Needed Find String</param>
		/// <param name="FindList">Array of Resources Found</param>
		public bool FindResources(string FindString, out ArrayList FindList)
		{
			uint returnCount = 0;
			uint session = 0;
			string Buffer;
			FindList = new ArrayList();
			if (!FindRsrc(FindString, out session, out returnCount, out Buffer))
				return false;
			FindList.Add(Buffer);
			// Starts at 1 because FindRsrc already returned the first match. A FindNext failure is
			// skipped, so the list can be shorter than returnCount.
			for(int i=1; i<returnCount; i++)
			{
				if (FindNext(session, out Buffer))
				{
					FindList.Add(Buffer);
				}
			}
			return true;
		}
		// Close vi
		/*
			Close vi
			Parameter Name : Session
		*/
		/// <summary>
		/// 	Close vi
		/// </summary>
		/// <param name="Session">Session Handle</param>
		/// <returns></returns>
		public bool Close (uint Session)
		{
			// Events and the handler are removed from the instrument session, not from the Session
			// argument, before that argument is closed.
			viDisableEvent( this.InstrSession, 
                VISADefs.EventTypes.ALL_ENABLED_EVENTS, 
                VISADefs.EventMechanism.HNDLR );
			viUnInstallHandler(this.InstrSession, VISADefs.EventTypes.ALL_ENABLED_EVENTS, 
				this.MainEventHandlerProc, 0);
			return !this.OnErrorHandler(viClose(
				Session));
		}

		/// <summary>
		/// Closes the VISA VI Connection
		/// </summary>
		public bool Close ()
		{
			bool stats = true;
			// The resource string is cleared even when no session was open.
			this.ResourceString = "";
			if (InstrSession != 0)
			{
				stats = !this.OnErrorHandler (viClose (
					InstrSession));
				// Zeroing the handle makes a second Close, or the finalizer, do nothing for the
				// instrument session.
				InstrSession = 0;
			}
			return stats;
		}
		/// <summary>
		/// Open a VISA device instance
		/// </summary>
		/// <param name="Resource">Resource designation</param>
		/// <param name="AccessMode">Access mode - VISA API defined</param>
		/// <param name="TimeoutValue">Timeout in msec</param>
		/// <returns></returns>
		public bool Open(string Resource, 
			VISADefs.AccessModes AccessMode, uint TimeoutValue)
		{
			this.ResourceString = Resource;

			// Any session already open on this object is closed first, so one object holds at most
			// one instrument session.
			if (InstrSession != 0)
				Close();
			// Resources whose names start with "ASRL" are marked as serial connections; every
			// other resource gets an empty type.
			if ( Resource.StartsWith("ASRL") )
			{
				this.strConType = "serial";
			}
			else
			{
				this.strConType = "";
			}

			if (RMSession == 0)
			{
				// Same lazy open as in FindRsrc, keeping the error settings already in place.
				OnErrorHandler(viOpenDefaultRM (out RMSession));
				OnError("Create VISA", this.ThrowOnError, this.ErrorHandlerProc);
			}

			if (!OnErrorHandler(viOpen(
				RMSession, Resource, AccessMode,
				TimeoutValue, out this.InstrSession)))
			{
				// After a successful open, the default timeout follows the timeout the session
				// actually has.
				DefaultTimeout = this.Timeout;
				return true;
			}
			return false;
		}

		// Try to open the same many times, give up after X times.
		//    For when busy
		/// <summary>
		/// Open a VISA device instance with retries
		/// </summary>
		/// <param name="Resource">Resource designation</param>
		/// <param name="AccessMode">Access mode - VISA API defined</param>
		/// <param name="TimeoutValue">Timeout in msec</param>
		/// <param name="Retries">Number of times to retry opening before failure</param>
		/// <returns></returns>
		public bool Open(string Resource, 
			VISADefs.AccessModes AccessMode, uint TimeoutValue, int Retries)
		{
			// The test uses >= 0, so this makes Retries + 1 attempts: Retries 1 tries twice, and
			// Retries 0 tries once.
			while( Retries-- >= 0 )
			{
				if( Open(Resource, AccessMode, TimeoutValue) ) return true;
			}
			return false;
		}

		// Overload Open method to include Protocol Set
		/// <summary>
		/// Open a VISA device instance with protocol set
		/// </summary>
		/// <param name="Resource">Resource designation</param>
		/// <param name="AccessMode">Access mode - VISA API defined</param>
		/// <param name="Timeout">Timeout in msec</param>
		/// <param name="ThrowOnError">Enables throwing exceptions on VISA errors</param>
		/// <param name="ErrProc">Handles response to protocol errors</param>
		/// <returns></returns>
		public bool Open(string Resource, 
			VISADefs.AccessModes AccessMode, uint Timeout, 
			bool ThrowOnError, OnErrorProc ErrProc)
		{
			// The error location becomes "Open " plus the resource name, which labels later errors
			// from this object too.
			this.OnError("Open "+Resource, ThrowOnError, ErrProc);
			return this.Open(Resource, AccessMode, Timeout);
		}
		// Overload Open method to include Protocol Set with retries
		/// <summary>
		/// Open a VISA device instance with protocol set and retries
		/// </summary>
		/// <param name="Resource">Resource designation</param>
		/// <param name="AccessMode">Access mode - VISA API defined</param>
		/// <param name="Timeout">Timeout in msec</param>
		/// <param name="Retries">Number of retries</param>
		/// <param name="ThrowOnError">Enables throwing exceptions on VISA errors</param>
		/// <param name="ErrProc">Handles response to protocol errors</param>
		/// <returns></returns>
		public bool Open(string Resource, 
			VISADefs.AccessModes AccessMode, uint Timeout,
			int Retries, bool ThrowOnError, OnErrorProc ErrProc)
		{
			this.OnError("Open "+Resource, ThrowOnError, ErrProc);
			return this.Open(Resource, AccessMode, Timeout, Retries);
		}
		// Another overload to Open for simpler usage
		/// <summary>
		/// Open a VISA device instance with simplified usage
		/// </summary>
		/// <param name="Resource">Resource designation</param>
		/// <returns></returns>
		public bool Open(string Resource)
		{
			// Default VI_NO_LOCK - default timeout, one retry
			return this.Open(Resource, 
				VISADefs.AccessModes.VI_NO_LOCK, 
				this.DefaultTimeout, 1);
		}

		/// <summary>
		/// Array list of all instruments in the system
		/// </summary>
		/// <remarks>Array list of instruments</remarks>
		public static ArrayList Instruments
		{
			get
			{
				// A throwaway instance is used only for the search, with its own resource manager.
				// It is not disposed here, so the finalizer closes it.
				VISA instr = new VISA();
				ArrayList Insts = new ArrayList();

				// "?*INSTR" matches every resource whose name ends in INSTR.
				instr.FindResources("?*INSTR", out Insts);
				return Insts;
			}
		}

		/// <summary>
		/// Clear current instrument device
		/// </summary>
		public void Clear()
		{
			// The status is ignored here, so a clear failure never reaches the error callback or
			// throws.
			viClear(this.InstrSession);
		}

		/// <summary>
		/// Read Serial Status Byte - Serial Polls the Device
		/// </summary>
		/// <param name="Status">Status return value</param>
		/// <returns></returns>
		public bool ReadSTB(out ushort Status)
		{
			return !OnErrorHandler(viReadSTB(
				InstrSession, out Status));
		}

		/// <summary>
		/// Enables event on device.
		/// </summary>
		/// <param name="EventType">Event handler to enable</param>
		/// <param name="Mechanism">Handler or Queue</param>
		/// <returns></returns>
		public bool EnableEvent(VISADefs.EventTypes EventType,
			VISADefs.EventMechanism Mechanism)
		{
			return !OnErrorHandler(viEnableEvent(
				InstrSession, EventType, Mechanism, 0));
		}

		/// <summary>
		/// Disables event on device.
		/// </summary>
		/// <param name="EventType">Event handler to diable</param>
		/// <param name="Mechanism">Event mechanism to distable - queue or handler</param>
		/// <returns></returns>
		public bool DisableEvent(VISADefs.EventTypes EventType,
			VISADefs.EventMechanism Mechanism)
		{
			return !OnErrorHandler(viDisableEvent(
				InstrSession, EventType, Mechanism));
		}
		
		/// <summary>
		/// Discards all events in the queue.
		/// </summary>
		/// <param name="EventType">Event type to discard</param>
		/// <param name="Mechanism">Event mechanism (queue or handler)</param>
		/// <returns></returns>
		public bool DiscardEvents(VISADefs.EventTypes EventType, VISADefs.EventMechanism Mechanism)
		{
			return !OnErrorHandler(viDiscardEvents(InstrSession, EventType, Mechanism));
		}

		/// <summary>
		/// Wait on an event
		/// </summary>
		/// <param name="EventType">Event type code</param>
		/// <param name="Timeout">Timeout in milliseconds</param>
		/// <param name="EventTypeOut">Event type found by wait mechanism</param>
		/// <param name="EventOut">Event mechanism found by event wait</param>
		/// <returns></returns>
		public bool WaitOnEvent(VISADefs.EventTypes EventType, uint Timeout,
			out VISADefs.EventTypes EventTypeOut, out uint EventOut)
		{
			return !OnErrorHandler(viWaitOnEvent(
				InstrSession, 
				EventType, Timeout, 
				out EventTypeOut, out EventOut));
		}

		/// <summary>
		/// Install event handler.
		/// </summary>
		/// <param name="EventType">Event type</param>
		/// <param name="Handler">Event handler to install</param>
		/// <param name="UserHandle">Handle to pass to event</param>
		public void InstallHandler(VISADefs.EventTypes EventType, EventHandlerProc Handler,
			uint UserHandle)
        {
			// Each call adds a new block even when the same UserHandle is already registered, so
			// one event can reach several blocks.
			EventHandlerBlock NewEventHandler = 
				new EventHandlerBlock(EventType, Handler, UserHandle);
			switch(EventType)
			{
				case VISADefs.EventTypes.EVENT_IO_COMPLETION:
					this.EventHandlerIOCompletionBlocks.Add(NewEventHandler);
					break;
				case VISADefs.EventTypes.EVENT_TRIG:
					this.EventHandlerTrigBlocks.Add(NewEventHandler);
					break;
				case VISADefs.EventTypes.EVENT_SERVICE_REQ:
					this.EventHandlerServiceReqBlocks.Add(NewEventHandler);
					break;
				case VISADefs.EventTypes.EVENT_CLEAR:
					this.EventHandlerClearBlocks.Add(NewEventHandler);
					break;
				case VISADefs.EventTypes.EVENT_EXCEPTION:
				// Event types not listed elsewhere are filed with the exception handlers. The
				// uninstall and dispatch switches use the same mapping, so the three must stay in
				// step.
				default: // Default to exception
					this.EventHandlerExceptionBlocks.Add(NewEventHandler);
					break;
				case VISADefs.EventTypes.EVENT_GPIB_CIC:
					this.EventHandlerGPIBCICBlocks.Add(NewEventHandler);
					break;
				case VISADefs.EventTypes.EVENT_GPIB_TALK:
					this.EventHandlerGPIBTalkBlocks.Add(NewEventHandler);
					break;
				case VISADefs.EventTypes.EVENT_GPIB_LISTEN:
					this.EventHandlerGPIBListenBlocks.Add(NewEventHandler);
					break;
				case VISADefs.EventTypes.EVENT_VXI_VME_SYSFAIL:
					this.EventHandlerVXIVMESysFailBlocks.Add(NewEventHandler);
					break;
				case VISADefs.EventTypes.EVENT_VXI_VME_SYSRESET:
					this.EventHandlerVXIVMESysResetBlocks.Add(NewEventHandler);
					break;
				case VISADefs.EventTypes.EVENT_VXI_SIGP:
					this.EventHandlerVXISigPBlocks.Add(NewEventHandler);
					break;
				case VISADefs.EventTypes.EVENT_VXI_VME_INTR:
					this.EventHandlerVXIVMEIntrBlocks.Add(NewEventHandler);
					break;
				case VISADefs.EventTypes.EVENT_TCPIP_CONNECT:
					this.EventHandlerTCPIPConnectBlocks.Add(NewEventHandler);
					break;
			}
			// Stop all of the handlers and install handler
			viInstallHandler(this.InstrSession, EventType, this.MainEventHandlerProc, UserHandle);
        }

		private void UnInstallEventHandler(ref ArrayList EventHandlerBlocks, 
            VISADefs.EventTypes EventType, EventHandlerProc Handler, uint UserHandle)
		{
			foreach (EventHandlerBlock CurrentEventHandlerBlock in EventHandlerBlocks)
			{
				// Only the first block with a matching UserHandle is removed.
				if (UserHandle == CurrentEventHandlerBlock.UserHandle)
				{
					CurrentEventHandlerBlock.Handler -= Handler;
					// The list is changed while it is being enumerated, so the break right after
					// is required; continuing the loop would make the enumerator throw.
					EventHandlerBlocks.Remove(CurrentEventHandlerBlock);
					// Do the cleanup
					viUnInstallHandler(this.InstrSession, EventType, this.MainEventHandlerProc, 0);
					break;
				}
			}
		}

		/// <summary>
		/// Uninstall event handler.
		/// </summary>
		/// <param name="EventType">Event type to uninstall</param>
		/// <param name="Handler">Handler to uninstall</param>
		/// <param name="UserHandle">User handle to identify event</param>
		public void UnInstallHandler(VISADefs.EventTypes EventType, EventHandlerProc Handler,
			uint UserHandle)
		{
			switch(EventType)
			{
				case VISADefs.EventTypes.EVENT_IO_COMPLETION: // Default to non-specific
					this.UnInstallEventHandler(ref this.EventHandlerIOCompletionBlocks, 
						EventType, Handler, UserHandle);
					break;
				case VISADefs.EventTypes.EVENT_TRIG:
					this.UnInstallEventHandler(ref this.EventHandlerTrigBlocks, 
						EventType, Handler, UserHandle);
					break;
				case VISADefs.EventTypes.EVENT_SERVICE_REQ:
					this.UnInstallEventHandler(ref this.EventHandlerServiceReqBlocks, 
						EventType, Handler, UserHandle);
					break;
				case VISADefs.EventTypes.EVENT_CLEAR:
					this.UnInstallEventHandler(ref this.EventHandlerClearBlocks, 
						EventType, Handler, UserHandle);
					break;
				case VISADefs.EventTypes.EVENT_EXCEPTION:
				default: // Default to exception
					this.UnInstallEventHandler(ref this.EventHandlerExceptionBlocks, 
						EventType, Handler, UserHandle);
					break;
				case VISADefs.EventTypes.EVENT_GPIB_CIC:
					this.UnInstallEventHandler(ref this.EventHandlerGPIBCICBlocks, 
						EventType, Handler, UserHandle);
					break;
				case VISADefs.EventTypes.EVENT_GPIB_TALK:
					this.UnInstallEventHandler(ref this.EventHandlerGPIBTalkBlocks, 
						EventType, Handler, UserHandle);
					break;
				case VISADefs.EventTypes.EVENT_GPIB_LISTEN:
					this.UnInstallEventHandler(ref this.EventHandlerGPIBListenBlocks, 
						EventType, Handler, UserHandle);
					break;
				case VISADefs.EventTypes.EVENT_VXI_VME_SYSFAIL:
					this.UnInstallEventHandler(ref this.EventHandlerVXIVMESysFailBlocks, 
						EventType, Handler, UserHandle);
					break;
				case VISADefs.EventTypes.EVENT_VXI_VME_SYSRESET:
					this.UnInstallEventHandler(ref this.EventHandlerVXIVMESysResetBlocks, 
						EventType, Handler, UserHandle);
					break;
				case VISADefs.EventTypes.EVENT_VXI_SIGP:
					this.UnInstallEventHandler(ref this.EventHandlerVXISigPBlocks, 
						EventType, Handler, UserHandle);
					break;
				case VISADefs.EventTypes.EVENT_VXI_VME_INTR:
					this.UnInstallEventHandler(ref this.EventHandlerVXIVMEIntrBlocks, 
						EventType, Handler, UserHandle);
					break;
				case VISADefs.EventTypes.EVENT_TCPIP_CONNECT:
					this.UnInstallEventHandler(ref this.EventHandlerTCPIPConnectBlocks, 
						EventType, Handler, UserHandle);
					break;
			}
		}
		
		private void CallEventHandler(ArrayList CurrentEventHandlerBlocks,
			uint Context, uint UserHandle, ushort STB)
		{
			foreach (EventHandlerBlock CurrentEventHandlerBlock in CurrentEventHandlerBlocks)
			{
				// Events reach only blocks whose UserHandle matches the one the driver passes
				// back, and blocks with no delegates left are skipped.
				if ((UserHandle == CurrentEventHandlerBlock.UserHandle) && 
					(CurrentEventHandlerBlock.Handler != null))
				{
					VISAEventArgs e = new VISAEventArgs(
						CurrentEventHandlerBlock.EventType, Context, 
						UserHandle, STB);
					CurrentEventHandlerBlock.Handler (this, e);
				}
			}
		}

		/// <summary>
		/// Generic Even type handler
		/// </summary>
		/// <param name="vi">Device pointer - for debug</param>
		/// <param name="EventType">Type of event</param>
		/// <param name="Context">Context value to handler type</param>
		/// <param name="UserHandle">Handle provided by the user</param>
		public virtual void EventsHandler(uint vi, VISADefs.EventTypes EventType, uint Context,
			uint UserHandle)
		{
			ushort STB = 0;
			// The status byte is polled once for every event, before dispatch, and the same value
			// is passed to every handler. It stays 0 if the poll fails.
			this.ReadSTB(out STB);

			switch(EventType)
			{
				case VISADefs.EventTypes.EVENT_IO_COMPLETION: // Default to non-specific
					this.CallEventHandler( this.EventHandlerIOCompletionBlocks, 
						Context, UserHandle, STB);
					break;
				case VISADefs.EventTypes.EVENT_TRIG:
					this.CallEventHandler( this.EventHandlerTrigBlocks, 
						Context, UserHandle, STB);
					break;
				case VISADefs.EventTypes.EVENT_SERVICE_REQ:
					this.CallEventHandler( this.EventHandlerServiceReqBlocks, 
						Context, UserHandle, STB);
					break;
				case VISADefs.EventTypes.EVENT_CLEAR:
					this.CallEventHandler( this.EventHandlerClearBlocks, 
						Context, UserHandle, STB);
					break;
				case VISADefs.EventTypes.EVENT_EXCEPTION:
				default: // Default to exception
					this.CallEventHandler( this.EventHandlerExceptionBlocks, 
						Context, UserHandle, STB);
					break;
				case VISADefs.EventTypes.EVENT_GPIB_CIC:
					this.CallEventHandler( this.EventHandlerGPIBCICBlocks, 
						Context, UserHandle, STB);
					break;
				case VISADefs.EventTypes.EVENT_GPIB_TALK:
					this.CallEventHandler( this.EventHandlerGPIBTalkBlocks, 
						Context, UserHandle, STB);
					break;
				case VISADefs.EventTypes.EVENT_GPIB_LISTEN:
					this.CallEventHandler( this.EventHandlerGPIBListenBlocks, 
						Context, UserHandle, STB);
					break;
				case VISADefs.EventTypes.EVENT_VXI_VME_SYSFAIL:
					this.CallEventHandler( this.EventHandlerVXIVMESysFailBlocks, 
						Context, UserHandle, STB);
					break;
				case VISADefs.EventTypes.EVENT_VXI_VME_SYSRESET:
					this.CallEventHandler( this.EventHandlerVXIVMESysResetBlocks, 
						Context, UserHandle, STB);
					break;
				case VISADefs.EventTypes.EVENT_VXI_SIGP:
					this.CallEventHandler( this.EventHandlerVXISigPBlocks, 
						Context, UserHandle, STB);
					break;
				case VISADefs.EventTypes.EVENT_VXI_VME_INTR:
					this.CallEventHandler( this.EventHandlerVXIVMEIntrBlocks, 
						Context, UserHandle, STB);
					break;
				case VISADefs.EventTypes.EVENT_TCPIP_CONNECT:
					this.CallEventHandler( this.EventHandlerTCPIPConnectBlocks, 
						Context, UserHandle, STB);
					break;
			}
		}

		/// <summary>
		/// Called if multiple users register the same event
		/// </summary>

		class EventHandlerBlock
		{
			public VISADefs.EventTypes EventType;
			public EventHandlerProc Handler;
			public uint UserHandle;
			/// <summary>
			/// Count starts at 1 and grows with AddEventHandler, but DeleteEventHandler does not
			/// lower it.
			/// </summary>
			public int Count;
			public EventHandlerBlock(VISADefs.EventTypes NewEventType, 
				EventHandlerProc NewEventHandler, uint NewUserHandle)
			{
				EventType = NewEventType;
				// Handler starts null, so += simply stores the first delegate.
				Handler += NewEventHandler;
				Count = 1;
				UserHandle = NewUserHandle;
			}
			public void AddEventHandler(EventHandlerProc NewEventHandler)
			{
				Handler += NewEventHandler;
				Count++;
			}
			public void DeleteEventHandler(EventHandlerProc OldEventHandler)
			{
				Handler -= OldEventHandler;
			}
		}

		// Native callback signature for VISA events
		private delegate void EventHandlerProcs(uint vi, VISADefs.EventTypes EventType, uint Context, uint UserHandle);

		/// <summary>
		/// The event handler list
		/// </summary>
		ArrayList EventHandlerIOCompletionBlocks = new ArrayList();
		ArrayList EventHandlerTrigBlocks = new ArrayList();
		ArrayList EventHandlerServiceReqBlocks = new ArrayList();
		ArrayList EventHandlerClearBlocks = new ArrayList();
		ArrayList EventHandlerExceptionBlocks = new ArrayList();
		ArrayList EventHandlerGPIBCICBlocks = new ArrayList();
		ArrayList EventHandlerGPIBTalkBlocks = new ArrayList();
		ArrayList EventHandlerGPIBListenBlocks = new ArrayList();
		ArrayList EventHandlerVXIVMESysFailBlocks = new ArrayList();
		ArrayList EventHandlerVXIVMESysResetBlocks = new ArrayList();
		ArrayList EventHandlerVXISigPBlocks = new ArrayList();
		ArrayList EventHandlerVXIVMEIntrBlocks = new ArrayList();
		ArrayList EventHandlerTCPIPConnectBlocks = new ArrayList();
	}
}
