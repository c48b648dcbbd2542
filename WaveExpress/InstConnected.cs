/*
 * Pairs an instrument's IP address with its name, set either through the two-argument constructor
 * or through the properties after the empty one.
 */
using System;

namespace WaveExpress
{
    public class InstConnected
    {
        private String m_sInstIPAdd;    // Instrument IP Address
        private String m_sInstName;     // Instrument Name;

        /// <summary>
        /// Both fields stay null until set.
        /// </summary>
        public InstConnected()
        { }

        public string IPAddress
        {
            set { m_sInstIPAdd = value; }
            get { return m_sInstIPAdd; }
        }

        public string InstrumentName
        {
            set { m_sInstName = value; }
            get { return m_sInstName; }
        }

        /// <summary>
        /// Stores both strings as given, with no check.
        /// </summary>
        public InstConnected(String p_sInstIPAdd, String p_sInstName)
        {
            m_sInstIPAdd = p_sInstIPAdd;
            m_sInstName = p_sInstName;
        }
    }
}
