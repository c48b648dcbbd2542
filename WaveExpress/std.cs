/*
 * Declares shared types with no behaviour of their own: an interface whose two methods take the
 * same DotNetBarManager, field-only structs, enums, and two structs with fixed memory layouts for
 * interop.
 */
using System;
using System.Windows.Forms;

namespace WaveExpress
{
    public interface IMdiChildMenuMerge
    {
        /// <summary>
        /// The bool result is the only feedback this interface gives from a merge, because
        /// RemoveMergeItems returns nothing.
        /// </summary>
        bool AddMergeItems(DevComponents.DotNetBar.DotNetBarManager mainManager);
        void RemoveMergeItems(DevComponents.DotNetBar.DotNetBarManager mainManager);
    }

    /// <summary>
    /// This is a value type, so assigning it copies the fields, but the copy's m_objArbRef still
    /// points to the same object as the original.
    /// </summary>
    public struct CONNECTEDINSTR_DETAILS
    {
        public string m_strConnectionType;
        public string m_strInstrName;
        public uint m_nviAWGSession;
        public uint m_nDefaultRM;
        public ArbConnect.ArbBase m_objArbRef;
        public string m_strInterfaceString;
    };

    /// <summary>
    /// default(ResampleTypes) is AddZero, because the first member is 0.
    /// </summary>
    public enum ResampleTypes {AddZero, Linear, Sinc};

    public enum PD_Interpolation {LINEAR, SPLINE, STAIRCASE};

    public struct INFO_SINE {
        public double dblCycle;
        public double dblPhase;
    };

    public struct INFO_PULSE {
        public double dblCycle;
        public double dblPhase;
        public double l50Width;
        /// <summary>
        /// Despite the l prefix, l50Width, lRiseTime and lFallTime are double, while lDelay and the
        /// type and direction fields are int.
        /// </summary>
        public double lRiseTime;
        public double lFallTime;
        public int lDelay;
        public int lDirect;
        public int lRiseType;
        public int lFallType;
    };

    public struct INFO_EXPRISE {
        public double dblCycle;
        public double dblPhase;
        public double dblDampFactor;
    };

    public struct INFO_SINC {
        public double dblCycle;
        public double dblPhase;
        public Int64 lZeroCrossings;
    };

    public struct INFO_TRI {
        public double dblCycle;
        public double dblPhase;
    };

    public struct INFO_SQUARE {
        public double dblCycle;
        public double dblPhase;
        /// <summary>
        /// lDuty, lRiseTime and lFallTime are double even though they carry the l prefix.
        /// </summary>
        public double lDuty;
        public double lRiseTime;
        public double lFallTime;
        public int lRiseType;
        public int lFallType;
    };

    public struct INFO_LORENTZ {
        public double dblCycle;
        public double dblPhase;
        public double dblTimeDelay;
        public double dblHalfWidth;
    };

    public struct INFO_NOISE {
        public double dblBase;
        public Int64 lNoiseType;
    };

    public struct INFO_SWEEP {
        public double dblStartFreq;
        public double dblStopFreq;
        public double dblDuration;
    }

    public struct INFO_MULTITONE {
        public double dblStartFreq;
        public double dblEndFreq;
        public double dblToneSpacing;
    }

    public enum WfmPropPages {WAVEFORM, MULTI_WFM, PREFERENCES};

    public enum WfmShiftDirection {
        LEFT, RIGHT, UP, DOWN
    }

    public struct ARBLIST_DETAILS 
    {
        public string l_strInterfaceName;
        public string l_strInstrName;
        public bool l_bConnected;
        public string l_strBusName;
    }

    public enum SSPL_INSTRUMENTS
    {
        AWG710,
        AWG710B,
        AWG610,
        AWG615,
        AWG510,
        AWG520,
        AWG420,
        AWG430,
        AWG2021,
        AWG2005,
        AFG310,
        AFG320,
        AFG3021,
        AFG3022,
        AFG3101,
        AFG3102,
        AFG3251,
        AFG3252,
        AFG3021B,
        AFG3022B,
        AFG3011,
        AFG2021,
        AFG3011C,
        AFG3021C,
        AFG3022C,
        AFG3051C,
        AFG3052C,
        AFG3101C,
        AFG3102C,
        AFG3151C,
        AFG3152C,
        AFG3251C,
        AFG3252C,
        AWG4162Basic,
        /// <summary>
        /// The members above count from 0 up to 33. The explicit 55 leaves 34 to 54 unassigned, and
        /// the members below run from 56 to 68. Inserting a member in the first block shifts every
        /// value after it within that block.
        /// </summary>
        MDO3012 = 55,
        MDO3014,
        MDO3022,
        MDO3024,
        MDO3032,
        MDO3034,
        MDO3052,
        MDO3054,
        MDO3102,
        MDO3104,
        MDO4024C,
        MDO4034C,
        MDO4054C,
        MDO4104C
    }


    /// <summary>
    /// Pack=4 puts the fields at offsets 0, 4, 12, 20, 24 and 28, for 32 bytes. With 8-byte
    /// alignment, dblAmp would move to offset 8 and the size would grow to 40.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct INFO_WFM {
        public int lAction;
        public double dblAmp;
        public double dblOffset;
        public int lStart;
        public int lStop;
        public int lSize;
    }

    // long & double
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
    public struct INFO_WFM2 {
        /// <summary>
        /// Each field is 8 bytes at offsets 0, 8 and 16, so none overlap and the struct spans 24
        /// bytes.
        /// </summary>
        [System.Runtime.InteropServices.FieldOffset(0)]
        public Int64 lSize;
        [System.Runtime.InteropServices.FieldOffset(8)]
        public double dblClock;
        [System.Runtime.InteropServices.FieldOffset(16)]
        public Int64 lDataBit;
    }
}
