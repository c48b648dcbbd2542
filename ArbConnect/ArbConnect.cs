using System;
using System.Runtime.InteropServices;
 
		
namespace ArbConnect
{	
	public delegate void OnErrorProc(object Sender,VISAErrorArgs e); //ERROR HANDLER DELEGATE
	public delegate void EventHandlerProc(object Sender,VISAEventArgs e); //EVENT HANDLER DELEGATE
	
	/// <summary>
	/// Numeric values are fixed, so code that stores or compares them as integers depends on this
	/// order.
	/// </summary>
	public enum INSTR_FAMILY
	 {
	 	AWG_400_700 = 0,
	 	AWG_2000= 1,
	 	AFG=2,
	 	AFG3XXX=3,
	 	AWG_5000_7000=4,	 	
	 	UNKNOWN = 5
	 }
	 public enum INSTR_TYPE
	 {
	 	AWG = 0,
	 	AFG = 1,
	 	UNKNOWN=2
	 }
	 public enum INSTR_LIST
	 {
	 	AFG310 =0,
	 	AFG320=1,
	 	AWG_420=2,
	 	AWG_430=3,
	 	AWG_520=4,
	 	AWG_610=5,
	 	AWG_710=6,
	 	AWG_710B=7,
	 	AWG_2021=8,
	 	AWG_2005=9,
	 	AFG3021=10,
	 	AFG3022=11,
	 	AFG3101=12,
	 	AFG3102=13,
	 	AFG3251=14,
	 	AFG3252=15,
	 	AFG3021B=16,
	 	AFG3022B=17,
	 	AFG3011=18
	 }
	
	/// <summary>
	/// Explicit offsets: each field is 8 bytes, so the double starts at byte 8 and the second long
	/// at byte 16.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct INFO_WFM2
	{
		[FieldOffset(0)]
		public long lSize;
		[FieldOffset(8)]
		public double dblClock;
		[FieldOffset(16)]
		public long lDataBit;
	}
	
	/// <summary>
	/// One file-catalog entry; DateTime is held as text, not as a System.DateTime.
	/// </summary>
	public struct CATALOG
	{
		public string strFileName;
		public uint nSize;
		public string DateTime;
		public bool bFileFlag;
	}; 
}
