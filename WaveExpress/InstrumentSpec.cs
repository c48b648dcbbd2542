/*
 * Holds fixed per-model capability tables for signal-generator instruments and turns a matching
 * row into typed values or a validation result. There are two tables of strings. One has ten
 * columns, including a point-count step. The other has eleven columns, where sample rate and
 * maximum point count come as two pairs. Every lookup scans rows for an exact, case-sensitive name
 * match and acts on the first hit only; an unmatched name leaves the caller's object unchanged.
 * The option6Available flag is read on every arb and IndyShannon lookup, so it must be set before
 * those calls to take effect.
 */
using System;

namespace WaveExpress
{
    /// <summary>
    /// Each instance allocates its own copy of both tables because they are instance fields, not
    /// static ones. The tables are never written after construction, so the lookup methods can be
    /// called in any order.
    /// </summary>
    public class InstrumentSpec
    {
        /// <summary>
        /// Column indexes into l_aArbInstSpec, from 0 to 9. Column 9 (POINT_STEP) is used only by
        /// IsFileSizeValid, and GetInstSpec stops before it.
        /// </summary>
        private const int INST_NAME = 0;
        private const int MAX_AMP = 1;
        private const int MIN_AMP = 2;
        private const int MAX_OFFSET = 3;
        private const int MIN_OFFSET = 4;
        private const int MAX_SR = 5;
        private const int MIN_SR = 6;
        private const int MAX_PTS = 7;
        private const int MIN_PTS = 8;
        private const int POINT_STEP = 9;

        /// <summary>
        /// Column indexes into l_aTourbillonSpec, from 0 to 10. T_CHANNELS has the value 10, so it
        /// doubles as the column count of the arb table (10) and, plus one, of this table (11).
        /// Changing it would resize both array declarations, and the row initialisers would then
        /// fail to compile.
        /// </summary>
        private const int T_INST_NAME = 0;
        private const int T_MAX_AMP = 1;
        private const int T_MIN_AMP = 2;
        private const int T_MAX_OFFSET = 3;
        private const int T_MIN_OFFSET = 4;
        private const int T_STEP_TWO_SR = 5;
        private const int T_STEP_ONE_SR = 6;
        private const int T_MAX_STEP_TWO_PTS = 7;
        private const int T_MAX_STEP_ONE_PTS = 8;
        private const int T_MIN_PTS = 9;
        private const int T_CHANNELS = 10;        

        /// <summary>
        /// Status codes returned by IsFileSizeValid. ERROR_UNKNOWN is declared here, but none of
        /// the methods shown return it.
        /// </summary>
        public const int ERROR_UNKNOWN = -1;
        public const int NO_ERROR = 0;
        public const int LESS_THAN_MIN_PTS = 1;
        public const int GREAT_THAN_MAX_PTS = 2;
        public const int NOT_MULTIPLE = 3;

        /// <summary>
        /// Public, so callers can set it directly as well as through SetOption06. When true,
        /// GetInstSpecForArb and GetInstSpecForIndyShannon replace the table sample rates for
        /// AWG7102, AWG7122B and AWG7122C with hard-coded values. No other model and no Tourbillon
        /// lookup is affected.
        /// </summary>
        public bool option6Available;

        /// <summary>
        /// One row per model, read through the INST_NAME to POINT_STEP constants. The numbers are
        /// kept as strings and converted on every read. Some maximum sample rates, such as
        /// "10000000000", exceed Int32 and must be read as Int64. A few minimum rates, such as
        /// "0.01", are fractional and only parse as double.
        /// </summary>
        private string[,] l_aArbInstSpec = new string[33, T_CHANNELS] { {"AWG710", "2", "0.02", "0.5", "-0.5", "4000000000", "50000", "32400000", "960", "4"}, 
                                                                {"AWG710B", "2", "0.02", "0.5", "-0.5", "4200000000", "50000", "64800000", "960", "4"}, 
                                                                {"AWG610", "2", "0.02", "1", "-1", "2600000000", "50000", "8100032", "512", "8"}, 
                                                                {"AWG615", "2", "0.02", "0.5", "-0.5", "2700000000", "50000", "64800000", "960", "4"},                                                               
                                                                {"AWG510", "2", "0.02", "1", "-1", "1000000000", "50000", "4194048", "256", "4"},
                                                                {"AWG520", "2", "0.02", "1", "-1", "1000000000", "50000", "4194048", "256", "4"},
                                                                {"AWG420", "5", "0.02", "2.5", "-2.5", "200000000", "10000", "16200000", "64", "1"},
                                                                {"AWG430", "5", "0.02", "2.5", "-2.5", "200000000", "10000", "16200000", "64", "1"},
                                                                {"AWG2021", "5", "0.05", "2.5", "-2.5", "250000000", "10000", "262144", "64", "8"},
                                                                {"AWG2005", "10", "0.05", "5", "-5", "20000000", "0.01", "65536", "16", "1"},
                                                                {"AFG310", "10", "0.05", "5", "-5", "16000000", "0.01", "16384", "10", "1"},
                                                                {"AFG320", "10", "0.05", "5", "-5", "16000000", "0.01", "16384", "10", "1"},
                                                                {"AWG7102", "2", "0.05", "0.5", "-0.5", "10000000000", "10000000", "129600000", "960", "64"}, 
		                                                        {"AWG7101", "2", "0.05", "0.5", "-0.5", "10000000000", "10000000", "129600000", "960", "64"}, 
		                                                        {"AWG7052", "2", "0.05", "0.5", "-0.5", "5000000000", "10000000", "129600000", "960", "64"}, 
		                                                        {"AWG7051", "2", "0.05", "0.5", "-0.5", "5000000000", "10000000", "129600000", "960", "64"},
                                                                {"AWG7122B", "2", "0.05", "0.5", "-0.5", "12000000000", "10000000", "129600000", "960", "4"}, 
		                                                        {"AWG7121B", "2", "0.05", "0.5", "-0.5", "12000000000", "10000000", "129600000", "960", "4"}, 
		                                                        {"AWG7062B", "2", "0.05", "0.5", "-0.5", "6000000000", "10000000", "129600000", "960", "4"}, 
		                                                        {"AWG7061B", "2", "0.05", "0.5", "-0.5", "6000000000", "10000000", "129600000", "960", "4"}, 
		                                                        {"AWG7122C", "2", "0.05", "0.5", "-0.5", "12000000000", "10000000", "129600000", "960", "4"}, 
		                                                        {"AWG7082C", "2", "0.05", "0.5", "-0.5", "8000000000", "10000000", "129600000", "960", "4"}, 
                                                                {"AWG5014", "4.5", "0.02", "2.25", "-2.25", "1200000000", "10000000", "32000000", "250", "1"}, 
		                                                        {"AWG5012", "4.5", "0.02", "2.25", "-2.25", "1200000000", "10000000", "32000000", "250", "1"}, 
		                                                        {"AWG5004", "4.5", "0.02", "2.25", "-2.25", "600000000", "10000000", "32000000", "250", "1"}, 
		                                                        {"AWG5002", "4.5", "0.02", "2.25", "-2.25", "600000000", "10000000", "32000000", "250", "1"}, 
		                                                        {"AWG5014B", "4.5", "0.02", "2.25", "-2.25", "1200000000", "10000000", "32000000", "250", "1"}, 
		                                                        {"AWG5012B", "4.5", "0.02", "2.25", "-2.25", "1200000000", "10000000", "32000000", "250", "1"}, 
		                                                        {"AWG5004B", "4.5", "0.02", "2.25", "-2.25", "600000000", "10000000", "32000000", "250", "1"}, 
		                                                        {"AWG5002B", "4.5", "0.02", "2.25", "-2.25", "600000000", "10000000", "32000000", "250", "1"},                                            
		                                                        {"AWG5014C", "4.5", "0.02", "2.25", "-2.25", "1200000000", "10000000", "32000000", "250", "1"}, 
		                                                        {"AWG5012C", "4.5", "0.02", "2.25", "-2.25", "1200000000", "10000000", "32000000", "250", "1"}, 
		                                                        {"AWG5002C", "4.5", "0.02", "2.25", "-2.25", "600000000", "10000000", "32000000", "250", "1"} };

        /// <summary>
        /// One row per model, read through the T_ constants. Columns 5 and 7 form the step-two rate
        /// and point pair, and columns 6 and 8 form the step-one pair. For AFG3101 that gives
        /// 250000000 with 131072 points and 1000000000 with 16384 points. The last column
        /// (T_CHANNELS) is not read by any method here.
        /// </summary>
        private string[,] l_aTourbillonSpec = new string[36, (T_CHANNELS+1)]   { {"AFG3021", "10", "0.01", "5", "-5", "250000000", "250000000", "65536", "65536", "2", "1"}, 
                                                                                 {"AFG3021B", "10", "0.01", "5", "-5", "250000000", "250000000", "131072", "131072", "2", "1"}, 
                                                                                 {"AFG3011", "20", "0.02", "10", "-10", "250000000", "250000000", "131072", "131072", "2", "1"}, 
                                                                                 {"AFG3022", "10", "0.01", "5", "-5", "250000000", "250000000", "65536", "65536", "2", "2"}, 
                                                                                 {"AFG3022B", "10", "0.01", "5", "-5", "250000000", "250000000", "131072", "131072", "2", "2"}, 
                                                                                 {"AFG3101", "10", "0.02", "5", "-5", "250000000", "1000000000", "131072", "16384", "2", "1"}, 
                                                                                 {"AFG3102", "10", "0.02", "5", "-5", "250000000", "1000000000", "131072", "16384", "2", "2"}, 
                                                                                 {"AFG3251", "5", "0.05", "2.5", "-2.5", "250000000", "2000000000", "131072", "16384", "2", "1"}, 
                                                                                 {"AFG3252", "5", "0.05", "2.5", "-2.5", "250000000", "2000000000", "131072", "16384", "2", "2"}, 
                                                                                 {"AFG2021", "10", "0.01", "5", "-5", "250000000", "250000000", "131072", "131072", "2", "1"}, 
                                                                                 {"AFG3021C", "10", "0.01", "5", "-5", "250000000", "250000000", "131072", "131072", "2", "1"}, 
                                                                                 {"AFG3022C", "10", "0.01", "5", "-5", "250000000", "250000000", "131072", "131072", "2", "2"}, 
                                                                                 {"AFG3011C", "20", "0.02", "10", "-10", "250000000", "250000000", "131072", "131072", "2", "1"}, 
                                                                                 {"AFG3051C", "10", "0.01", "5", "-5", "250000000", "250000000", "131072", "131072", "2", "1"}, 
                                                                                 {"AFG3052C", "10", "0.01", "5", "-5", "250000000", "250000000", "131072", "131072", "2", "2"}, 
                                                                                 {"AFG3101C", "10", "0.02", "5", "-5", "250000000", "1000000000", "131072", "16384", "2", "1"}, 
                                                                                 {"AFG3102C", "10", "0.02", "5", "-5", "250000000", "1000000000", "131072", "16384", "2", "2"}, 
                                                                                 {"AFG3151C", "10", "0.02", "5", "-5", "250000000", "1000000000", "131072", "16384", "2", "1"}, 
                                                                                 {"AFG3152C", "10", "0.02", "5", "-5", "250000000", "1000000000", "131072", "16384", "2", "2"}, 
                                                                                 {"AFG3251C", "5", "0.05", "2.5", "-2.5", "250000000", "2000000000", "131072", "16384", "2", "1"}, 
                                                                                 {"AFG3252C", "5", "0.05", "2.5", "-2.5", "250000000", "2000000000", "131072", "16384", "2", "2"}, 
                                                                                 {"AWG4162Basic", "5", "0.005", "2.5", "-2.5", "250000000", "2500000000", "16384", "16384", "2", "2"}, 
                                                                                 {"MDO3012", "5", "0.02", "2.5", "-2.5", "250000000", "2000000000", "131072", "16384", "2", "2"}, 
                                                                                 {"MDO3014", "5", "0.02", "2.5", "-2.5", "250000000", "2000000000", "131072", "16384", "2", "2"}, 
                                                                                 {"MDO3022", "5", "0.02", "2.5", "-2.5", "250000000", "2000000000", "131072", "16384", "2", "2"}, 
                                                                                 {"MDO3024", "5", "0.02", "2.5", "-2.5", "250000000", "2000000000", "131072", "16384", "2", "2"}, 
                                                                                 {"MDO3032", "5", "0.02", "2.5", "-2.5", "250000000", "2000000000", "131072", "16384", "2", "2"}, 
                                                                                 {"MDO3034", "5", "0.02", "2.5", "-2.5", "250000000", "2000000000", "131072", "16384", "2", "2"}, 
                                                                                 {"MDO3052", "5", "0.02", "2.5", "-2.5", "250000000", "2000000000", "131072", "16384", "2", "2"}, 
                                                                                 {"MDO3054", "5", "0.02", "2.5", "-2.5", "250000000", "2000000000", "131072", "16384", "2", "2"}, 
                                                                                 {"MDO3102", "5", "0.02", "2.5", "-2.5", "250000000", "2000000000", "131072", "16384", "2", "2"}, 
                                                                                 {"MDO3104", "5", "0.02", "2.5", "-2.5", "250000000", "2000000000", "131072", "16384", "2", "2"}, 
                                                                                 {"MDO4024C", "5", "0.02", "2.5", "-2.5", "250000000", "2000000000", "131072", "16384", "2", "2"}, 
                                                                                 {"MDO4034C", "5", "0.02", "2.5", "-2.5", "250000000", "2000000000", "131072", "16384", "2", "2"}, 
                                                                                 {"MDO4054C", "5", "0.02", "2.5", "-2.5", "250000000", "2000000000", "131072", "16384", "2", "2"}, 
                                                                                 {"MDO4104C", "5", "0.02", "2.5", "-2.5", "250000000", "2000000000", "131072", "16384", "2", "2"} };

        /// <summary>
        /// Returns the first nine columns (name through MIN_PTS) of the arb row whose name equals
        /// p_sInst, still as strings. Only the arb table is searched. When no row matches, the same
        /// nine-element array comes back with every element null, so callers must check for null
        /// rather than for a shorter array.
        /// </summary>
        public string[] GetInstSpec(string p_sInst)
        {
            // The array is allocated before the search so that the not-found path can return it
            // unfilled.
            string[] l_aStrings = new string[9];

            for (int i = 0; i < l_aArbInstSpec.GetLength(0); i++)
            {
                if (l_aArbInstSpec[i, INST_NAME] == p_sInst)
                {
                    // The bound is 9, not the row width of 10, so POINT_STEP is never copied.
                    for (int j = 0; j < 9; j++)
                    {
                        l_aStrings[j] = l_aArbInstSpec[i, j];
                    }
                    return l_aStrings;
                }
            }
            // Reached only when no arb row matches, including when the name is a Tourbillon model.
            return l_aStrings;
        }

        /// <summary>
        /// Fills amplitude, offset, sample-rate and point limits of the caller's ArbInstSpec from
        /// the matching arb row, then returns. If nothing matches, the object keeps whatever values
        /// it had before, and no error is signalled. The point step is not copied, so that check
        /// lives only in IsFileSizeValid.
        /// </summary>
        public void GetInstSpecForArb(ref ArbInstSpec p_objArbInstSpec, string p_sInst)
        {
            for (int i = 0; i < l_aArbInstSpec.GetLength(0); i++)
            {
                if (l_aArbInstSpec[i, INST_NAME] == p_sInst)
                {
                    // Amplitude and offset columns are parsed as double because entries such as
                    // "0.02" and "-0.5" are fractional.
                    p_objArbInstSpec.MaxAMP = Convert.ToDouble(l_aArbInstSpec[i, MAX_AMP]);
                    p_objArbInstSpec.MinAMP = Convert.ToDouble(l_aArbInstSpec[i, MIN_AMP]);
                    p_objArbInstSpec.MaxOFFSET = Convert.ToDouble(l_aArbInstSpec[i, MAX_OFFSET]);
                    p_objArbInstSpec.MinOFFSET = Convert.ToDouble(l_aArbInstSpec[i, MIN_OFFSET]);
                    // The override applies only when the flag is set and the name is one of the
                    // three listed models. Every other combination takes the table values in
                    // either branch. For example, AWG7102 with the flag set gets MaxSR 20000000000
                    // instead of the table's 10000000000, and AWG7122C gets 24000000000 instead of
                    // 12000000000.
                    if (option6Available == true)
                    {
                        if ((p_sInst == "AWG7102") || (p_sInst == "AWG7122B") || (p_sInst == "AWG7122C"))
                        {
                            if (p_sInst == "AWG7102")
                                p_objArbInstSpec.MaxSR = 20000000000;
                            else if ((p_sInst == "AWG7122B") || (p_sInst == "AWG7122C"))
                                p_objArbInstSpec.MaxSR = 24000000000;
                            // The fixed minimum equals the table's MinSR for these three rows
                            // (10000000), so only MaxSR actually changes.
                            p_objArbInstSpec.MinSR = 10000000;
                        }                            
                        else
                        {
                            // MaxSR uses Int64 because values such as 12000000000 overflow Int32.
                            // MinSR uses double because AWG2005, AFG310 and AFG320 list "0.01".
                            p_objArbInstSpec.MaxSR = Convert.ToInt64(l_aArbInstSpec[i, MAX_SR]);
                            p_objArbInstSpec.MinSR = Convert.ToDouble(l_aArbInstSpec[i, MIN_SR]);
                        }
                    }
                    else
                    {
                        p_objArbInstSpec.MaxSR = Convert.ToInt64(l_aArbInstSpec[i, MAX_SR]);
                        p_objArbInstSpec.MinSR = Convert.ToDouble(l_aArbInstSpec[i, MIN_SR]);                        
                    }
                    // Point limits are whole numbers in every arb row, so Int64 parsing succeeds.
                    // The largest, 129600000, would also fit in Int32.
                    p_objArbInstSpec.MaxPTS = Convert.ToInt64(l_aArbInstSpec[i, MAX_PTS]);
                    p_objArbInstSpec.MinPTS = Convert.ToInt64(l_aArbInstSpec[i, MIN_PTS]);

                    // Returning here stops at the first row with this name; the names in the table
                    // are distinct, so no later row could match anyway.
                    return;
                }
            }
        }

        /// <summary>
        /// Copies the amplitude and offset limits, both rate and point pairs, and the minimum
        /// points from the matching Tourbillon row into the caller's object. The row is matched
        /// through INST_NAME, which has the same value (0) as T_INST_NAME. An unmatched name leaves
        /// the object unchanged, and the channel column is not copied.
        /// </summary>
        public void GetInstSpecForTourbillon(ref TourbillonInstSpec p_objTourbillonInstSepc, string p_sInst)
        {
            for (int i = 0; i < l_aTourbillonSpec.GetLength(0); i++)
            {
                if (l_aTourbillonSpec[i, INST_NAME] == p_sInst)
                {
                    p_objTourbillonInstSepc.MaxAMP = Convert.ToDouble(l_aTourbillonSpec[i, T_MAX_AMP]);
                    p_objTourbillonInstSepc.MinAMP = Convert.ToDouble(l_aTourbillonSpec[i, T_MIN_AMP]);
                    p_objTourbillonInstSepc.MaxOFFSET = Convert.ToDouble(l_aTourbillonSpec[i, T_MAX_OFFSET]);
                    p_objTourbillonInstSepc.MinOFFSET = Convert.ToDouble(l_aTourbillonSpec[i, T_MIN_OFFSET]);
                    // Every rate and point entry in this table is an integer string, so Int64
                    // parsing succeeds for all rows.
                    p_objTourbillonInstSepc.StepTwo_SR = Convert.ToInt64(l_aTourbillonSpec[i, T_STEP_TWO_SR]);
                    p_objTourbillonInstSepc.StepOne_SR = Convert.ToInt64(l_aTourbillonSpec[i, T_STEP_ONE_SR]);
                    p_objTourbillonInstSepc.StepTwo_MaxPTS = Convert.ToInt64(l_aTourbillonSpec[i, T_MAX_STEP_TWO_PTS]);
                    p_objTourbillonInstSepc.StepOne_MaxPTS = Convert.ToInt64(l_aTourbillonSpec[i, T_MAX_STEP_ONE_PTS]);
                    p_objTourbillonInstSepc.MinPTS = Convert.ToInt64(l_aTourbillonSpec[i, T_MIN_PTS]);

                    return;
                }
            }
        }

        /// <summary>
        /// Does the same lookup as GetInstSpecForTourbillon but fills only the rate pairs and point
        /// limits. Amplitude and offset are left out, so a TourbillonInstSpec_Equ never receives
        /// them from this class.
        /// </summary>
        public void GetTourbillonSpecForEquEditor(ref TourbillonInstSpec_Equ p_objTourbillonInstSpec, string p_sInstName)
        {
            for (int i = 0; i < l_aTourbillonSpec.GetLength(0); i++)
            {
                if (l_aTourbillonSpec[i, T_INST_NAME] == p_sInstName)
                {
                    // The step-two fields come from columns 5 and 7 and the step-one fields from
                    // columns 6 and 8, keeping each rate with its point limit.
                    p_objTourbillonInstSpec.StepTwo_SR = Convert.ToInt64(l_aTourbillonSpec[i, T_STEP_TWO_SR]);
                    p_objTourbillonInstSpec.StepOne_SR = Convert.ToInt64(l_aTourbillonSpec[i, T_STEP_ONE_SR]);
                    p_objTourbillonInstSpec.StepTwo_MaxPTS = Convert.ToInt64(l_aTourbillonSpec[i, T_MAX_STEP_TWO_PTS]);
                    p_objTourbillonInstSpec.StepOne_MaxPTS = Convert.ToInt64(l_aTourbillonSpec[i, T_MAX_STEP_ONE_PTS]);
                    p_objTourbillonInstSpec.MinPTS = Convert.ToInt64(l_aTourbillonSpec[i, T_MIN_PTS]);

                    return;
                }
            }
        }

        /// <summary>
        /// Checks a waveform point count against the connected model's limits and returns one of
        /// the status codes above. The arb table is checked first, then the Tourbillon table. An
        /// instrument found in neither table, or one whose limits all pass, yields NO_ERROR, so an
        /// unknown name reads the same as a valid size.
        /// </summary>
        public int IsFileSizeValid(uint p_nFilesize, string p_sInstConnected)
        {
            for (int i = 0; i < l_aArbInstSpec.GetLength(0); i++)
            {
                if (l_aArbInstSpec[i, INST_NAME] == p_sInstConnected)
                {
                    // The checks stop at the first failure, in this order: minimum, maximum,
                    // multiple. For AWG610 (min 512, max 8100032, step 8), 500 gives
                    // LESS_THAN_MIN_PTS, 1001 gives NOT_MULTIPLE because 1001 % 8 = 1, and 1000
                    // passes. A count that is both too small and not a multiple reports only
                    // LESS_THAN_MIN_PTS.
                    if (p_nFilesize < Convert.ToUInt32(l_aArbInstSpec[i, MIN_PTS]))
                        return LESS_THAN_MIN_PTS;
                    else if (p_nFilesize > Convert.ToUInt32(l_aArbInstSpec[i, MAX_PTS]))
                        return GREAT_THAN_MAX_PTS;
                    else if ((p_nFilesize % Convert.ToUInt32(l_aArbInstSpec[i, POINT_STEP])) != 0)
                        return NOT_MULTIPLE;
                }
            }

            // A passing arb row does not return, so control falls through to this loop. No arb
            // name appears in this table, so this loop cannot match such a name. Only the larger
            // step-two point limit is checked here, and there is no multiple rule. For AFG3101
            // (min 2, step-two max 131072), 200000 gives GREAT_THAN_MAX_PTS.
            for (int i = 0; i < l_aTourbillonSpec.GetLength(0); i++)
            {
                if (l_aTourbillonSpec[i, INST_NAME] == p_sInstConnected)
                {
                    if (p_nFilesize < Convert.ToUInt32(l_aTourbillonSpec[i, T_MIN_PTS]))
                        return LESS_THAN_MIN_PTS;
                    else if (p_nFilesize > Convert.ToUInt32(l_aTourbillonSpec[i, T_MAX_STEP_TWO_PTS]))
                        return GREAT_THAN_MAX_PTS;
                }
            }

            // Reached for a valid size and for any name absent from both tables.
            return NO_ERROR;
        }

        /// <summary>
        /// Fills only the sample-rate and point limits of the caller's IndyShannonInstSpec_Equ from
        /// the matching arb row; amplitude and offset are not set. The option6Available override
        /// works as in GetInstSpecForArb. An unmatched name leaves the object unchanged.
        /// </summary>
        public void GetInstSpecForIndyShannon(ref IndyShannonInstSpec_Equ p_objIndyShannonInstSpec, string p_sInst)
        {
            for (int i = 0; i < l_aArbInstSpec.GetLength(0); i++)
            {
                if (l_aArbInstSpec[i, INST_NAME] == p_sInst)
                {
                    // The same three-model override as in GetInstSpecForArb. With the flag set,
                    // AWG7122B gets MaxSR 24000000000 and MinSR 10000000, and all other models
                    // take both rates from the table.
                    if (option6Available == true)
                    {
                        if ((p_sInst == "AWG7102") || (p_sInst == "AWG7122B") || (p_sInst == "AWG7122C"))
                        {
                            if (p_sInst == "AWG7102")                            
                                p_objIndyShannonInstSpec.MaxSR = 20000000000;                            
                            else if ((p_sInst == "AWG7122B") || (p_sInst == "AWG7122C"))
                                p_objIndyShannonInstSpec.MaxSR = 24000000000;
                            p_objIndyShannonInstSpec.MinSR = 10000000;
                        }
                        else
                        {
                            p_objIndyShannonInstSpec.MaxSR = Convert.ToInt64(l_aArbInstSpec[i, MAX_SR]);
                            p_objIndyShannonInstSpec.MinSR = Convert.ToInt64(l_aArbInstSpec[i, MIN_SR]);
                        }
                    }
                    else
                    {
                        p_objIndyShannonInstSpec.MaxSR = Convert.ToInt64(l_aArbInstSpec[i, MAX_SR]);
                        p_objIndyShannonInstSpec.MinSR = Convert.ToInt64(l_aArbInstSpec[i, MIN_SR]);
                    }
                    // The point limits come from the same MAX_PTS and MIN_PTS columns that
                    // IsFileSizeValid checks for arb models.
                    p_objIndyShannonInstSpec.MaxPTS = Convert.ToInt64(l_aArbInstSpec[i, MAX_PTS]);
                    p_objIndyShannonInstSpec.MinPTS = Convert.ToInt64(l_aArbInstSpec[i, MIN_PTS]);

                    return;
                }
            }
        }

        /// <summary>
        /// Stores the flag that the next GetInstSpecForArb and GetInstSpecForIndyShannon calls
        /// read. Values those methods filled earlier are not updated, so callers must repeat a
        /// lookup after changing the flag.
        /// </summary>
        public void SetOption06(bool p_option6Available)
        {
            option6Available = p_option6Available;
        }
    }
}
