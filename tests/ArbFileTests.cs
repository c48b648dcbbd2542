using System;
using System.IO;
using System.Text;
using ArbConnect;
using Xunit;

namespace WaveExpress.Tests
{
	// A waveform saved from an AFG's edit memory (.tfw, through ArbVisa's own file-library import, as the
	// read from the instrument saves it) is sent back through ReadFileData2, which loads it from the
	// folder and file name and checks its length against the model's record length.
	public class ArbVisaFileTests
	{
		class SavingVisa : ArbVisa
		{
			public static int Save(string p_sPath, double[] p_dbData)
			{
				INFO_WFM2 info = new INFO_WFM2();
				info.lSize = p_dbData.Length;
				info.dblClock = 1e6;
				return arbSave3000WfmData(new StringBuilder(p_sPath), ref info, p_dbData, new ushort[p_dbData.Length]);
			}
		}

		[Theory]
		[InlineData("AFG3102", 70000, 0u)]
		[InlineData("AFG3022", 70000, 5u)]
		public void ReadFileData2_LoadsASavedFileWithinTheModelsRecordLength(string model, int points, uint result)
		{
			string dir = Path.Combine(Path.GetTempPath(), "arbfile" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				Assert.Equal(0, SavingVisa.Save(dir + "\\EMEM.tfw", new double[points]));
				ArbVisa visa = new ArbVisa();
				visa.m_strInstrName = model;
				Assert.Equal(result, visa.ReadFileData2("EMEM.tfw", dir));
				if (result == 0)
					Assert.Equal(points, visa.m_nTotalFileDataPoints);
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}
	}
}
