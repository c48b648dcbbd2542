using System;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// The document window of the main window (MDI child): shows the waveforms of a CalibMDIDoc
	/// ("Wave Book n") on a DisplayComponent.ArbDisplayWfm and carries out the edit, zoom, cursor,
	/// point-draw, save and send commands of the menus and toolbars (ExecuteToolbarCommands).
	/// Placeholder with the members its callers (CalibMDIDoc, WaveformSeries, NewWaveformMath and
	/// the MainForm files) use; the issue that writes this window completes it.
	/// </summary>
	public class WaveformView : System.Windows.Forms.Form
	{
		public DisplayComponent.ArbDisplayWfm arbDisplayWfm1;

		public WaveformView(CalibMDIDoc p_objDoc, MainForm p_objMainForm)
		{
			throw new NotImplementedException("WaveformView");
		}

		public int ActiveWaveform
		{
			get { throw new NotImplementedException(); }
			set { throw new NotImplementedException(); }
		}

		public int ChannelNo
		{
			set { throw new NotImplementedException(); }
		}

		public int Instrument
		{
			set { throw new NotImplementedException(); }
		}

		public void ExecuteToolbarCommands(DevComponents.DotNetBar.BaseItem p_objItem) { throw new NotImplementedException(); }
		public CalibMDIDoc GetDocument() { throw new NotImplementedException(); }
		public void SetWindowCaption(string p_sCaption) { throw new NotImplementedException(); }
		public void LoadWaveform(int p_nWfm) { throw new NotImplementedException(); }
		public void DisplayWaveform_EX(int p_nWfm) { throw new NotImplementedException(); }
		public long GetWaveformSize(int p_nWfm) { throw new NotImplementedException(); }
		public long GetWaveformSize_StdWfm(int p_nWfm) { throw new NotImplementedException(); }
		public double[] GetWaveformData(int p_nWfm) { throw new NotImplementedException(); }
		public int[] GetMarker1(int p_nWfm) { throw new NotImplementedException(); }
		public int[] GetMarker2(int p_nWfm) { throw new NotImplementedException(); }
		public void SetDataValue(int p_nWfm, double[] p_dbData) { throw new NotImplementedException(); }
		public void SetMarkerValue(int p_nWfm, int[] p_nMarker1, int[] p_nMarker2) { throw new NotImplementedException(); }
		public void SetMaxPointValue(long p_nMaxPoint) { throw new NotImplementedException(); }
		public void SetMaxPointValue(int p_nWfm, long p_nMaxPoint) { throw new NotImplementedException(); }
		public void SetSamplingRate(double p_dbSR) { throw new NotImplementedException(); }
		public void SetCursorOnResize(long p_nCursor1, long p_nCursor2) { throw new NotImplementedException(); }
		public void SetCurosrDiff() { throw new NotImplementedException(); }
		public void SetClockInStatusBar() { throw new NotImplementedException(); }
		public void SetYAxisParam() { throw new NotImplementedException(); }
		public void PushDataToStack(int p_nWfm) { throw new NotImplementedException(); }
		public void MathUndoStack() { throw new NotImplementedException(); }
		public void MathRedoStack() { throw new NotImplementedException(); }
		public int IsClearPointDraw() { throw new NotImplementedException(); }
		public bool IsMultipleWaveformPresent() { throw new NotImplementedException(); }
		public bool CheckWfmSizeWithDisplayComponent(long p_nSize) { throw new NotImplementedException(); }
		public void UpdateActiveWaveformSeries() { throw new NotImplementedException(); }
		public void UpdateState() { throw new NotImplementedException(); }
		public void LoadWaveformSettings() { throw new NotImplementedException(); }
		public void AddChannelContextSideMenus() { throw new NotImplementedException(); }
		public void RemoveChannelContextSideMenus() { throw new NotImplementedException(); }
		public void EnabledPasteCMnu(bool p_bEnable) { throw new NotImplementedException(); }
		public void GetWaveformShiftProperties(ref long p_nIndex, ref double p_dbVal) { throw new NotImplementedException(); }
		public void SetWaveformShiftProperties(long p_nIndex, double p_dbVal) { throw new NotImplementedException(); }
		public void WaveformShift(WfmShiftDirection p_eDirection, bool p_bRotate) { throw new NotImplementedException(); }
	}
}
