/*
 * Holds integer codes for waveform and pattern file formats and for size queries, as static fields
 * that need no instance.
 */
namespace WaveExpress
{
    public class Const
    {


        // File format types
        public static int FILE_CSVWFM = 0;
        public static int FILE_CSVPAT = 1;
        public static int FILE_AWG500WFM = 2;
        public static int FILE_AWG500PAT = 3;
        public static int FILE_AWG400WFM = 4;
        public static int FILE_AWG400PAT = 5;
        public static int FILE_AWG2000WFM = 6;
        public static int FILE_AWG3000WFM = 9;
        public static int FILE_UNKNOWN_CSV = -1;
        public static int FILE_UNKNOWN = -5;


        // Query types
        public static int QUERY_AWG500_WFMSIZE = 102;
        public static int QUERY_AWG500_PATSIZE = 103;
        public static int QUERY_AWG400_PATSIZE = 104;

        public Const()
        {
        }
    }
}
