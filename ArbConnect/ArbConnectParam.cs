/*
 * Event data that carries a connected flag together with an instrument string. The constructor
 * sets both values, and either can be changed later through its property.
 */
using System;

namespace ArbConnect
{
public class ArbConnectParam : System.EventArgs
{
        private bool m_bConnect;
        private string m_sInstr;
        
        /// <summary>
        /// The string is stored exactly as given, with no check for null or empty.
        /// </summary>
        public ArbConnectParam(bool p_bConnect,string p_sStr) : base()
        {
                m_bConnect = p_bConnect;
                m_sInstr = p_sStr;
        }
        public bool InstrConnect
        {
                get
                {
                        return m_bConnect;
                }
                set
                {
                        m_bConnect = value;
                }
        }
        public string InstrName
        {
                get
                {
                        return m_sInstr;
                }
                set
                {
                        m_sInstr = value;
                }
        }
}
}
