/*
 * Holds the count for file-transfer progress events and describes a scope by model, channel,
 * reference and math counts, bandwidth and record lengths. Record lengths are either copied from
 * an existing list or built from strings whose K or M suffix is expanded into zeros.
 */
using System;
using System.Collections;


namespace ArbConnect
{
    //Event data for showing xfer status
    public class ScopeVisaFileTransferEventArgs : System.EventArgs
    {

        uint m_nCountSize;
        string[] ss1 = new string[8];
        public ScopeVisaFileTransferEventArgs(uint p_nCntSize)
        {
            m_nCountSize = p_nCntSize;
        }

        public uint Size
        {
            get
            {
                return m_nCountSize;
            }
            set
            {
                m_nCountSize = value;
            }
        }
    }

    //class to identify the scope type
    public class Scope_t
    {
        public int nChs = 0;
        public int nRefs = 0;
        public int nMaths = 0;
        public string Model = "";
        public string strBandWidth = "";
        public ArrayList l_RecLenList = new ArrayList();
        public Scope_t() { }
        public Scope_t(string tModel, int tChs, int tRefs, int tMaths, string tBandWidth, ArrayList tRecLenList)
        {
            Model = tModel;
            nChs = tChs;
            nRefs = tRefs;
            nMaths = tMaths;
            strBandWidth = tBandWidth;
            // Cloning the list means later adds or removes on the caller's list leave this one
            // unchanged.
            l_RecLenList = (ArrayList)tRecLenList.Clone();
        }
        public Scope_t(string tModel, int tChs, int tRefs, int tMaths, string tBandWidth, string[] sList)
        {
            Model = tModel;
            nChs = tChs;
            nRefs = tRefs;
            nMaths = tMaths;
            strBandWidth = tBandWidth;
            // Entries stay strings, kept in input order; only uppercase suffixes are expanded, and
            // other text is stored unchanged.
            foreach (string s1 in sList)
            {
                string s2 = s1;
                if (s2.EndsWith("M"))
                {
                    // For example, "10M" becomes "10000000", and "500K" becomes "500000" below.
                    s2 = s2.TrimEnd("M".ToCharArray()) + "000000";
                }
                else if (s2.EndsWith("K"))
                {
                    s2 = s2.TrimEnd("K".ToCharArray()) + "000";
                }
                l_RecLenList.Add(s2);
            }
        }
    }
}
