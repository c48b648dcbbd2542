using System;
using System.IO;
using System.Text;
using Xunit;

namespace WaveExpress.Tests
{
	// Every waveform the program opens, saves, makes from a standard shape or an equation goes through
	// the file, standard-waveform and equation libraries by way of these classes.
	public class WaveformLibraryTests : IDisposable
	{
		readonly string m_sDir = Path.Combine(Path.GetTempPath(), "wfmlib" + Guid.NewGuid().ToString("N"));

		public WaveformLibraryTests() { Directory.CreateDirectory(m_sDir); }

		public void Dispose() { Directory.Delete(m_sDir, true); }

		static int Save(int type, string path, double[] data, int[] m1, int[] m2)
		{
			INFO_WFM2 info = new INFO_WFM2();
			info.lSize = data.Length;
			info.dblClock = 2.5e8;
			CFileManager saver = new CFileManager();
			saver.SetInfo_wfm2(ref info);
			saver.SetData(ref data, ref m1, ref m2);
			return saver.FileSave(type, new StringBuilder(path), 1.5, 0.25);
		}

		// FileSave picks the writer by type (6 AWG2000, 9 AWG3000 without markers, 10 scope CSV list
		// without markers, others the general one); FileDecode opens each again, the list through the
		// CSV path with its two header lines skipped.
		[Theory]
		[InlineData(2, "a.wfm", true)]
		[InlineData(0, "a.csv", true)]
		[InlineData(6, "b.wfm", true)]
		[InlineData(9, "a.tfw", false)]
		[InlineData(10, "b.csv", false)]
		public void FileSave_ThenFileDecode_GivesTheSameWaveform(int type, string name, bool markers)
		{
			double[] data = { 0.1, -1, 1.0 / 3, 0.75, 0 };
			int[] m1 = { 1, 0, 1, 0, 0 }, m2 = { 0, 0, 1, 1, 0 };
			string path = m_sDir + "\\" + name;
			Assert.Equal(0, Save(type, path, data, m1, m2));

			CFileManager opener = new CFileManager(new CalibMDIDoc(null, path, 2));
			opener.SetFilePath(path);
			Assert.Equal(0, opener.FileDecode());
			Assert.Equal(2.5e8, opener.GetFileClock());
			Assert.Equal(data, opener.GetFileData());
			Assert.Equal(markers ? m1 : new int[5], opener.GetMarker1());
			Assert.Equal(markers ? m2 : new int[5], opener.GetMarker2());
		}

		// A .tfw the editor saves is what File Transfer sends to an AFG: ReadFileData2 loads it from
		// the folder and the name, and holds it to the model's record length.
		[Theory]
		[InlineData("AFG3102", 0u)]
		[InlineData("AFG3022", 5u)]
		public void ReadFileData2_LoadsASavedTfwWithinTheModelsRecordLength(string model, uint result)
		{
			int[] markers = new int[70000];
			Assert.Equal(0, Save(9, Path.Combine(m_sDir, "EMEM.tfw"), new double[70000], markers, markers));
			ArbConnect.ArbVisa visa = new ArbConnect.ArbVisa();
			visa.m_strInstrName = model;
			Assert.Equal(result, visa.ReadFileData2("EMEM.tfw", m_sDir));
			if (result == 0)
				Assert.Equal(70000, visa.m_nTotalFileDataPoints);
		}

		[Fact]
		public void MakeSineWaveform_FollowsCyclesPhaseAmplitudeAndOffset()
		{
			CalibMDIDoc doc = new CalibMDIDoc(null, "", 2);
			INFO_WFM wfm = new INFO_WFM();
			INFO_SINE sine = new INFO_SINE();
			doc.CreateINFO_WFM(0, 2.0, 0.5, 0, 99, 100, ref wfm);
			doc.CreateSineInfo(3, 90, ref sine);
			double[] data = new double[100];
			new StdWfmMgr().MakeSineWaveform(data, ref sine, ref wfm);
			for (int i = 0; i < 100; i++)
				Assert.Equal(0.5 + Math.Sin(2 * Math.PI * (3.0 * i / 100 + 0.25)), data[i], 12);
		}

		int Equation(string text, double[] data, int[] m1, ref int err, ref int line)
		{
			string path = Path.Combine(m_sDir, "w.equ");
			File.WriteAllText(path, text);
			return new ArbEquInterface().WaveformEqu(0, new StringBuilder(path), 1e6, data.Length, data, m1, new int[data.Length], ref err, ref line);
		}

		[Fact]
		public void WaveformEqu_WorksOutTheEquationAtTheClock()
		{
			double[] data = new double[8];
			int[] m1 = new int[8];
			int err = -1, line = -1;
			Assert.Equal(0, Equation("f = 125e3\nmarker1 = t < 2e-6\n2 * sin(2 * pi * f * t)\n", data, m1, ref err, ref line));
			Assert.Equal(0, err);
			for (int i = 0; i < 8; i++)
				Assert.Equal(2 * Math.Sin(2 * Math.PI * 125e3 * i / 1e6), data[i], 12);
			Assert.Equal(new[] { 1, 1, 0, 0, 0, 0, 0, 0 }, m1);
		}

		[Fact]
		public void WaveformEqu_GivesTheLineOfASyntaxError()
		{
			int err = 0, line = 0;
			Assert.NotEqual(0, Equation("a = 2\n\nsin(a * (t + 1)\n", new double[4], new int[4], ref err, ref line));
			Assert.Equal(2, err);
			Assert.Equal(3, line);
		}
	}
}
