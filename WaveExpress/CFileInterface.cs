/*
 * Wraps the native waveform file routines exported by ArbFile.dll behind instance methods. Loading
 * has two steps that share one INFO_WFM2 record: LoadWaveformDataSize asks the native side to fill
 * that record, then LoadWaveformDataInterface reads samples and markers into arrays the caller
 * supplies. Both load methods pick the CSV reader when lCsvFormat is above zero and the native
 * format reader otherwise, so a caller should pass the same lType and lCsvFormat to both calls.
 * The save methods forward straight to the matching save export and return its integer result
 * unchanged.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;



namespace WaveExpress
{
	/// <summary>
	/// Summary description for ArbFileInterface.
	/// </summary>
	public class CFileInterface
	{
		/// <summary>
		/// Path held only for callers through SetFilePath and GetFilePath; none of the load or save
		/// methods read it.
		/// </summary>
		private	string m_sPath;

		public CFileInterface()
		{
		}

		// functions to set and get the filepath
		public void SetFilePath(string p_sPath)
		{
			this.m_sPath	=	p_sPath;
		}

		public string GetFilePath()
		{
			return m_sPath;
		}

		/// <summary>
		/// Each DllImport is bound when its method is first called, so a missing ArbFile.dll only
		/// shows up then, as a DllNotFoundException.
		/// </summary>
		[DllImport("ArbFile.dll", EntryPoint = "arbLoadWfmDataSize")]
		protected static extern int arbLoadWfmDataSize(ref int lType, StringBuilder CFileName, ref INFO_WFM2 InfoWfm2);

		[DllImport("ArbFile.dll", EntryPoint="arbLoadCSVDataSize")]
		protected static extern int arbLoadCSVDataSize(ref int lType, StringBuilder CFileName, ref INFO_WFM2 InfoWfm2,
			short bExistMarkerData, short nSkipLines, short nSkipItems);

		/// <summary>
		/// The double and int arrays are blittable, so the native code writes into the caller's
		/// buffers directly. Each buffer must already be large enough for the data it will receive.
		/// </summary>
		[DllImport("ArbFile.dll", EntryPoint = "arbLoadWfmData")]
		protected static extern int arbLoadWfmData(int lType, StringBuilder CFileName, [MarshalAs(UnmanagedType.Struct)] ref INFO_WFM2 InfoWfm2, double[] WfmData, int[] lMarker1, int[] lMarker2, long lSkip);

		[DllImport("ArbFile.dll", EntryPoint = "arbLoadScopeWfmData")]
		protected static extern int arbLoadScopeWfmData(int lType, StringBuilder CFileName, [MarshalAs(UnmanagedType.Struct)] ref INFO_WFM2 InfoWfm2, double[] WfmData, int[] lMarker1, int[] lMarker2);

		[DllImport("ArbFile.dll", EntryPoint="arbLoadCSVData")]
		protected static extern int arbLoadCSVData(int lType, StringBuilder CFileName, [MarshalAs(UnmanagedType.Struct)] ref INFO_WFM2 InfoWfm2, 
			double[] WfmData, int[] lMarker1, int[] lMarker2, short bExistMarkerData, short nSkipLines, short nSkipItems);

		[DllImport("ArbFile.dll", EntryPoint = "arbSaveWfmData")]
		protected static extern int arbSaveWfmData(int lType, StringBuilder CFileName, ref INFO_WFM2 InfoWfm2, 
			double[] WfmData, int[] lMarker1, int[] lMarker2);

		[DllImport("ArbFile.dll", EntryPoint = "arbSave2000WfmData")]
		protected static extern int arbSave2000WfmData(double p_dbAmp, double p_dbOff, StringBuilder CFileName, ref INFO_WFM2 InfoWfm2, 
			double[] WfmData, int[] lMarker1, int[] lMarker2);

		[DllImport("ArbFile.dll", EntryPoint = "arbSave3000WfmData")]
		protected static extern int arbSave3000WfmData(StringBuilder cFilename, ref INFO_WFM2 infoWfm2, double[] wfmData, UInt16[] ThumbnailBuffer);
		
		[DllImport("ArbFile.dll", EntryPoint = "arbSaveScopeCsvWfmData")]
		protected static extern int arbSaveScopeCsvWfmData(StringBuilder cFilename, ref INFO_WFM2 infoWfm2, double[] wfmData, double dbAmp, double dbOff);

		[DllImport("ArbFile.dll", EntryPoint = "arbCheckFileFormat")]
		protected static extern int arbCheckFileFormat(StringBuilder CFileName, ref int lType);

		/// <summary>
		/// Returns the native result code unchanged. The INFO_WFM2 record is filled by reference
		/// for the later data load.
		/// </summary>
		public int LoadWaveformDataSize(ref int lType, int lCsvFormat, StringBuilder filename, ref INFO_WFM2 info_wfm2)
		{
			int nReturn = 0;

			Trace.WriteLine("\n Calling the loadWaveFormDataSize Function: ");

			// Zero or a negative value means the file is not CSV and takes the native format path
			// below.
			if(lCsvFormat > 0)
			{
				short nSkipItems = 0;

				// A waveform-list CSV gets a skip count of 2; every other CSV format gets 0.
				if(lCsvFormat == (int)ARB_FILETYPES.ARB_FORMATCSV_WFMLIST)
					nSkipItems = 2;

				// lCsvFormat, not lType, is passed by reference here, so lType keeps its incoming
				// value on the CSV path.
				nReturn = arbLoadCSVDataSize(ref lCsvFormat, filename, ref info_wfm2, 0, nSkipItems, 0);
			}
			else
				nReturn = arbLoadWfmDataSize(ref lType, filename, ref info_wfm2);

			return nReturn;
		}

		public int CheckFileFormat(ref int lType, StringBuilder filename)
		{
			int nReturn = 0;

			nReturn = arbCheckFileFormat(filename, ref lType);

			return nReturn;
		}

		/// <summary>
		/// Uses the same CSV-or-native branching and skip rule as LoadWaveformDataSize. lSkip
		/// reaches only the native format reader.
		/// </summary>
		public int LoadWaveformDataInterface(int lType, int lCsvFormat, StringBuilder filename, ref INFO_WFM2 info_wfm, 
			double[] WfmData, int[] lMarker1, int[] lMarker2, long lSkip)
		{
			if(lCsvFormat > 0)
			{
				short nSkipItems = 0;

				if(lCsvFormat == (int)ARB_FILETYPES.ARB_FORMATCSV_WFMLIST)
					nSkipItems = 2;

				return arbLoadCSVData(lCsvFormat, filename, ref info_wfm,	WfmData,	lMarker1,	lMarker2, 0, nSkipItems, 0);
			}

		    return arbLoadWfmData(lType, filename, ref info_wfm,	WfmData,	lMarker1,	lMarker2, lSkip);
		}

		public int SaveWaveformData(int lType,StringBuilder filename, ref INFO_WFM2 info_wfm, double[] WfmData, int[] lMarker1, int[] lMarker2, long lSkip)
		{
			return arbSaveWfmData(lType, filename, ref info_wfm, WfmData, lMarker1, lMarker2);
		}

		public int Save2000WaveformData(double p_dbAmp, double p_dbOff, StringBuilder filename, ref INFO_WFM2 info_wfm, double[] WfmData, int[] lMarker1, int[] lMarker2, long lSkip)
		{
			return arbSave2000WfmData(p_dbAmp, p_dbOff, filename, ref info_wfm, WfmData, lMarker1, lMarker2);
		}
		
		public int Save3000WaveformData(int lType, StringBuilder filename, ref INFO_WFM2 info_wfm, UInt16[] ThumbnailBuffer, double[] WfmData, int[] lMarker1, int[] lMarker2)
		{
			return arbSave3000WfmData(filename, ref info_wfm, WfmData, ThumbnailBuffer);
		}

		/// <summary>
		/// Amplitude and offset are passed after the data array because that is the order the
		/// native export declares.
		/// </summary>
		public int SaveScopeArbWaveformData(int lType, StringBuilder filename, ref INFO_WFM2 info_wfm, double[] WfmData, double dbAmp, double dbOff)
		{
			return arbSaveScopeCsvWfmData(filename, ref info_wfm, WfmData, dbAmp, dbOff);
		}
	}
}
