using System;

namespace ElmeVel
{
    /// <summary>
    /// struct for storing Points to Draw in Funcgen Draw Page
    /// </summary>
    public struct PointDraw
    {
        /// <summary>
        /// Index of point to be drawn.
        /// </summary>
        public int m_nIndex;
        /// <summary>
        /// Index corresponding to sampled data.
        /// </summary>
        public long m_nSamplingIndex;
        /// <summary>
        /// Voltage corresponding to sampled data.
        /// </summary>
        public double m_nVoltValue;

        /// <summary>
        /// Consructor. Initializes all the values in struct with inputs.
        /// </summary>
        /// <param name="p_nIndex">Index of point to be drawn.</param>
        /// <param name="p_nSamplingIndex">Index corresponding to sampled data.</param>
        /// <param name="p_nVoltValue">Voltage corresponding to sampled data.</param>
        public PointDraw(int p_nIndex, long p_nSamplingIndex, double p_nVoltValue)
        {
            // m_nIndex is an int position on the drawn page while m_nSamplingIndex is a long into
            // the sampled data, so the two need not match.
            m_nIndex = p_nIndex;
            m_nSamplingIndex = p_nSamplingIndex;
            m_nVoltValue = p_nVoltValue;
        }
    }


}
