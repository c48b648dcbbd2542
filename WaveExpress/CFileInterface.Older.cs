/*
 * Reads and writes waveform files through ArbFile.dll. Loading takes two calls.
 * LoadWaveformDataSize fills an INFO_WFM2 with the file's information, and
 * LoadWaveformDataInterface then fills caller-allocated arrays. Both use the CSV entry points when
 * lCsvFormat is positive and the native-file entry points otherwise. Each save method maps onto
 * one DLL writer and returns its status unchanged.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace WaveExpress
{
	/// <summary>
	/// Wrapper for the waveform file functions in ArbFile.dll.
	/// </summary>
	public class CFileInterface
	{
		/// <summary>
		/// Null until SetFilePath is called; no load or save method reads it, since they all take
		/// the file name explicitly.
		/// </summary>
		private string m_sPath = null;

		// 
		//   The following DLL functions are imported from the ArbFile.dll
		// 

		[DllImport("ArbFile.dll")]
		protected extern static int arbLoadWfmDataSize(ref int lType,
			StringBuilder CFileName,
			ref INFO_WFM2	InfoWfm2);

		[DllImport("ArbFile.dll")]
		protected extern static int arbLoadCSVDataSize(ref int lType,
			StringBuilder CFileName,
			ref INFO_WFM2	InfoWfm2,
			short		bExistMarkerData,
			short		nSkipLines,
			short		nSkipItems);

		[DllImport("ArbFile.dll")]
			protected extern static int arbLoadWfmData(int lType,
			StringBuilder CFileName,
			[MarshalAs(UnmanagedType.Struct)] ref INFO_WFM2 InfoWfm2,
			double[]	WfmData,
			int[]   lMarker1,
			int[]   lMarker2,
			long    lSkip);

		[DllImport("ArbFile.dll")]
			protected extern static int arbLoadCSVData(int lType,
			StringBuilder CFileName,
			[MarshalAs(UnmanagedType.Struct)] ref INFO_WFM2 InfoWfm2,
			double[]	WfmData,
			int[]   lMarker1,
			int[]   lMarker2,
			short	bExistMarkerData,
			short	nSkipLines,
			short	nSkipItems);


		[DllImport("ArbFile.dll")]
		protected extern static int arbSaveWfmData(int lType,
			StringBuilder	CFileName,
			ref			INFO_WFM2 InfoWfm2,
			double[]		WfmData,
			int[]			lMarker1,
			int[]			lMarker2);

		[DllImport("ArbFile.dll")]
		protected extern static int arbSave2000WfmData(double p_dbAmp, 
			double p_dbOff, 
			StringBuilder CFileName,
			ref INFO_WFM2 InfoWfm2,
			double[]	WfmData,
			int[]   lMarker1,
			int[]   lMarker2);

		[DllImport("ArbFile.dll")]
		protected extern static int arbSave3000WfmData(StringBuilder  cFilename, 
			ref INFO_WFM2		infoWfm2,
			double[]				wfmData, 
			ushort[]				ThumbnailBuffer);


		[DllImport("ArbFile.dll")]
		protected extern static int arbCheckFileFormat(StringBuilder CFileName,
			ref int lType);

		public CFileInterface()
		{
		}

		public void SetFilePath(string p_sPath)
		{
			m_sPath = p_sPath;
		}

		public string GetFilePath()
		{
			return m_sPath;
		}


		/// <summary>
		/// A value of 0 or less reads a native waveform file and lets the DLL write the detected
		/// type into lType. A positive value reads CSV and leaves the caller's lType untouched,
		/// because only the local copy of lCsvFormat is passed by reference.
		/// </summary>
		public int LoadWaveformDataSize(ref int lType, int lCsvFormat, StringBuilder filename, 
			ref INFO_WFM2 info_wfm2)
		{
			int nRet = 0;
			Trace.WriteLine("\n Calling the loadWaveFormDataSize Function: ");


			// Get the file information (size and all other important info)
			if(lCsvFormat>0)
			{
				short bExistMarkerData = 0;
				// Worked case: lCsvFormat 5 gives 2 here and any other positive format gives 0;
				// LoadWaveformDataInterface derives the same value and passes the three shorts in
				// the same order, so keep the two in step.
				if(lCsvFormat==5) bExistMarkerData = 2;
				nRet = arbLoadCSVDataSize(ref lCsvFormat,filename,ref info_wfm2,0,bExistMarkerData,0);
			}
			else
				nRet = arbLoadWfmDataSize(ref lType,filename,ref info_wfm2); 

			return nRet; 
		}

		/// <summary>
		/// The detected type comes back through lType and the DLL's status through the return
		/// value.
		/// </summary>
		public int CheckFileFormat(ref int lType, StringBuilder filename)
		{
			int nRet = 0;
			nRet = arbCheckFileFormat(filename,ref lType);
			return nRet;
		}

		/// <summary>
		/// lSkip reaches only the non-CSV loader; WfmData and the marker arrays are written in
		/// place, so allocate them from the information the size call returned.
		/// </summary>
		public int LoadWaveformDataInterface(int lType,
			int lCsvFormat,
			StringBuilder filename,
			ref INFO_WFM2 info_wfm,
			double[] WfmData,
			int[] lMarker1,
			int[] lMarker2,
			long lSkip)
		{
			if(lCsvFormat>0)
			{
				short bExistMarkerData = 0;
				if(lCsvFormat==5) bExistMarkerData = 2;
				return arbLoadCSVData(lCsvFormat,filename,ref info_wfm,WfmData,lMarker1,lMarker2,0,bExistMarkerData,0);
			}
			else
				return arbLoadWfmData(lType,filename,ref info_wfm,WfmData,lMarker1,lMarker2,lSkip);
		}

		public int SaveWaveformData(int lType,
			StringBuilder filename,
			ref INFO_WFM2 info_wfm,
			double[] WfmData,
			int[] lMarker1,
			int[] lMarker2,
			long lSkip)
		{
			return arbSaveWfmData(lType,filename,ref info_wfm,WfmData,lMarker1,lMarker2);
		}

		public int Save2000WaveformData(double p_dbAmp, 
			double p_dbOff,
			StringBuilder filename,
			ref INFO_WFM2 info_wfm,
			double[] WfmData,
			int[] lMarker1,
			int[] lMarker2,
			long lSkip)
		{
			return arbSave2000WfmData(p_dbAmp, p_dbOff, filename, ref info_wfm, WfmData, lMarker1, lMarker2);
		}


		public int Save3000WaveformData(int lType,
			StringBuilder		filename,
			ref INFO_WFM2		info_wfm,
			ushort[]				ThumbnailBuffer,
			double[]				WfmData,
			int[]				lMarker1,
			int[]				lMarker2)
		{
			// The wrapper takes the thumbnail before the samples but the DLL expects the samples
			// first, so the two arrays are swapped here.
			return arbSave3000WfmData(filename, ref info_wfm, WfmData, ThumbnailBuffer);
	
		}
	}
}
