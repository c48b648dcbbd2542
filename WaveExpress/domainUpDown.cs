/*
 * A numeric spin box on the WinForms DomainUpDown that steps the value typed in Text rather than
 * moving through an item list. On each arrow press, a trailing SI letter (m, k, K, M, G) is first
 * turned into a plain number. The step is then added or subtracted, and the result is clamped to
 * the current limits. The most recent SetMaxMinStep overload decides whether the double or the int
 * limits apply, although both sets stay stored. Parse errors are caught and traced, and Text is
 * left as it was.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace WaveExpress
{
    public class domainUpDown : DomainUpDown
    {
        const double m_dbCtoff = 10000.0;

        /// <summary>
        /// Fixed-point format with three decimals, used only when a result is clamped to a double
        /// limit.
        /// </summary>
        string m_sFloatFormat = "f3";
        string m_sExpFormat = "e";
        /// <summary>
        /// Working copy of the control text, which the suffix conversion may rewrite before it is
        /// parsed.
        /// </summary>
        string m_sCtlVal;
     
        public double m_dbMax, m_dbMin, m_dbStep;
        public int m_nMax, m_nMin, m_nStep;
        /// <summary>
        /// Selects the branch taken in UpButton and DownButton.
        /// </summary>
        bool m_bINTFlag = false;

        /// <summary>
        /// The defaults give a range of 0 to 2 with step 0.001 in double mode or step 1 in int
        /// mode, starting in double mode.
        /// </summary>
        public domainUpDown()
        {
            m_sCtlVal = "1.000";
            m_dbMax = 2.0;
            m_dbMin = 0.0;
            m_dbStep = 1e-3;

            m_nMax = 2;
            m_nMin = 0;
            m_nStep = 1;
        }

        /// <summary>
        /// Both button handlers overwrite this value from Text before using it, so it does not
        /// change what the arrows step from.
        /// </summary>
        public void SetControlVal(string p_strCtlVal)
        {
            m_sCtlVal = p_strCtlVal;
        }
        /// <summary>
        /// Switches to double mode; the int limits stay stored but are ignored until the int
        /// overload is called again.
        /// </summary>
        public void SetMaxMinStep(double p_dbMax, double p_dbMin, double p_dbStep)
        {
            m_dbStep = p_dbStep;
            m_dbMax = p_dbMax;
            m_dbMin = p_dbMin;
            m_bINTFlag = false;
        }

        public void SetMaxMinStep(int p_nMax, int p_nMin, int p_nStep)
        {            
            m_nStep = p_nStep;
            m_nMax = p_nMax;
            m_nMin = p_nMin;
            m_bINTFlag = true;
        }
        public override void DownButton()
        {
            const bool bo = true;
            double dbVal = 0.0;
            int nVal = 0;
            string sFormat = m_sFloatFormat;
            string sFormattedValue = string.Empty;
            bool bReadVal;

            try
            {
                m_sCtlVal = Text;

                // For example, "2k" becomes "2000" before it is parsed.
                if (IsSIUintPresent(m_sCtlVal))
                {
                    bReadVal = SetValue(m_sCtlVal, ref sFormattedValue);
                    if (bReadVal)
                    {
                        m_sCtlVal = sFormattedValue;
                    }
                }

                switch (m_bINTFlag)
                {
                    case false:
                        // When the double range is wider than 1000, the clamped value uses
                        // exponential notation, so a max of 5000 shows as "5.000000e+003"; results
                        // that are not clamped use plain ToString.
                        if ((m_dbMax - m_dbMin) > 1000.0) { sFormat = m_sExpFormat; }
                        dbVal = Convert.ToDouble(m_sCtlVal);
                        // With text "0.0005", step 0.001 and min 0, the result -0.0005 is below
                        // the minimum, so Text becomes "0.000".
                        if ((dbVal - m_dbStep) < m_dbMin)
                        {
                            Text = m_dbMin.ToString(sFormat);
                        }
                        else
                        {
                            Text = (dbVal - m_dbStep).ToString();
                        }
                        break;

                    case bo:                        
                        // In int mode, text such as "1.5" makes Convert.ToInt32 throw, and the
                        // catch below leaves Text unchanged.
                        nVal = Convert.ToInt32(m_sCtlVal);
                        if ((nVal - m_nStep) < m_nMin)
                        {
                            Text = m_nMin.ToString();
                        }
                        else
                        {
                            Text = (nVal - m_nStep).ToString();
                        }
                        break;
                }
            }
            catch
            {
                // This catch takes every exception, so a bad entry only writes a trace line.
                Trace.WriteLine("DownButton exception in domainUpDown.cs");
            }
        }

        public override void UpButton()
        {
            const bool bo = true;
            double dbVal = 0.0;
            int nVal = 0;
            string sFormat = m_sFloatFormat;
            string sFormattedValue = string.Empty;
            bool bReadVal;

            try
            {
                m_sCtlVal = Text;

                if (IsSIUintPresent(m_sCtlVal))
                {
                    bReadVal = SetValue(m_sCtlVal, ref sFormattedValue);
                    if (bReadVal)
                    {
                        m_sCtlVal = sFormattedValue;
                    }
                }

                switch (m_bINTFlag)
                {
                    case false:
                        if ((m_dbMax - m_dbMin) > 1000.0) { sFormat = m_sExpFormat; }
                        dbVal = Convert.ToDouble(m_sCtlVal);
                        // With text "1.9995", step 0.001 and max 2, the result 2.0005 is above the
                        // maximum, so Text becomes "2.000".
                        if ((dbVal + m_dbStep)>m_dbMax)
                        {
                            Text = m_dbMax.ToString(sFormat);
                        }
                        else
                        {
                            Text = (dbVal + m_dbStep).ToString();
                        }
                        break;

                    case bo:                        
                        nVal = Convert.ToInt32(m_sCtlVal);
                        if ((nVal + m_nStep)>m_nMax)
                        {
                            Text = m_nMax.ToString();
                        }
                        else
                        {
                            Text = (nVal + m_nStep).ToString();
                        }
                        break;
                }
            }
            catch
            {
                Trace.WriteLine("UpButton exception in domainUpDown.cs");
            }
        }

        /// <summary>
        /// Only the last character is read as the suffix, so "1.5k" splits into "1.5" times 1e3 and
        /// gives "1500". Text whose last character is not a suffix is passed through unchanged and
        /// still returns true. The result is false for empty text or when the part before the
        /// suffix will not parse, such as "km".
        /// </summary>
        private bool SetValue(string p_sValue, ref string p_sFormattedValue)
        {
            string sValue = p_sValue;
            int nIndx = 0;
            bool bRet = false;
            double dbPow = 0.0;

            try
            {
                if (sValue == "")
                {
                    return false;
                }

                nIndx = sValue.Length;
                string strVal = sValue.Substring(0, (nIndx - 1));
                string strPow = sValue.Substring(nIndx - 1);

                // Case matters here: lowercase m divides by 1e3, while uppercase M multiplies by
                // 1e6.
                if (strPow == "m" || strPow == "k" || strPow == "K" || strPow == "M" || strPow == "G")
                {
                    dbPow = Convert.ToDouble(strVal);

                    switch (strPow)
                    {
                        case "k":
                        case "K":
                            dbPow = dbPow * 1e3;
                            break;

                        case "m":
                            dbPow = dbPow / 1e3;
                            break;

                        case "M":
                            dbPow = dbPow * 1e6;
                            break;

                        case "G":
                            dbPow = dbPow * 1e9;
                            break;
                    }

                    p_sFormattedValue = dbPow.ToString();
                    bRet = true;
                }
                else
                {

                    p_sFormattedValue = p_sValue;
                    bRet = true;
                }
            }
            catch
            {
                Trace.WriteLine("SetValue() exception in domainUpDown.cs");
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Returns true if any of the suffix letters appears anywhere in the text, not only at the
        /// end; a true result makes the caller try SetValue.
        /// </summary>
        private bool IsSIUintPresent(string p_sCtlVal)
        {
            int nIndx = -1;

            try
            {
                if (p_sCtlVal == "")
                {
                    return false;
                }

                nIndx = p_sCtlVal.IndexOf("m");
                if (nIndx != -1) { return true; }

                nIndx = p_sCtlVal.IndexOf("k");
                if (nIndx != -1) { return true; }

                nIndx = p_sCtlVal.IndexOf("K");
                if (nIndx != -1) { return true; }

                nIndx = p_sCtlVal.IndexOf("G");
                if (nIndx != -1) { return true; }

                nIndx = p_sCtlVal.IndexOf("M");
                if (nIndx != -1) { return true; }

            }
            catch
            {
                Trace.WriteLine("IsSIUintPresent exception in domainUpDown.cs");
            }
            return false;
        }
    }
}
