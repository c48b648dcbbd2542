/*
 * Pulls one channel's waveform record from an instrument through the VISA wrapper and turns the
 * raw points into scaled values. GetData sets the source and the point range, picks a binary
 * encoding from the data width, and reads the scaling preamble with the command set chosen by the
 * model number. It then sends Curve? and reads the block into the sbyte, short or float array that
 * matches the width. GetAt and the GetDL overloads read that width, the scaling fields and the
 * filled array, so GetData must run before them. Only the one-argument constructor sets the model
 * number; the VISA constructor leaves it 0.
 */
using System;
using System.Threading;

namespace ArbConnect
{
  public class WaveformDef
  {
  	public WaveformDef()
  	{}
  	private double xincr;
    private double xzero;
    private double ymult;
    private double yoff; 
    private double yzero;
    private long ptoff; 
    private string xunits; 
    private string yunits; 
    private string wfmid; 
    /// <summary>
    /// Only one of these three arrays is filled by GetData, chosen by width; the other two stay
    /// null.
    /// </summary>
    sbyte []bytes; 
    float []fbytes;
    short []uibytes;
    /// <summary>
    /// Starts at 1 and is replaced by GetData with the width the instrument reports.
    /// </summary>
    int width = 1; 
    long nmodel;
    /// <summary>
    /// Stays 0 until GetData has read a block; it is then that block's point count.
    /// </summary>
    long nRecLen = 0;
    
    //constructor with model number.
    public WaveformDef(long nModelNum)
    {
    	nmodel = nModelNum;
    }
    
    //destructor
    ~WaveformDef()
    {
        bytes = null;
        fbytes = null;
        uibytes = null;
    }
    
    //Dispose
    public virtual void Dispose()
    {
    	GC.SuppressFinalize(this);
    	bytes = null;
        fbytes = null;
        uibytes = null;
    }
        
    //Initialization using constructor.
    public WaveformDef(ref VISA visa, string chan)
    {
      // nmodel is still 0 here, so GetData takes the WFMPRE branch for the preamble queries.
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
      get
      {
        return width;
      }      
    }

            /// <summary>
            /// Each GetDL overload reads its own array (sbyte, short or float) and returns false
            /// with a zero value when the index is out of range. The matching array must already
            /// have been filled by GetData.
            /// </summary>
            public virtual bool GetDL(int index, out sbyte db)
      {
        bool ret = false;
        if(index>=0 && index < bytes.Length)
        {
        	db=bytes[index];
        	ret = true;
        }
        else
        {
        	db=0;
        }
        return ret;  
      }

      public virtual bool GetDL(int index, out int dl)
      {
        bool ret = false;
      	if(index>=0 && index < bytes.Length)
      	{
      		dl=(int)bytes[index];	
      		ret=true;
      	}
      	else
      	{
      		dl=0;
      	}
      	return ret;
      }
      public virtual bool GetDL(int index, out short dl)
      {
        bool ret = false;
      	if(index>=0 && index < uibytes.Length)
      	{
      		dl=uibytes[index];	
      		ret=true;
      	}
      	else
      	{
      		dl=0;
      	}
      	return ret;
      }

      public virtual bool GetDL(int index, out float dl)
      {
        bool ret = false;
      	if(index>=0 && index < fbytes.Length)
      	{
      		dl=(float)fbytes[index];
      		ret=true;
      	}
      	else
      	{
      		dl=0;
      	}
      	return ret;
      }
      
      public virtual bool ConvertToByte(short InValue, out sbyte OutValue)
      {
        // The checked cast throws OverflowException for values outside -128..127 instead of
        // wrapping, so the method either returns true or throws.
        OutValue = checked((sbyte)InValue);
        return true;
      }

      
      public virtual bool GetAt(int index, int p_width, out double v)
      {
      short intvalue = 0;
      float singlevalue=0;
      sbyte sbtvalue = 0;
      sbyte value2 = 0;
      byte[] byteValue = new byte[2];
      	bool bRet = false;
      	//decide width first.
        if(p_width == 1)
        {
        	if(GetDL(index,out sbtvalue))
          {
            // Example: raw 10, yoff 5, ymult 0.5 and yzero 1 give (10-5)*0.5+1 = 3.5.
            v = (sbtvalue-yoff)*ymult + yzero;
            bRet = true;
          }
          else
          {
            v = 0.0; 
          }
        }
        else if(p_width == 2)
        {
            if(GetDL(index,out intvalue))
            {
                // For models 4000 through 5000 the 16-bit point is narrowed to a signed byte
                // before scaling.
                if (nmodel >= 4000 && nmodel <= 5000)
                {
                    ConvertToByte(intvalue,out value2);
                    v = (value2-yoff)*ymult+yzero; 
                }
                else v = (intvalue-yoff)*ymult+yzero;
            
                bRet = true;
            }
            else
            { 
                v = 0.0;
            }
            bRet = true;
        }
        else if(p_width == 4)
        {
            if(GetDL(index,out singlevalue))
            {
                // Four-byte points are used as read, without yoff, ymult or yzero.
                v = singlevalue;
            }
            else
            { 
                v = 0.0; 
            }
            bRet = true;
        }
        else
        {
          v =0.0;
        }
        return bRet;
    
      }

		public virtual long Size
      {
		  get
        {
			  // Counts the points of whichever array the data was read into.
			  return nRecLen;
        }
    }
	
	public void GetData(ref VISA visa, string chan)
	{
		// The full record length becomes the stop point, so the whole record from point 1 is
		// requested.
		long nDataPoints = visa.QueryNR1("HEADER OFF;:HORIZONTAL:RECORDLENGTH?\n");
		String command = "HEADER OFF;:DATA:SOURCE "+chan+"\n";
		visa.Write(command);		
		visa.Write(":DATA:START 1\n");
		command = ":DATA:STOP "+nDataPoints+"\n";
		visa.Write(command);
		long dataWidth = visa.QueryNR1(":DATA:WIDTH?\n");
		// Widths 1 and 2 are read as signed integers and width 4 as floating point, matching the
		// arrays ReadBlock fills below.
		if (dataWidth==1 || dataWidth==2)
      	{visa.Write (":DATA:ENCDG RIBINARY\n");}
		else if (dataWidth==4) 
      	{visa.Write(":DATA:ENCDG SFPBINARY\n");}
		visa.QueryString("DATA:SOURCE?\n");		
		// Below 5000 the WFMPRE queries are used and from 5001 to 79999 the WFMOUTPRE ones; other
		// model numbers leave the scaling fields unchanged.
		if (nmodel<5000)
		{
		  xincr = visa.QueryNR3("HEADER OFF;:WFMPRE:XINCR?\n");
		  xzero = visa.QueryNR3("HEADER OFF;:WFMPRE:XZERO?\n");
		  ymult = visa.QueryNR3("HEADER OFF;:WFMPRE:YMULT?\n");
		}
		else if ((nmodel>5000) && (nmodel<80000))
		{
		  xincr = visa.QueryNR3("HEADER OFF;:WFMOUTPRE:XINCR?\n");
		  xzero = visa.QueryNR3("HEADER OFF;:WFMOUTPRE:XZERO?\n");
		  ymult = visa.QueryNR3("HEADER OFF;:WFMOUTPRE:YMULT?\n");
		}
		// A zero multiplier would collapse every scaled point to yzero, so it is replaced by 1.
		ymult = (ymult==0)?1:ymult;  
		
		if (nmodel<5000)
		{
		  yoff = visa.QueryNR3("HEADER OFF;:WFMPRE:YOFF?\n");
		  yzero = visa.QueryNR3("HEADER OFF;:WFMPRE:YZERO?\n");
		  ptoff = visa.QueryNR1("HEADER OFF;:WFMPRE:PT_OFF?\n");
		  xunits = visa.QueryString("HEADER OFF;:WFMPRE:XUNIT?\n");
          yunits = visa.QueryString("HEADER OFF;:WFMPRE:YUNIT?\n");
          wfmid = visa.QueryString("HEADER OFF;:WFMPRE:WFID?\n");
          width = checked((int)dataWidth);   
          // Models strictly between 4000 and 5000 are switched to one-byte transfers, so the block
          // is read into the sbyte array.
          if((nmodel>4000)&&(nmodel<5000))
		{
			visa.Write(":DATA:WIDTH 1\n");
			width=1;
		}    
		}
		else if ((nmodel>5000) && (nmodel<80000))
		{
		  yoff = visa.QueryNR3("HEADER OFF;:WFMOUTPRE:YOFF?\n");
		  yzero = visa.QueryNR3("HEADER OFF;:WFMOUTPRE:YZERO?\n");
		  ptoff = visa.QueryNR1("HEADER OFF;:WFMOUTPRE:PT_OFF?\n");
		  xunits = visa.QueryString("HEADER OFF;:WFMOUTPRE:XUNIT?\n");
          yunits = visa.QueryString("HEADER OFF;:WFMOUTPRE:YUNIT?\n");
          wfmid = visa.QueryString("HEADER OFF;:WFMOUTPRE:WFID?\n");
          width = checked((int)visa.QueryNR1("HEADER OFF;:DATA:WIDTH?\n")); 
          // A reported width below 2 is forced to one byte per point on the instrument and
          // locally.
          if(width<2)
          {
          	visa.Write(":WFMOUTPRE:BYT_NR 1\n");
          	width=1;
          }        
		}
		visa.Write ("Curve?\n");
        // The timeout is raised and the code waits 5000 ms so the instrument can prepare a long
        // record before the block is read.
        visa.Timeout = 10000u;
        Thread.Sleep(5000);
		// The width picks which array the block fills. Any width other than 1, 2 or 4 returns
		// here, leaving nRecLen unchanged and the timeout at 10000.
		if(width==1)
		{
			visa.ReadBlock (out bytes);
			nRecLen = bytes.Length;
		}
		else if(width==2)
			{
				visa.ReadBlock(out uibytes);
				nRecLen = uibytes.Length;
			}
		else if(width==4)
		{
			visa.ReadBlock (out fbytes);
			nRecLen = fbytes.Length;
		}
		else
		{
			return;
		}
        // The timeout returns to 3000 for later shorter queries.
        visa.Timeout = 3000u;
	}
	
	/// <summary>
	/// Returns only the sbyte array, which is null unless the record was read with width 1.
	/// </summary>
	public sbyte[] GetDataref(VISA visa, string chan)
	{
		GetData(ref visa, chan);
		return bytes;
	}	
	
  }//class WaveformDef.
}//namespace
