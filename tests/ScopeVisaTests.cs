using System;
using System.Collections;
using System.Collections.Generic;
using ArbConnect;
using Xunit;

namespace WaveExpress.Tests
{
	// ScopeVisa as the scope scan and the acquisition window use it, against the simulated
	// oscilloscope behind the VISA stand-in.
	[Collection("VISA instrument")]
	public class ScopeVisaTests : IDisposable
	{
		SimInstrument.SimInstrument m_instr;

		/// <summary>
		/// The simulator it starts is kept in m_instr so that Dispose can stop it; tests that never
		/// call Connect leave it null.
		/// </summary>
		ScopeVisa Connect(string model)
		{
			m_instr = SimInstrument.SimInstrument.Start(0, model);
			Environment.SetEnvironmentVariable("VISA_STUB_ADDR", "127.0.0.1:" + m_instr.Port);
			ScopeVisa scope = new ScopeVisa();
			ArrayList resources = new ArrayList();
			scope.GetResList1(ref resources);
			Assert.Equal(new object[] { "GPIB0::1::INSTR" }, resources.ToArray());
			Assert.True(scope.Connect((string)resources[0]));
			return scope;
		}

		public void Dispose()
		{
			// The variable is cleared before the simulator stops, so no later test in this
			// collection finds the old address.
			Environment.SetEnvironmentVariable("VISA_STUB_ADDR", null);
			if (m_instr != null)
				m_instr.Dispose();
		}

		[Fact]
		public void ConnectsIdentifiesAndDisconnects()
		{
			ScopeVisa scope = Connect("TDS2024");
			Assert.Equal("TDS2024", scope.Identify());
			Assert.Equal(2024, scope.nModelNum);
			Assert.True(scope.IsConnected());
			Assert.Equal("GPIB", scope.GetBusType());
			Assert.Equal(4, scope.GetChannelNumbers());
			Assert.Equal("200 MHz", scope.GetBandWidth());
			scope.Disconnect("GPIB0::1::INSTR");
			Assert.False(scope.IsConnected());
		}

		// The scan lists a scope only when its model is in the table; suffixes and spaces of
		// the *IDN? model field do not matter.
		[Theory]
		[InlineData("TDS2024B", true, 4, 2024)]
		[InlineData("TDS210", true, 2, 210)]
		[InlineData("DPO70404C", true, 4, 70404)]
		[InlineData("AFG3102", false, 0, 3102)]
		public void MatchesTheModelAgainstTheScopeTable(string model, bool known, int channels, long number)
		{
			// No connection is made here: MatchScopes and InitConnectedScope work from the Model
			// string alone. An unknown model such as AFG3102 gives 0 channels, while GetModelNum
			// still yields 3102.
			ScopeVisa scope = new ScopeVisa();
			scope.Model = model;
			Assert.Equal(known, scope.MatchScopes());
			scope.InitConnectedScope();
			Assert.Equal(channels, scope.GetChannelNumbers());
			Assert.Equal(number, scope.GetModelNum(model));
		}

		[Fact]
		public void ListsAndSetsTheRecordLength()
		{
			ScopeVisa scope = Connect("TDS3054");
			ArrayList lengths;
			scope.GetRecLengthList(out lengths);
			Assert.Equal(new object[] { "500", "10000" }, lengths.ToArray());
			Assert.Equal(10000, scope.GetMaxRecLen());
			Assert.Equal(10000, scope.SetRecLength2(10000));
			Assert.Equal(10000, scope.GetRecLength());
		}

		// The simulator's CH2: two sine periods over the record, 100 levels of 0.5 V / 25.
		static double Expected(int i, int recLen)
		{
			// Worked example: i = 125 with recLen = 2500 gives sin(π/5) ≈ 0.588, which rounds to
			// 59 levels, and 59 × 0.5 / 25 = 1.18.
			return Math.Round(100 * Math.Sin(2 * Math.PI * 2 * i / recLen)) * 0.5 / 25;
		}

		[Fact]
		public void AcquiresAChannelInBlocks()
		{
			ScopeVisa scope = Connect("TDS2024");
			List<uint> progress = new List<uint>();
			scope.VisaFileTransferEvent += (s, e) => { progress.Add(e.Size); return 0; };
			// With two blocks over the 2500-point record, the event reports 1 at the start, 1250
			// after the first block and 2500 after the second.
			scope.nNumBlocks = 2;
			double[] data = new double[scope.GetRecLength()];
			double xStart = 0;
			Assert.True(scope.GetWaveform(data, "CH2", ref xStart));
			Assert.Equal(new uint[] { 1, 1250, 2500 }, progress.ToArray());
			Assert.Equal(-5e-3, xStart, 12);
			for (int i = 0; i < data.Length; i++)
				Assert.Equal(Expected(i, data.Length), data[i], 9);
		}

		// Cancel from the progress dialog stops the read at the next block.
		[Fact]
		public void CancelStopsTheTransfer()
		{
			ScopeVisa scope = Connect("TDS2024");
			scope.nNumBlocks = 2;
			// Cancel is set at the first block's report (1250 points). data[100], in block one,
			// keeps its sample, while data[1300], in block two, stays 0.
			scope.VisaFileTransferEvent += (s, e) => { if (e.Size == 1250) scope.SetCancelState(true); return 0; };
			double[] data = new double[2500];
			double xStart = 0;
			Assert.False(scope.GetWaveform(data, "CH2", ref xStart));
			Assert.Equal(Expected(100, 2500), data[100], 9);
			Assert.Equal(0, data[1300]);
		}
	}
}
