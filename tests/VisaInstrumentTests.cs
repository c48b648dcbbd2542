using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using ArbConnect;
using Xunit;

namespace WaveExpress.Tests
{
	// ArbVisa reaches an instrument the way the file-transfer window does it, through the VISA
	// stand-in (VISA_STUB_ADDR) to a simulated instrument on a free loopback port. The setting is
	// process-wide, so every test that sets it belongs to this collection.
	[Collection("VISA instrument")]
	public class VisaInstrumentTests : IDisposable
	{
		SimInstrument.SimInstrument m_instr;

		void Start(string model)
		{
			m_instr = SimInstrument.SimInstrument.Start(0, model);
			Environment.SetEnvironmentVariable("VISA_STUB_ADDR", "127.0.0.1:" + m_instr.Port);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("VISA_STUB_ADDR", null);
			if (m_instr != null)
				m_instr.Dispose();
		}

		// Scan (ScanResources), then connect (FileConnectivity): find, identify, open, name.
		static ArbVisa Connect(string model)
		{
			ArbVisa visa = new ArbVisa();
			Assert.True(visa.CheckVisa32dll());
			uint rm = 0, vi = 0;
			ArrayList resources = new ArrayList();
			Assert.True(visa.GetResList1(resources, ref rm));
			Assert.Equal(new object[] { "GPIB0::1::INSTR" }, resources.ToArray());
			string idn = "", bus = "", name = "";
			Assert.True(visa.Identity(rm, Encoding.ASCII.GetBytes((string)resources[0]), ref idn));
			Assert.Equal(model, idn);
			Assert.Equal(0u, visa.GetBusType_Temp(rm, Encoding.ASCII.GetBytes((string)resources[0]), ref bus));
			Assert.Equal("GPIB", bus);
			visa.SetRMSesion(rm);
			byte[] rsrc = new byte[64];
			Encoding.ASCII.GetBytes((string)resources[0]).CopyTo(rsrc, 0);
			Assert.Equal(0u, visa.Open(rsrc, 0, 0, ref vi));
			visa.SetInstrSesion(vi);
			Assert.Equal(0u, visa.GetIDN(ref name));
			visa.SetInstrumentName(ref name);
			string intf = (string)resources[0];
			visa.SetInterfaceName(ref intf);
			return visa;
		}

		[Fact]
		public void FindsOpensAndIdentifiesTheInstrument()
		{
			Start("AFG3102");
			ArbVisa visa = Connect("AFG3102");
			Assert.Equal("AFG3102", visa.m_strInstrName);
			Assert.Equal(3, visa.CheckAWGSeries_NEW());
		}

		[Fact]
		public void SetsAndReadsBackTheOutputVoltage()
		{
			Start("AFG3102");
			ArbVisa visa = Connect("AFG3102");
			string volts = "";
			Assert.True(visa.SetVoltage("1.5", 2));
			Assert.True(visa.GetVoltage(2, ref volts));
			Assert.Equal("1.5", volts);
		}

		// An AWG520 takes a waveform file whole (mmem:data, in several writes until END), lists it
		// in its catalog and sends it back.
		[Fact]
		public void SendsAWaveformFileAndReadsItBack()
		{
			Start("AWG520");
			ArbVisa visa = Connect("AWG520");
			string dir = Path.GetTempPath() + Guid.NewGuid().ToString("N");
			string path = dir + "\\\\" + "SINE.WFM";   // as ArbVisa joins folder and name
			byte[] points = new byte[1000];
			for (int i = 0; i < points.Length; i++)
				points[i] = (byte)(i * 7);
			Encoding latin1 = Encoding.GetEncoding(28591);
			byte[] file = latin1.GetBytes("MAGIC 1000\r\n#41000" + latin1.GetString(points) + "CLOCK 1.0000000000e+09\r\n");
			File.WriteAllBytes(path, file);
			try
			{
				Assert.Equal(0u, visa.ReadFileData2("SINE.WFM", dir));
				Assert.Equal(0u, visa.WriteFile2("Main", "SINE.WFM"));
				Assert.Equal(0u, visa.GetFileList("AWG520"));
				File.Delete(path);
				Assert.Equal(0u, visa.ReadFileData1("SINE.WFM", dir));
				Assert.Equal(file, File.ReadAllBytes(path).Take(file.Length));
			}
			finally
			{
				File.Delete(path);
			}
		}

		// An AFG with one edit memory: the file's points go to EMEM ("TRACE:DATA EMEM") in the
		// single-memory form the file-transfer window calls, and come back into a PC file.
		[Fact]
		public void SendsWaveformDataToTheEditMemoryAndReadsItBack()
		{
			Start("AFG3102");
			ArbVisa visa = Connect("AFG3102");
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				double[] data = new double[1000];
				for (int i = 0; i < data.Length; i++)
					data[i] = Math.Sin(i / 40.0);
				int[] markers = new int[data.Length];
				INFO_WFM2 info = new INFO_WFM2();
				info.lSize = data.Length;
				info.dblClock = 2.5e8;
				CFileManager saver = new CFileManager();
				saver.SetInfo_wfm2(ref info);
				saver.SetData(ref data, ref markers, ref markers);
				Assert.Equal(0, saver.FileSave(9, new StringBuilder(Path.Combine(dir, "EMEM.tfw")), 1, 0));
				Assert.Equal(0u, visa.ReadFileData2("EMEM.tfw", dir));
				Assert.Equal(0u, visa.WriteFile2("", "EMEM.tfw"));
				string points = "";
				Assert.True(visa.GetAFG_EMEMSize(ref points));
				Assert.Equal("1000", points);
				Assert.Equal(0u, visa.ReadFileAFG_EMEM_To_PC("BACK.tfw", dir));
				string back = dir + "\\BACK.tfw";   // as ArbVisa joins folder and name
				CFileManager opener = new CFileManager(new CalibMDIDoc(null, back, 2));
				opener.SetFilePath(back);
				Assert.Equal(0, opener.FileDecode());
				double[] got = opener.GetFileData();
				Assert.Equal(data.Length, got.Length);
				for (int i = 0; i < data.Length; i++)
					Assert.InRange(got[i] - data[i], -1.0 / 8191, 1.0 / 8191);   // 14-bit points
			}
			finally
			{
				Directory.Delete(dir, true);
				foreach (string stray in Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(dir) + "\\*"))
					File.Delete(stray);
			}
		}

		[Fact]
		public void NoInstrumentAnswers()
		{
			ArbVisa visa = new ArbVisa();
			uint rm = 0, vi = 0;
			string idn = "";
			ArrayList resources = new ArrayList();
			Assert.False(visa.GetResList1(resources, ref rm));

			Start("AFG3102");
			m_instr.Dispose();
			Assert.True(visa.GetResList1(resources, ref rm));
			Assert.False(visa.Identity(rm, Encoding.ASCII.GetBytes((string)resources[0]), ref idn));
			visa.SetRMSesion(rm);
			Assert.NotEqual(0u, visa.Open(Encoding.ASCII.GetBytes((string)resources[0] + "\0"), 0, 0, ref vi));
		}
	}
}
