using System;

namespace WaveExpress
{
	/// <summary>
	/// Codes the instrument calls return. Success is 0 everywhere, as ArbBase's m_nSuccess.
	/// </summary>
	public class GlobalDefines
	{
		public enum eERRORCODE : uint
		{
			ERR_OK = 0
		}
	}

	/// <summary>
	/// Edit modes of the waveform display, numbered as DisplayComponent.Const numbers them
	/// (CLEAR_EDIT -1, FREEHAND_EDIT 0, HORIZ_EDIT 1, VERTICAL_EDIT 2, POINT_DRAW 3).
	/// </summary>
	public enum DrawMode
	{
		MODE_NONE = -1,
		MODE_FREE_HAND = 0,
		MODE_HOR_SCAN = 1,
		MODE_VER_LINE_SCAN = 2,
		MODE_POINT_DRAW = 3
	}

	/// <summary>
	/// CSV layouts of ArbFile. 5 is the waveform list that CFileManager forces for file type 8.
	/// </summary>
	public enum ARB_FILETYPES
	{
		ARB_FORMATCSV_WFMLIST = 5
	}

	/// <summary>
	/// Main folders of ArbRegistry: 0 "Dialog" (dialog settings), 1 "App" (application settings).
	/// </summary>
	public enum ARB_REG_LIST
	{
		ARB_DIALOG_FOLDER = 0,
		ARB_APP_FOLDER = 1
	}

	/// <summary>
	/// Folder type NewWaveformMath passes to ArbRegistry: its settings are dialog settings.
	/// </summary>
	public enum Registry_Key_Type
	{
		CURRENT_USER = ARB_REG_LIST.ARB_DIALOG_FOLDER
	}

	/// <summary>
	/// Interface of a connected instrument, as GetConnectType returns it.
	/// </summary>
	public enum eInterface
	{
		INTERFACE_NONE = 0,
		INTERFACE_VISA = 1,
		INTERFACE_LAN = 2
	}

	public enum ARB_INTERFACE
	{
		INTERFACE_UNAVAILABLE = eInterface.INTERFACE_NONE,
		INTERFACE_GPIB = eInterface.INTERFACE_VISA,
		INTERFACE_ETHERNET = eInterface.INTERFACE_LAN
	}

	/// <summary>
	/// Series as ArbBase.CheckAWGSeries_NEW returns them: 2 the AFG3xx (16 MHz, EDIT function),
	/// 3 the AFG3000.
	/// </summary>
	public enum AWG_SERIES
	{
		AFG_LEGACY = 2,
		AFG = 3
	}

	/// <summary>
	/// Series as ArbBase.CheckAWGSeries_NEW returns them: 4 the AWG5000/AWG7000.
	/// </summary>
	public enum enAWGSeriesType
	{
		ENAWG7K = 4
	}

	/// <summary>
	/// Control page of the file transfer dialog. AWG and AFG are ArbBase.GetInstrType's 0 (AWG)
	/// and 1 (AFG); AWG5K is CheckAWGSeries_NEW's 4 (AWG5000 and AWG7000). No ArbBase call reports
	/// an AFG1000, AWG70000A or separate AWG7000 series, so AFG1K, AWG70KA and AWG7K match none.
	/// </summary>
	public enum UI_TYPE
	{
		AWG = 0,
		AFG = 1,
		AWG5K = 4,
		AFG1K = 9,
		AWG7K = 10,
		AWG70KA = 11
	}

	public enum AWG_MODEL_NO
	{
		AWG2005 = 2005,
		AWG2021 = 2021
	}

	/// <summary>
	/// Source functions of the AFG3xx; the combo box shows the names.
	/// </summary>
	public enum SRC_FUNC
	{
		EDIT
	}

	/// <summary>
	/// Limits of an arbitrary waveform generator, filled by InstrumentSpec.GetInstSpecForArb.
	/// </summary>
	public struct ArbInstSpec
	{
		public double MaxAMP;
		public double MinAMP;
		public double MaxOFFSET;
		public double MinOFFSET;
		public long MaxSR;
		public double MinSR;
		public long MaxPTS;
		public long MinPTS;

		public ArbInstSpec(int i,int j)
		{
			MaxAMP = 0;
			MinAMP = 0;
			MaxOFFSET = 0;
			MinOFFSET = 0;
			MaxSR = 0;
			MinSR = 0;
			MaxPTS = 0;
			MinPTS = 0;
		}
	}//End of ArbInstSpec

	/// <summary>
	/// Limits of an AFG3000 (and the models sharing its table), filled by
	/// InstrumentSpec.GetInstSpecForTourbillon.
	/// </summary>
	public struct TourbillonInstSpec
	{
		public double MaxAMP;
		public double MinAMP;
		public double MaxOFFSET;
		public double MinOFFSET;
		public long StepTwo_SR;
		public long StepOne_SR;
		public long StepTwo_MaxPTS;
		public long StepOne_MaxPTS;
		public long MinPTS;

		public TourbillonInstSpec(int i,int j)
		{
			MaxAMP = 0;
			MinAMP = 0;
			MaxOFFSET = 0;
			MinOFFSET = 0;
			StepTwo_SR = 0;
			StepOne_SR = 0;
			StepTwo_MaxPTS = 0;
			StepOne_MaxPTS = 0;
			MinPTS = 0;
		}
	}//End of TourbillonInstSpec
}

// Namespaces the files name in using lines and that hold nothing.
namespace WaveformComponent { }
namespace ElmeVel.XWFM { }
namespace ElmeVel.MT_WFMParams { }
namespace Beltara.WFSPagesEX { }
namespace CalibMessages { }
namespace Zalrotor.Tekscpi { }
namespace Zalrotor.Tekvisa { }
namespace Zalrotor.Devices { }
namespace ArbcmdCS { }
namespace PreviewComponent_DLL { }
namespace ArbSeqLib { }
namespace SASLibrary { }
