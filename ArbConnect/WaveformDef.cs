/*
 * Reads one channel's waveform from an instrument over a VISA session and turns the stored samples
 * into scaled values. GetData queries the record length, sample width and scaling parameters,
 * using a command family chosen by model number. It then reads the curve into an sbyte, short or
 * float array according to the width. GetAt later scales one raw sample, fetched through the
 * matching GetDL overload, with the offsets and multiplier that GetData stored. Until GetData has
 * run, all three arrays are null.
 */
using System;
using System.Threading;

namespace ArbConnect
{
	public class WaveformDef
	{
		private double xincr;
		private double xzero;
		private double ymult;
		private double yoff;
		private double yzero;
		private  long ptoff;
		private string xunits;
		private string yunits;
		private string wfmid;
		private sbyte [] bytes;
		private  float[] fbytes;
		private short[] uibytes;
		private  long nmodel;
		private  long nRecLen;
		private int width = 1;
		private string modelString = string.Empty;

		public WaveformDef() {}

		public WaveformDef(long nModelNum,string modelStr)
		{
			nmodel = nModelNum;
			modelString = modelStr;
		}

		~WaveformDef()
		{
			bytes = null;
			fbytes = null;
			uibytes = null;
		}

		/// <summary>
		/// Suppresses the finalizer and drops the arrays, so any later GetDL call throws
		/// NullReferenceException.
		/// </summary>
		public virtual void Dispose()
		{
			GC.SuppressFinalize(this);
			bytes = null;
			fbytes = null;
			uibytes = null;
		}

		/// <summary>
		/// The model number stays 0 here, so GetData takes the below-5000 command path.
		/// </summary>
		public WaveformDef(ref VISA visa,string chan)
		{
			GetData(ref visa, chan);


		}

		public virtual double XIncr
		{
			get
			{
				return xincr;
			}
		}

		public virtual double XZero
		{
			get
			{
				return xzero;
			}
		}

		public long RecLen
		{
			get
			{
				return nRecLen;
			}
		}

		public virtual double YMult
		{
			get
			{
				return ymult;
			}
		}
		public virtual double YOff
		{
			get
			{
				return yoff;
			}
		}

		public virtual double YZero
		{
			get
			{
				return yzero;
			}
		}

		public virtual long PtOff
		{
			get
			{
				return ptoff;
			}
		}


		public virtual string XUnits
		{
			get
			{
				return xunits;
			}
		}

		public virtual string YUnits
		{
			get
			{
				return yunits;
			}
		}

		public virtual string WfmID
		{
			get
			{
				return wfmid;
			}
		}

		public virtual int Width
		{
			get{return width;}
		}

		public virtual bool GetDL(int index, out sbyte db)
		{
			bool retValue = false;
			// An out-of-range index gives 0 and false, but the array itself must already have been
			// read or the Length access throws.
			if (index >=0 && index < bytes.Length)
			{
				db = bytes[index];
				retValue = true;
			}
			else
			{
				db = 0;
			}
			return retValue;
		}

		public virtual bool GetDL(int index,out int dl)
		{
			bool retValue = false;
			if (index >=0 && index < bytes.Length)
			{
				dl = bytes[index];
				retValue = true;
			}
			else
			{
				dl = 0;
			}
			return retValue;
		}

		public virtual bool GetDL(int index,out short dl)
		{
			bool retValue = false;
			if (index >=0 && index < uibytes.Length)
			{
				dl = uibytes[index];
				retValue = true;
			}
			else
			{
				dl = 0;
			}
			return retValue;
		}

		public virtual bool GetDL(int index, out float dl)
		{
			bool retValue = false;
			if (index >=0 && index < fbytes.Length)
			{
				dl = fbytes[index];
				retValue = true;
			}
			else
			{
				dl = 0;
			}
			return retValue;
		}

		/// <summary>
		/// The checked cast throws OverflowException outside -128 to 127, so this never returns
		/// false.
		/// </summary>
		public virtual bool ConvertToByte(short InValue, out sbyte OutValue)
		{
			OutValue = checked((sbyte) InValue);
			return true;
		}

		/// <summary>
		/// For 1- and 2-byte samples the result is (raw - yoff) * ymult + yzero; for example raw
		/// 100, yoff 10, ymult 0.01 and yzero 0 give 0.9. Four-byte samples are returned unscaled,
		/// and any other width gives 0 and false. p_width alone chooses which array is read, so it
		/// must equal the width the data was read with.
		/// </summary>
		public virtual bool GetAt(int index, int p_width, out double v)
		{
			short i16;
			float sp;
			sbyte b;
			sbyte b2;
			bool retValue = false;
			if (p_width == 1)
			{
				if (GetDL(index, out b))
				{
					v = (double)((double)((int)b - yoff)) * ymult + yzero;
					retValue = true;
				}
				else
				{
					v = 0;
				}
			}
			else if (p_width == 2)
			{
				if (GetDL(index, out i16))
				{
					// Models 4000 through 5000 narrow the 16-bit sample to sbyte before scaling,
					// which throws if the sample does not fit.
					if (nmodel < 4000 || nmodel > 5000)
					{
						v = (double)((double)((int)i16 - yoff)) * ymult + yzero;
					}
					else
					{
						ConvertToByte(i16, out b2);
						v = (double)((double)((int)b2 - yoff)) * ymult + yzero;
					}
					retValue = true;
				}
				else
				{
					v = 0;
				}
			}
			else if (p_width == 4)
			{
				if (GetDL(index, out sp))
				{
					v = sp;
					retValue = true;
				}
				else
				{
					v = 0;
				}
			}
			else
			{
				v = 0;
			}
			return retValue;
		}


		/// <summary>
		/// Counts the points of whichever array the data was read into.
		/// </summary>
		public virtual long Size
		{
			get
			{
				return nRecLen;
			}
		}

		public void GetData(ref VISA visa,string chan)
		{
			long reclen = visa.QueryNR1("HEADER OFF;:HORIZONTAL:RECORDLENGTH?\n");
			string enc = "";
			string str = "HEADER OFF;:DATA:SOURCE "+chan+"\n";
			visa.Write(str);
			visa.Write(":DATA:START 1\n");
			str = ":DATA:STOP "+reclen+"\n";
			visa.Write(str);
			long w = visa.QueryNR1(":DATA:WIDTH?\n");
			// The current encoding is saved here so it can be written back after the curve has
			// been read.
			enc = visa.QueryString("DATA:ENCDG?\n");
			if(w == 1) visa.Write(":DATA:ENCDG RIBINARY\n");
			else if(w == 2) visa.Write(":DATA:ENCDG SRIBINARY\n");
			else if(w == 4) visa.Write(":DATA:ENCDG SFPBINARY\n");
			visa.QueryString("DATA:SOURCE?\n");
			// Models below 5000 use WFMPRE queries and models 5001 to 79999 use WFMOUTPRE. Exactly
			// 5000, or 80000 and above, matches neither branch, so these fields keep their earlier
			// values.
			if(nmodel < 5000)
			{
				xincr = visa.QueryNR3("HEADER OFF;:WFMPRE:XINCR?\n");
				xzero = visa.QueryNR3("HEADER OFF;:WFMPRE:XZERO?\n");
				ymult = visa.QueryNR3("HEADER OFF;:WFMPRE:YMULT?\n");
			}
			else if(nmodel > 5000 && nmodel < 80000)
			{
				xincr = visa.QueryNR3("HEADER OFF;:WFMOUTPRE:XINCR?\n");
				xzero = visa.QueryNR3("HEADER OFF;:WFMOUTPRE:XZERO?\n");
				ymult = visa.QueryNR3("HEADER OFF;:WFMOUTPRE:YMULT?\n");
			}
			// A zero multiplier, including one that no branch set, becomes 1, so scaling does not
			// reduce every sample to yzero.
			ymult = (ymult == 0) ? 1 : ymult;
			if(nmodel < 5000)
			{
				yoff = visa.QueryNR3("HEADER OFF;:WFMPRE:YOFF?\n");
				yzero = visa.QueryNR3("HEADER OFF;:WFMPRE:YZERO?\n");
				ptoff = visa.QueryNR1("HEADER OFF;:WFMPRE:PT_OFF?\n");
				xunits = visa.QueryString("HEADER OFF;:WFMPRE:XUNIT?\n");
				yunits = visa.QueryString("HEADER OFF;:WFMPRE:YUNIT?\n");
				wfmid = visa.QueryString("HEADER OFF;:WFMPRE:WFID?\n");
				width = checked((int) w);
				// Models 4001 to 4999, and names starting with MDO, DPO or MSO, are switched to
				// 1-byte transfer whatever width was reported.
				if(modelString.StartsWith("MDO")||modelString.StartsWith("DPO")|| modelString.StartsWith("MSO")|| (nmodel > 4000 && nmodel < 5000))
				{
					visa.Write(":DATA:WIDTH 1\n");
					width = 1;
				}
			}
			else if(nmodel > 5000 && nmodel < 80000)
			{
				yoff = visa.QueryNR3("HEADER OFF;:WFMOUTPRE:YOFF?\n");
				yzero = visa.QueryNR3("HEADER OFF;:WFMOUTPRE:YZERO?\n");
				ptoff = visa.QueryNR1("HEADER OFF;:WFMOUTPRE:PT_OFF?\n");
				xunits = visa.QueryString("HEADER OFF;:WFMOUTPRE:XUNIT?\n");
				yunits = visa.QueryString("HEADER OFF;:WFMOUTPRE:YUNIT?\n");
				wfmid = visa.QueryString("HEADER OFF;:WFMOUTPRE:WFID?\n");
				width = checked((int) visa.QueryNR1("HEADER OFF;:DATA:WIDTH?\n"));
				// Any reported width below 2 is forced to a 1-byte transfer.
				if(width < 2)
				{
					visa.Write(":WFMOUTPRE:BYT_NR 1\n");
					width = 1;
				}
			}
			// The timeout is raised to 10 seconds and the thread blocks for 5 seconds before the
			// block is read. The timeout goes back to 3 seconds afterwards.
			visa.Write("Curve?\n");
			visa.Timeout = 10000;
			System.Threading.Thread.Sleep(5000);
			// The record length comes from the received array's length, not from the queried
			// reclen. Any width other than 1, 2 or 4 returns here, before the timeout and encoding
			// are restored.
			switch(width)
			{
				case 1:
					visa.ReadBlock(out bytes);
					nRecLen = bytes.Length;
					break;
				case 2:
					visa.ReadBlock(out uibytes);
					nRecLen = uibytes.Length;
					break;
				case 4:
					visa.ReadBlock(out fbytes);
					nRecLen = fbytes.Length;
					break;
				default: return;
			}
			visa.Timeout = 3000;
			visa.Write(":DATA:ENCDG " + enc + "\n");
		}

		/// <summary>
		/// GetData fills the sbyte array only at width 1; at any other width this returns whatever
		/// the array held before.
		/// </summary>
		public sbyte[] GetDataref(VISA visa,string chan)
		{
			GetData(ref visa, chan);
			return bytes;
		}
	}
}
