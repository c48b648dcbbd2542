/*
 * Defines two EventArgs types for event handlers: one carries a uint transfer count, the other a
 * connection flag with an instrument name. Each constructor stores its arguments, and read-write
 * properties expose them, so a handler can change values that later handlers see.
 */
using System;



namespace ArbConnect
{
    // This file contains helper class used for event delegation purpose

    #region ArbVisaFileTransferEventArgs

    public class ArbVisaFileTransferEventArgs : EventArgs
    {
        private uint m_nCountSize;

        /// <summary>
        /// Stores the count as given; zero is accepted.
        /// </summary>
        public ArbVisaFileTransferEventArgs(uint p_nCntSize)
        {
            m_nCountSize = p_nCntSize;
        }


        // Count
        public uint Size
        {
            get { return m_nCountSize; }
            set { m_nCountSize = value; }
        }
    } // end of class ArbVisaFileTransferEventArgs

    #endregion ArbVisaFileTransferEventArgs
    #region ArbConnectParam

    public class ArbConnectParam : EventArgs
    {
        private bool m_bConnect;
        private string m_sInstr;
        public ArbConnectParam(bool p_bConnect, string p_sStr)
        {
            m_bConnect = p_bConnect;
            m_sInstr = p_sStr;
        }

        public bool InstrConnect
        {
            get { return m_bConnect; }
            set { m_bConnect = value; }
        }
        public string InstrName
        {
            get { return m_sInstr; }
            set { m_sInstr = value; }
        }
    } // end of class ArbConnectParam

    #endregion ArbConnectParam
}
