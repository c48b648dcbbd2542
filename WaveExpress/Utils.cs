using System;

namespace WaveExpress
{
	/// <summary>
	/// Helpers for file paths and instrument names. Paths may be built with either separator
	/// ("\" from the Windows-style names the program makes, "/" on other systems). Instrument IDs
	/// are the values of SSPL_INSTRUMENTS.
	/// </summary>
	public class Utils
	{
		/// <summary>
		/// Range of IDs whose sample rate follows the AFG3000 table of InstrumentSpec (AFG3021 up to
		/// the last MDO model).
		/// </summary>
		public enum EnumInstrumentIndex
		{
			MIN_AFG3K_MODEL = SSPL_INSTRUMENTS.AFG3021,
			AFG_n_MAX_AFG3K_MODEL = SSPL_INSTRUMENTS.MDO4104C
		}

		public enum SAMPLING_RATE
		{
			ONE_M_RATE = 1000000
		}

		/// <summary>
		/// Largest point count an AFG3000 plays at its step-one (high) sample rate.
		/// </summary>
		public enum LOW_FREQ
		{
			MAX_SAMPLING_RATE = 16384
		}

		private static readonly char[] m_aSeparators = new char[] { '\\', '/' };

		public Utils()
		{
		}

		/// <summary>
		/// File name with its extension, without the folder.
		/// </summary>
		public string ExtractNamefrompath(string p_sPath)
		{
			return p_sPath.Substring(p_sPath.LastIndexOfAny(m_aSeparators) + 1);
		}

		/// <summary>
		/// Folder of the file, without the last separator; "" for a bare file name.
		/// </summary>
		public string Extractpath(string p_sPath)
		{
			int nPos = p_sPath.LastIndexOfAny(m_aSeparators);
			return nPos < 0 ? "" : p_sPath.Substring(0, nPos);
		}

		/// <summary>
		/// Path without the extension of the file name.
		/// </summary>
		public string RemoveFileExt(string p_sPath)
		{
			int nDot = p_sPath.LastIndexOf('.');
			if (nDot <= p_sPath.LastIndexOfAny(m_aSeparators))
				return p_sPath;
			return p_sPath.Substring(0, nDot);
		}

		/// <summary>
		/// Extension of the file name in lower case, without the dot; "" when there is none.
		/// </summary>
		public string GetFileExt(string p_sPath)
		{
			string sPath = RemoveFileExt(p_sPath);
			if (sPath.Length == p_sPath.Length)
				return "";
			return p_sPath.Substring(sPath.Length + 1).ToLower();
		}

		/// <summary>
		/// File type code of CFileManager.FileSave for the extension of the path (Const.cs): .wfm
		/// AWG500 waveform, .pat AWG500 pattern, .tfw AFG3000 waveform, .csv and .txt CSV waveform,
		/// or 10, the scope arb CSV, for a .csv made for an MDO3000/MDO4000 (p_bIs2k4k).
		/// </summary>
		public int GetFileExtVal(string p_sPath, bool p_bIs2k4k)
		{
			switch (GetFileExt(p_sPath))
			{
				case "wfm":
					return Const.FILE_AWG500WFM;
				case "pat":
					return Const.FILE_AWG500PAT;
				case "tfw":
					return Const.FILE_AWG3000WFM;
				case "csv":
					return p_bIs2k4k ? 10 : Const.FILE_CSVWFM;
				case "txt":
					return Const.FILE_CSVWFM;
			}
			return Const.FILE_UNKNOWN;
		}

		/// <summary>
		/// Model name of an instrument ID; "" for an ID that names no model.
		/// </summary>
		public string GetFullInstrumentNameFromID(int p_nID)
		{
			if (!Enum.IsDefined(typeof(SSPL_INSTRUMENTS), p_nID))
				return "";
			return ((SSPL_INSTRUMENTS)p_nID).ToString();
		}

		/// <summary>
		/// Instrument ID of a model name, as text. Throws for a name that is not a model.
		/// </summary>
		public string GetIDFromInstrument(string p_sInstrName)
		{
			return ((int)(SSPL_INSTRUMENTS)Enum.Parse(typeof(SSPL_INSTRUMENTS), p_sInstrName)).ToString();
		}

		/// <summary>
		/// Number of output channels from the model number: the second digit of a three-digit
		/// model (AWG520 2, AFG310 1) and the last digit of a four-digit one (AFG3022 2, AWG5014 4).
		/// "" when the name holds no model number.
		/// </summary>
		public string GetChannelFromInstrument(string p_sInstrName)
		{
			string sNumber = "";
			foreach (char c in p_sInstrName)
			{
				if (c >= '0' && c <= '9')
					sNumber += c;
			}
			if (sNumber.Length == 3)
				return sNumber.Substring(1, 1);
			if (sNumber.Length == 4)
				return sNumber.Substring(3, 1);
			return "";
		}

		/// <summary>
		/// Stores whether markers are shown, under App\Application "MarkerVisible".
		/// </summary>
		public void Set_MkrSettings_To_Registry(bool p_bVisible)
		{
			ArbRegistry objReg = new ArbRegistry();
			objReg.WriteRegistry((int)ARB_REG_LIST.ARB_APP_FOLDER, "Application", "MarkerVisible", p_bVisible.ToString());
		}
	}
}
