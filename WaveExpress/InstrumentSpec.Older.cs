using System;

namespace WaveExpress
{
	/// <summary>
	/// Contains the instrument specifications of the Premium Arb components.
	/// </summary>
	public class InstrumentSpec
	{
		/// <summary>
		/// Only the model tables are filled here. The upgrade flag starts false, so sample-rate
		/// limits are the table values until SetOption06 or the public field turns it on.
		/// </summary>
		public InstrumentSpec()
		{
			option6Available = false;
			// The second dimension is T_CHANNELS (10), giving columns 0 to 9: model, max/min
			// amplitude, max/min offset, max/min sample rate, max/min points and point multiple.
			// The first dimension must equal the number of rows filled below, so adding a model
			// means raising 33. An unfilled row holds null names and never matches a lookup.
			l_aArbInstSpec = new string[33, T_CHANNELS];
			l_aArbInstSpec[0, 0] = "AWG710";    //instrument model
			l_aArbInstSpec[0, 1] = "2";         //maximum amplitude, V
			l_aArbInstSpec[0, 2] = "0.02";      //minimum amplitude, V
			l_aArbInstSpec[0, 3] = "0.5";	      //maximum offset, V
			l_aArbInstSpec[0, 4] = "-0.5";      //minimum offset, V
			// Sample-rate columns hold values above Int32.MaxValue, such as 4000000000, so readers
			// parse them as Int64 or double, never as int.
			l_aArbInstSpec[0, 5] = "4000000000";//maximum sample rate, Samples/s
			l_aArbInstSpec[0, 6] = "50000";     //minimum sample rate, Samples/s
			l_aArbInstSpec[0, 7] = "32400000";  //maximum points
			l_aArbInstSpec[0, 8] = "960";	      //minimum points
			l_aArbInstSpec[0, 9] = "4";         //point multiple

			l_aArbInstSpec[1, 0] = "AWG710B";    //instrument model
			l_aArbInstSpec[1, 1] = "2";         //maximum amplitude, V
			l_aArbInstSpec[1, 2] = "0.02";      //minimum amplitude, V
			l_aArbInstSpec[1, 3] = "0.5";	      //maximum offset, V
			l_aArbInstSpec[1, 4] = "-0.5";      //minimum offset, V
			l_aArbInstSpec[1, 5] = "4200000000";//maximum sample rate, Samples/s
			l_aArbInstSpec[1, 6] = "50000";     //minimum sample rate, Samples/s
			l_aArbInstSpec[1, 7] = "64800000";  //maximum points
			l_aArbInstSpec[1, 8] = "960";	      //minimum points
			l_aArbInstSpec[1, 9] = "4";         //point multiple

			l_aArbInstSpec[2, 0] = "AWG610";	   //instrument model
			l_aArbInstSpec[2, 1] = "2";			   //maximum amplitude, V
			l_aArbInstSpec[2, 2] = "0.02";		   //minimum amplitude, V
			l_aArbInstSpec[2, 3] = "1";			   //maximum offset, V
			l_aArbInstSpec[2, 4] = "-1";          //minimum offset, V
			l_aArbInstSpec[2, 5] = "2600000000";	//maximum sample rate, Samples/s
			l_aArbInstSpec[2, 6] = "50000";        //minimum sample rate, Samples/s
			l_aArbInstSpec[2, 7] = "8100032";		//maximum points
			l_aArbInstSpec[2, 8] = "512";			   //minimum points
			l_aArbInstSpec[2, 9] = "8";			   //point multiple

			l_aArbInstSpec[3, 0] = "AWG615";	   //instrument model
			l_aArbInstSpec[3, 1] = "2";			   //maximum amplitude, V
			l_aArbInstSpec[3, 2] = "0.02";		   //minimum amplitude, V
			l_aArbInstSpec[3, 3] = "0.5";		   //maximum offset, V
			l_aArbInstSpec[3, 4] = "-0.5";        //minimum offset, V
			l_aArbInstSpec[3, 5] = "2700000000";	//maximum sample rate, Samples/s
			l_aArbInstSpec[3, 6] = "50000";        //minimum sample rate, Samples/s
			l_aArbInstSpec[3, 7] = "64800000";		//maximum points
			l_aArbInstSpec[3, 8] = "960";			   //minimum points
			l_aArbInstSpec[3, 9] = "4";			   //point multiple

			l_aArbInstSpec[4, 0] = "AWG510";		//instrument model
			l_aArbInstSpec[4, 1] = "2";			   //maximum amplitude, V
			l_aArbInstSpec[4, 2] = "0.02";		   //minimum amplitude, V
			l_aArbInstSpec[4, 3] = "1";			   //maximum offset, V
			l_aArbInstSpec[4, 4] = "-1";           //minimum offset, V
			l_aArbInstSpec[4, 5] = "1000000000";	//maximum sample rate, Samples/s
			l_aArbInstSpec[4, 6] = "50000";        //minimum sample rate, Samples/s
			l_aArbInstSpec[4, 7] = "4194048";		//maximum points
			l_aArbInstSpec[4, 8] = "256";			   //minimum points
			l_aArbInstSpec[4, 9] = "4";			   //point multiple

			l_aArbInstSpec[5, 0] = "AWG520";		//instrument model
			l_aArbInstSpec[5, 1] = "2";			   //maximum amplitude, V
			l_aArbInstSpec[5, 2] = "0.02";		   //minimum amplitude, V
			l_aArbInstSpec[5, 3] = "1";			   //maximum offset, V
			l_aArbInstSpec[5, 4] = "-1";          //minimum offset, V
			l_aArbInstSpec[5, 5] = "1000000000";	//maximum sample rate, Samples/s
			l_aArbInstSpec[5, 6] = "50000";        //minimum sample rate, Samples/s
			l_aArbInstSpec[5, 7] = "4194048";		//maximum points
			l_aArbInstSpec[5, 8] = "256";			   //minimum points
			l_aArbInstSpec[5, 9] = "4";			   //point multiple

			l_aArbInstSpec[6, 0] = "AWG420";		//instrument model
			l_aArbInstSpec[6, 1] = "5";			   //maximum amplitude, V
			l_aArbInstSpec[6, 2] = "0.02";		   //minimum amplitude, V
			l_aArbInstSpec[6, 3] = "2.5";			//maximum offset, V
			l_aArbInstSpec[6, 4] = "-2.5";        //minimum offset, V
			l_aArbInstSpec[6, 5] = "200000000";	//maximum sample rate, Samples/s
			l_aArbInstSpec[6, 6] = "10000";        //minimum sample rate, Samples/s
			l_aArbInstSpec[6, 7] = "16200000";		//maximum points
			l_aArbInstSpec[6, 8] = "64";			   //minimum points
			l_aArbInstSpec[6, 9] = "1";			   //point multiple

			l_aArbInstSpec[7, 0] = "AWG430";		//instrument model
			l_aArbInstSpec[7, 1] = "5";			   //maximum amplitude, V
			l_aArbInstSpec[7, 2] = "0.02";		   //minimum amplitude, V
			l_aArbInstSpec[7, 3] = "2.5";			   //maximum offset, V
			l_aArbInstSpec[7, 4] = "-2.5";        //minimum offset, V
			l_aArbInstSpec[7, 5] = "200000000";	//maximum sample rate, Samples/s
			l_aArbInstSpec[7, 6] = "10000";        //minimum sample rate, Samples/s
			l_aArbInstSpec[7, 7] = "16200000";		//maximum points
			l_aArbInstSpec[7, 8] = "64";			   //minimum points
			l_aArbInstSpec[7, 9] = "1";			   //point multiple

			l_aArbInstSpec[8, 0] = "AWG2021";	//instrument model
			l_aArbInstSpec[8, 1] = "5";			   //maximum amplitude, V
			l_aArbInstSpec[8, 2] = "0.05";		   //minimum amplitude, V
			l_aArbInstSpec[8, 3] = "2.5";			//maximum offset, V
			l_aArbInstSpec[8, 4] = "-2.5";        //minimum offset, V
			l_aArbInstSpec[8, 5] = "250000000";	//maximum sample rate, Samples/s
			l_aArbInstSpec[8, 6] = "10000";        //minimum sample rate, Samples/s
			l_aArbInstSpec[8, 7] = "262144";		//maximum points
			l_aArbInstSpec[8, 8] = "64";			   //minimum points
			l_aArbInstSpec[8, 9] = "8";			   //point multiple

			l_aArbInstSpec[9, 0] = "AWG2005";		//instrument model
			l_aArbInstSpec[9, 1] = "10";			   //maximum amplitude, V
			l_aArbInstSpec[9, 2] = "0.05";		   //minimum amplitude, V
			l_aArbInstSpec[9, 3] = "5";			   //maximum offset, V
			l_aArbInstSpec[9, 4] = "-5";	        //minimum offset, V
			l_aArbInstSpec[9, 5] = "20000000";	   //maximum sample rate, Samples/s
			// This minimum sample rate is fractional. The same holds for both AFG310 and AFG320.
			// Readers of column 6 must parse it as a floating-point value.
			l_aArbInstSpec[9, 6] = "0.01";			//minimum sample rate, Samples/s
			l_aArbInstSpec[9, 7] = "65536";		//maximum points
			l_aArbInstSpec[9, 8] = "16";			   //minimum points
			l_aArbInstSpec[9, 9] = "1";			   //point multiple

			l_aArbInstSpec[10, 0] = "AFG310";		//instrument model
			l_aArbInstSpec[10, 1] = "10";			   //maximum amplitude, V
			l_aArbInstSpec[10, 2] = "0.05";		   //minimum amplitude, V
			l_aArbInstSpec[10, 3] = "5";			//maximum offset, V
			l_aArbInstSpec[10, 4] = "-5";	        //minimum offset, V
			l_aArbInstSpec[10, 5] = "16000000";	//maximum sample rate, Samples/s
			l_aArbInstSpec[10, 6] = "0.01";        //minimum sample rate, Samples/s
			l_aArbInstSpec[10, 7] = "16384";		//maximum points
			l_aArbInstSpec[10, 8] = "10";			   //minimum points
			l_aArbInstSpec[10, 9] = "1";			   //point multiple

			l_aArbInstSpec[11, 0] = "AFG320";		//instrument model
			l_aArbInstSpec[11, 1] = "10";			   //maximum amplitude, V
			l_aArbInstSpec[11, 2] = "0.05";		   //minimum amplitude, V
			l_aArbInstSpec[11, 3] = "5";			//maximum offset, V
			l_aArbInstSpec[11, 4] = "-5";	      //minimum offset, V
			l_aArbInstSpec[11, 5] = "16000000";	//maximum sample rate, Samples/s
			l_aArbInstSpec[11, 6] = "0.01";     //minimum sample rate, Samples/s
			l_aArbInstSpec[11, 7] = "16384";	   //maximum points
			l_aArbInstSpec[11, 8] = "10";		   //minimum points
			l_aArbInstSpec[11, 9] = "1";		   //point multiple

			l_aArbInstSpec[12, 0] = "AWG7102";	//instrument model
			l_aArbInstSpec[12, 1] = "2";			   //maximum amplitude, V
			l_aArbInstSpec[12, 2] = "0.05";		   //minimum amplitude, V
			l_aArbInstSpec[12, 3] = "0.5";		   //maximum offset, V
			l_aArbInstSpec[12, 4] = "-0.5";        //minimum offset, V
			// With the upgrade flag set, the readers below ignore this 10 GS/s limit and use 20
			// GS/s for this model.
			l_aArbInstSpec[12, 5] = "10000000000"; //maximum sample rate, Samples/s
			l_aArbInstSpec[12, 6] = "10000000";    //minimum sample rate, Samples/s
			l_aArbInstSpec[12, 7] = "129600000";   //maximum points
			l_aArbInstSpec[12, 8] = "960";		   //minimum points
			l_aArbInstSpec[12, 9] = "64";		   //point multiple

			l_aArbInstSpec[13, 0] = "AWG7101";	//instrument model
			l_aArbInstSpec[13, 1] = "2";			   //maximum amplitude, V
			l_aArbInstSpec[13, 2] = "0.05";		   //minimum amplitude, V
			l_aArbInstSpec[13, 3] = "0.5";		   //maximum offset, V
			l_aArbInstSpec[13, 4] = "-0.5";        //minimum offset, V
			l_aArbInstSpec[13, 5] = "10000000000"; //maximum sample rate, Samples/s
			l_aArbInstSpec[13, 6] = "10000000";    //minimum sample rate, Samples/s
			l_aArbInstSpec[13, 7] = "129600000";   //maximum points
			l_aArbInstSpec[13, 8] = "960";		   //minimum points
			l_aArbInstSpec[13, 9] = "64";		   //point multiple

			l_aArbInstSpec[14, 0] = "AWG7052";	//instrument model
			l_aArbInstSpec[14, 1] = "2";			   //maximum amplitude, V
			l_aArbInstSpec[14, 2] = "0.05";		   //minimum amplitude, V
			l_aArbInstSpec[14, 3] = "0.5";		   //maximum offset, V
			l_aArbInstSpec[14, 4] = "-0.5";        //minimum offset, V
			l_aArbInstSpec[14, 5] = "5000000000";  //maximum sample rate, Samples/s
			l_aArbInstSpec[14, 6] = "10000000";    //minimum sample rate, Samples/s
			l_aArbInstSpec[14, 7] = "129600000";   //maximum points
			l_aArbInstSpec[14, 8] = "960";		   //minimum points
			l_aArbInstSpec[14, 9] = "64";		   //point multiple

			l_aArbInstSpec[15, 0] = "AWG7051";	//instrument model
			l_aArbInstSpec[15, 1] = "2";			   //maximum amplitude, V
			l_aArbInstSpec[15, 2] = "0.05";		   //minimum amplitude, V
			l_aArbInstSpec[15, 3] = "0.5";		   //maximum offset, V
			l_aArbInstSpec[15, 4] = "-0.5";        //minimum offset, V
			l_aArbInstSpec[15, 5] = "5000000000";  //maximum sample rate, Samples/s
			l_aArbInstSpec[15, 6] = "10000000";    //minimum sample rate, Samples/s
			l_aArbInstSpec[15, 7] = "129600000";   //maximum points
			l_aArbInstSpec[15, 8] = "960";		   //minimum points
			l_aArbInstSpec[15, 9] = "64";		   //point multiple

			l_aArbInstSpec[16, 0] = "AWG7122B";	//instrument model
			l_aArbInstSpec[16, 1] = "2";			   //maximum amplitude, V
			l_aArbInstSpec[16, 2] = "0.05";		   //minimum amplitude, V
			l_aArbInstSpec[16, 3] = "0.5";		   //maximum offset, V
			l_aArbInstSpec[16, 4] = "-0.5";        //minimum offset, V
			// With the upgrade flag set, the readers below ignore this 12 GS/s limit and use 24
			// GS/s for this model and for AWG7122C.
			l_aArbInstSpec[16, 5] = "12000000000"; //maximum sample rate, Samples/s
			l_aArbInstSpec[16, 6] = "10000000";    //minimum sample rate, Samples/s
			l_aArbInstSpec[16, 7] = "129600000";   //maximum points
			l_aArbInstSpec[16, 8] = "960";		   //minimum points
			l_aArbInstSpec[16, 9] = "4";		   //point multiple

			l_aArbInstSpec[17, 0] = "AWG7121B";	//instrument model
			l_aArbInstSpec[17, 1] = "2";			   //maximum amplitude, V
			l_aArbInstSpec[17, 2] = "0.05";		   //minimum amplitude, V
			l_aArbInstSpec[17, 3] = "0.5";		   //maximum offset, V
			l_aArbInstSpec[17, 4] = "-0.5";        //minimum offset, V
			l_aArbInstSpec[17, 5] = "12000000000"; //maximum sample rate, Samples/s
			l_aArbInstSpec[17, 6] = "10000000";    //minimum sample rate, Samples/s
			l_aArbInstSpec[17, 7] = "129600000";   //maximum points
			l_aArbInstSpec[17, 8] = "960";		   //minimum points
			l_aArbInstSpec[17, 9] = "4";		   //point multiple

			l_aArbInstSpec[18, 0] = "AWG7062B";	//instrument model
			l_aArbInstSpec[18, 1] = "2";			   //maximum amplitude, V
			l_aArbInstSpec[18, 2] = "0.05";		   //minimum amplitude, V
			l_aArbInstSpec[18, 3] = "0.5";		   //maximum offset, V
			l_aArbInstSpec[18, 4] = "-0.5";        //minimum offset, V
			l_aArbInstSpec[18, 5] = "6000000000";  //maximum sample rate, Samples/s
			l_aArbInstSpec[18, 6] = "10000000";    //minimum sample rate, Samples/s
			l_aArbInstSpec[18, 7] = "129600000";   //maximum points
			l_aArbInstSpec[18, 8] = "960";		   //minimum points
			l_aArbInstSpec[18, 9] = "4";		   //point multiple

			l_aArbInstSpec[19, 0] = "AWG7061B";	//instrument model
			l_aArbInstSpec[19, 1] = "2";			   //maximum amplitude, V
			l_aArbInstSpec[19, 2] = "0.05";		   //minimum amplitude, V
			l_aArbInstSpec[19, 3] = "0.5";		   //maximum offset, V
			l_aArbInstSpec[19, 4] = "-0.5";        //minimum offset, V
			l_aArbInstSpec[19, 5] = "6000000000";  //maximum sample rate, Samples/s
			l_aArbInstSpec[19, 6] = "10000000";    //minimum sample rate, Samples/s
			l_aArbInstSpec[19, 7] = "129600000";   //maximum points
			l_aArbInstSpec[19, 8] = "960";		   //minimum points
			l_aArbInstSpec[19, 9] = "4";		   //point multiple

			l_aArbInstSpec[20, 0] = "AWG7122C";	//instrument model
			l_aArbInstSpec[20, 1] = "2";			   //maximum amplitude, V
			l_aArbInstSpec[20, 2] = "0.05";		   //minimum amplitude, V
			l_aArbInstSpec[20, 3] = "0.5";		   //maximum offset, V
			l_aArbInstSpec[20, 4] = "-0.5";        //minimum offset, V
			l_aArbInstSpec[20, 5] = "12000000000"; //maximum sample rate, Samples/s
			l_aArbInstSpec[20, 6] = "10000000";    //minimum sample rate, Samples/s
			l_aArbInstSpec[20, 7] = "129600000";   //maximum points
			l_aArbInstSpec[20, 8] = "960";		   //minimum points
			l_aArbInstSpec[20, 9] = "4";		   //point multiple

			l_aArbInstSpec[21, 0] = "AWG7082C";	//instrument model
			l_aArbInstSpec[21, 1] = "2";			   //maximum amplitude, V
			l_aArbInstSpec[21, 2] = "0.05";		   //minimum amplitude, V
			l_aArbInstSpec[21, 3] = "0.5";		   //maximum offset, V
			l_aArbInstSpec[21, 4] = "-0.5";        //minimum offset, V
			l_aArbInstSpec[21, 5] = "8000000000";  //maximum sample rate, Samples/s
			l_aArbInstSpec[21, 6] = "10000000";    //minimum sample rate, Samples/s
			l_aArbInstSpec[21, 7] = "129600000";   //maximum points
			l_aArbInstSpec[21, 8] = "960";		   //minimum points
			l_aArbInstSpec[21, 9] = "4";		   //point multiple

			l_aArbInstSpec[22, 0] = "AWG5014";	    //instrument model
			l_aArbInstSpec[22, 1] = "4.5";			 //maximum amplitude, V
			l_aArbInstSpec[22, 2] = "0.02";		    //minimum amplitude, V
			l_aArbInstSpec[22, 3] = "2.25";		    //maximum offset, V
			l_aArbInstSpec[22, 4] = "-2.25";		 //minimum offset, V
			l_aArbInstSpec[22, 5] = "1200000000";	 //maximum sample rate, Samples/s
			l_aArbInstSpec[22, 6] = "10000000";		 //minimum sample rate, Samples/s
			l_aArbInstSpec[22, 7] = "32000000";		 //maximum points
			l_aArbInstSpec[22, 8] = "250";			 //minimum points
			l_aArbInstSpec[22, 9] = "1";			 //point multiple

			l_aArbInstSpec[23, 0] = "AWG5012";       //instrument model
			l_aArbInstSpec[23, 1] = "4.5";           //maximum amplitude, V
			l_aArbInstSpec[23, 2] = "0.02";          //minimum amplitude, V
			l_aArbInstSpec[23, 3] = "2.25";          //maximum offset, V
			l_aArbInstSpec[23, 4] = "-2.25";         //minimum offset, V
			l_aArbInstSpec[23, 5] = "1200000000";    //maximum sample rate, Samples/s
			l_aArbInstSpec[23, 6] = "10000000";      //minimum sample rate, Samples/s
			l_aArbInstSpec[23, 7] = "32000000";      //maximum points
			l_aArbInstSpec[23, 8] = "250";           //minimum points
			l_aArbInstSpec[23, 9] = "1";             //point multiple

			l_aArbInstSpec[24, 0] = "AWG5004";       //instrument model
			l_aArbInstSpec[24, 1] = "4.5";           //maximum amplitude, V
			l_aArbInstSpec[24, 2] = "0.02";          //minimum amplitude, V
			l_aArbInstSpec[24, 3] = "2.25";          //maximum offset, V
			l_aArbInstSpec[24, 4] = "-2.25";         //minimum offset, V
			l_aArbInstSpec[24, 5] = "600000000";     //maximum sample rate, Samples/s
			l_aArbInstSpec[24, 6] = "10000000";      //minimum sample rate, Samples/s
			l_aArbInstSpec[24, 7] = "32000000";      //maximum points
			l_aArbInstSpec[24, 8] = "250";           //minimum points
			l_aArbInstSpec[24, 9] = "1";             //point multiple

			l_aArbInstSpec[25, 0] = "AWG5002";       //instrument model
			l_aArbInstSpec[25, 1] = "4.5";           //maximum amplitude, V
			l_aArbInstSpec[25, 2] = "0.02";          //minimum amplitude, V
			l_aArbInstSpec[25, 3] = "2.25";          //maximum offset, V
			l_aArbInstSpec[25, 4] = "-2.25";         //minimum offset, V
			l_aArbInstSpec[25, 5] = "600000000";     //maximum sample rate, Samples/s
			l_aArbInstSpec[25, 6] = "10000000";      //minimum sample rate, Samples/s
			l_aArbInstSpec[25, 7] = "32000000";      //maximum points
			l_aArbInstSpec[25, 8] = "250";           //minimum points
			l_aArbInstSpec[25, 9] = "1";             //point multiple

			l_aArbInstSpec[26, 0] = "AWG5014B";	    //instrument model
			l_aArbInstSpec[26, 1] = "4.5";			 //maximum amplitude, V
			l_aArbInstSpec[26, 2] = "0.02";		    //minimum amplitude, V
			l_aArbInstSpec[26, 3] = "2.25";		    //maximum offset, V
			l_aArbInstSpec[26, 4] = "-2.25";		 //minimum offset, V
			l_aArbInstSpec[26, 5] = "1200000000";	 //maximum sample rate, Samples/s
			l_aArbInstSpec[26, 6] = "10000000";		 //minimum sample rate, Samples/s
			l_aArbInstSpec[26, 7] = "32000000";		 //maximum points
			l_aArbInstSpec[26, 8] = "250";			 //minimum points
			l_aArbInstSpec[26, 9] = "1";			 //point multiple

			l_aArbInstSpec[27, 0] = "AWG5012B";       //instrument model
			l_aArbInstSpec[27, 1] = "4.5";           //maximum amplitude, V
			l_aArbInstSpec[27, 2] = "0.02";          //minimum amplitude, V
			l_aArbInstSpec[27, 3] = "2.25";          //maximum offset, V
			l_aArbInstSpec[27, 4] = "-2.25";         //minimum offset, V
			l_aArbInstSpec[27, 5] = "1200000000";    //maximum sample rate, Samples/s
			l_aArbInstSpec[27, 6] = "10000000";      //minimum sample rate, Samples/s
			l_aArbInstSpec[27, 7] = "32000000";      //maximum points
			l_aArbInstSpec[27, 8] = "250";           //minimum points
			l_aArbInstSpec[27, 9] = "1";             //point multiple

			l_aArbInstSpec[28, 0] = "AWG5004B";        //instrument model
			l_aArbInstSpec[28, 1] = "4.5";           //maximum amplitude, V
			l_aArbInstSpec[28, 2] = "0.02";          //minimum amplitude, V
			l_aArbInstSpec[28, 3] = "2.25";          //maximum offset, V
			l_aArbInstSpec[28, 4] = "-2.25";         //minimum offset, V
			l_aArbInstSpec[28, 5] = "600000000";     //maximum sample rate, Samples/s
			l_aArbInstSpec[28, 6] = "10000000";      //minimum sample rate, Samples/s
			l_aArbInstSpec[28, 7] = "32000000";      //maximum points
			l_aArbInstSpec[28, 8] = "250";           //minimum points
			l_aArbInstSpec[28, 9] = "1";             //point multiple

			l_aArbInstSpec[29, 0] = "AWG5002B";       //instrument model
			l_aArbInstSpec[29, 1] = "4.5";           //maximum amplitude, V
			l_aArbInstSpec[29, 2] = "0.02";          //minimum amplitude, V
			l_aArbInstSpec[29, 3] = "2.25";          //maximum offset, V
			l_aArbInstSpec[29, 4] = "-2.25";         //minimum offset, V
			l_aArbInstSpec[29, 5] = "600000000";     //maximum sample rate, Samples/s
			l_aArbInstSpec[29, 6] = "10000000";      //minimum sample rate, Samples/s
			l_aArbInstSpec[29, 7] = "32000000";      //maximum points
			l_aArbInstSpec[29, 8] = "250";           //minimum points
			l_aArbInstSpec[29, 9] = "1";             //point multiple

			l_aArbInstSpec[30, 0] = "AWG5014C";	    //instrument model
			l_aArbInstSpec[30, 1] = "4.5";			 //maximum amplitude, V
			l_aArbInstSpec[30, 2] = "0.02";		    //minimum amplitude, V
			l_aArbInstSpec[30, 3] = "2.25";		    //maximum offset, V
			l_aArbInstSpec[30, 4] = "-2.25";		 //minimum offset, V
			l_aArbInstSpec[30, 5] = "1200000000";	 //maximum sample rate, Samples/s
			l_aArbInstSpec[30, 6] = "10000000";		 //minimum sample rate, Samples/s
			l_aArbInstSpec[30, 7] = "32000000";		 //maximum points
			l_aArbInstSpec[30, 8] = "250";			 //minimum points
			l_aArbInstSpec[30, 9] = "1";			 //point multiple

			l_aArbInstSpec[31, 0] = "AWG5012C";       //instrument model
			l_aArbInstSpec[31, 1] = "4.5";           //maximum amplitude, V
			l_aArbInstSpec[31, 2] = "0.02";          //minimum amplitude, V
			l_aArbInstSpec[31, 3] = "2.25";          //maximum offset, V
			l_aArbInstSpec[31, 4] = "-2.25";         //minimum offset, V
			l_aArbInstSpec[31, 5] = "1200000000";    //maximum sample rate, Samples/s
			l_aArbInstSpec[31, 6] = "10000000";      //minimum sample rate, Samples/s
			l_aArbInstSpec[31, 7] = "32000000";      //maximum points
			l_aArbInstSpec[31, 8] = "250";           //minimum points
			l_aArbInstSpec[31, 9] = "1";             //point multiple

			l_aArbInstSpec[32, 0] = "AWG5002C";       //instrument model
			l_aArbInstSpec[32, 1] = "4.5";           //maximum amplitude, V
			l_aArbInstSpec[32, 2] = "0.02";          //minimum amplitude, V
			l_aArbInstSpec[32, 3] = "2.25";          //maximum offset, V
			l_aArbInstSpec[32, 4] = "-2.25";         //minimum offset, V
			l_aArbInstSpec[32, 5] = "600000000";     //maximum sample rate, Samples/s
			l_aArbInstSpec[32, 6] = "10000000";      //minimum sample rate, Samples/s
			l_aArbInstSpec[32, 7] = "32000000";      //maximum points
			l_aArbInstSpec[32, 8] = "250";           //minimum points
			l_aArbInstSpec[32, 9] = "1";             //point multiple

			// This table has one more column than the Arb table, T_CHANNELS + 1 = 11, so column 10
			// can hold the channel count. Its columns 5 to 8 mean step two and step one rates and
			// point limits, not the max/min pairs of the Arb table, so the two tables cannot share
			// index constants.
			l_aTourbillonSpec = new string[9, T_CHANNELS + 1];
			l_aTourbillonSpec[0, 0] = "AFG3021";         //instrument model
			l_aTourbillonSpec[0, 1] = "10";					    //maximum amplitude, V
			l_aTourbillonSpec[0, 2] = "0.01";				 //minimum amplitude, V
			l_aTourbillonSpec[0, 3] = "5";					//maximum offset, V
			l_aTourbillonSpec[0, 4] = "-5";					   //minimum offset, V
			// Step two and step one hold separate limits. For AFG3101 and the models after it,
			// step one has the higher rate (up to 2 GS/s) but the smaller point limit (16384
			// against 131072).
			l_aTourbillonSpec[0, 5] = "250000000";			//step two sample rate, Samples/s
			l_aTourbillonSpec[0, 6] = "250000000";			//step one sample rate, Samples/s
			l_aTourbillonSpec[0, 7] = "65536";				//maximum step two points
			l_aTourbillonSpec[0, 8] = "65536";				//maximum step one points
			// The minimum point count sits in column 9 here, where the Arb table keeps the point
			// multiple.
			l_aTourbillonSpec[0, 9] = "2";				   //mimimum points
			l_aTourbillonSpec[0, 10] = "1";				   //channels

			l_aTourbillonSpec[1, 0] = "AFG3021B";         //instrument model
			l_aTourbillonSpec[1, 1] = "10";					    //maximum amplitude, V
			l_aTourbillonSpec[1, 2] = "0.01";				 //minimum amplitude, V
			l_aTourbillonSpec[1, 3] = "5";					//maximum offset, V
			l_aTourbillonSpec[1, 4] = "-5";					   //minimum offset, V
			l_aTourbillonSpec[1, 5] = "250000000";			//step two sample rate, Samples/s
			l_aTourbillonSpec[1, 6] = "250000000";			//step one sample rate, Samples/s
			l_aTourbillonSpec[1, 7] = "131072";				//maximum step two points
			l_aTourbillonSpec[1, 8] = "131072";				//maximum step one points
			l_aTourbillonSpec[1, 9] = "2";				   //mimimum points
			l_aTourbillonSpec[1, 10] = "1";				   //channels

			l_aTourbillonSpec[2, 0] = "AFG3011";         //instrument model
			l_aTourbillonSpec[2, 1] = "20";					    //maximum amplitude, V
			l_aTourbillonSpec[2, 2] = "0.02";				 //minimum amplitude, V
			l_aTourbillonSpec[2, 3] = "10";					//maximum offset, V
			l_aTourbillonSpec[2, 4] = "-10";					   //minimum offset, V
			l_aTourbillonSpec[2, 5] = "250000000";			//step two sample rate, Samples/s
			l_aTourbillonSpec[2, 6] = "250000000";			//step one sample rate, Samples/s
			l_aTourbillonSpec[2, 7] = "131072";				//maximum step two points
			l_aTourbillonSpec[2, 8] = "131072";				//maximum step one points
			l_aTourbillonSpec[2, 9] = "2";				   //mimimum points
			l_aTourbillonSpec[2, 10] = "1";				   //channels

			l_aTourbillonSpec[3, 0] = "AFG3022";         //instrument model
			l_aTourbillonSpec[3, 1] = "10";					    //maximum amplitude, V
			l_aTourbillonSpec[3, 2] = "0.01";				 //minimum amplitude, V
			l_aTourbillonSpec[3, 3] = "5";					//maximum offset, V
			l_aTourbillonSpec[3, 4] = "-5";					   //minimum offset, V
			l_aTourbillonSpec[3, 5] = "250000000";			//step two sample rate, Samples/s
			l_aTourbillonSpec[3, 6] = "250000000";			//step one sample rate, Samples/s
			l_aTourbillonSpec[3, 7] = "65536";				//maximum step two points
			l_aTourbillonSpec[3, 8] = "65536";				//maximum step one points
			l_aTourbillonSpec[3, 9] = "2";				   //mimimum points
			l_aTourbillonSpec[3, 10] = "2";				   //channels

			l_aTourbillonSpec[4, 0] = "AFG3022B";         //instrument model
			l_aTourbillonSpec[4, 1] = "10";					    //maximum amplitude, V
			l_aTourbillonSpec[4, 2] = "0.01";				 //minimum amplitude, V
			l_aTourbillonSpec[4, 3] = "5";					//maximum offset, V
			l_aTourbillonSpec[4, 4] = "-5";					   //minimum offset, V
			l_aTourbillonSpec[4, 5] = "250000000";			//step two sample rate, Samples/s
			l_aTourbillonSpec[4, 6] = "250000000";			//step one sample rate, Samples/s
			l_aTourbillonSpec[4, 7] = "131072";				//maximum step two points
			l_aTourbillonSpec[4, 8] = "131072";				//maximum step one points
			l_aTourbillonSpec[4, 9] = "2";				   //mimimum points
			l_aTourbillonSpec[4, 10] = "2";				   //channels

			l_aTourbillonSpec[5, 0] = "AFG3101";         //instrument model
			l_aTourbillonSpec[5, 1] = "10";					    //maximum amplitude, V
			l_aTourbillonSpec[5, 2] = "0.02";				 //minimum amplitude, V
			l_aTourbillonSpec[5, 3] = "5";					//maximum offset, V
			l_aTourbillonSpec[5, 4] = "-5";					   //minimum offset, V
			l_aTourbillonSpec[5, 5] = "250000000";			//step two sample rate, Samples/s
			l_aTourbillonSpec[5, 6] = "1000000000";			//step one sample rate, Samples/s
			l_aTourbillonSpec[5, 7] = "131072";				//maximum step two points
			l_aTourbillonSpec[5, 8] = "16384";				//maximum step one points
			l_aTourbillonSpec[5, 9] = "2";				   //mimimum points
			l_aTourbillonSpec[5, 10] = "1";				   //channels

			l_aTourbillonSpec[6, 0] = "AFG3102";         //instrument model
			l_aTourbillonSpec[6, 1] = "10";					    //maximum amplitude, V
			l_aTourbillonSpec[6, 2] = "0.02";				 //minimum amplitude, V
			l_aTourbillonSpec[6, 3] = "5";					//maximum offset, V
			l_aTourbillonSpec[6, 4] = "-5";					   //minimum offset, V
			l_aTourbillonSpec[6, 5] = "250000000";			//step two sample rate, Samples/s
			l_aTourbillonSpec[6, 6] = "1000000000";			//step one sample rate, Samples/s
			l_aTourbillonSpec[6, 7] = "131072";				//maximum step two points
			l_aTourbillonSpec[6, 8] = "16384";				//maximum step one points
			l_aTourbillonSpec[6, 9] = "2";				   //mimimum points
			l_aTourbillonSpec[6, 10] = "2";				   //channels

			l_aTourbillonSpec[7, 0] = "AFG3251";         //instrument model
			l_aTourbillonSpec[7, 1] = "5";					    //maximum amplitude, V
			l_aTourbillonSpec[7, 2] = "0.05";				 //minimum amplitude, V
			l_aTourbillonSpec[7, 3] = "2.5";					//maximum offset, V
			l_aTourbillonSpec[7, 4] = "-2.5";					   //minimum offset, V
			l_aTourbillonSpec[7, 5] = "250000000";			//step two sample rate, Samples/s
			l_aTourbillonSpec[7, 6] = "2000000000";			//step one sample rate, Samples/s
			l_aTourbillonSpec[7, 7] = "131072";				//maximum step two points
			l_aTourbillonSpec[7, 8] = "16384";				//maximum step one points
			l_aTourbillonSpec[7, 9] = "2";				   //mimimum points
			l_aTourbillonSpec[7, 10] = "1";				   //channels

			l_aTourbillonSpec[8, 0] = "AFG3252";         //instrument model
			l_aTourbillonSpec[8, 1] = "5";					    //maximum amplitude, V
			l_aTourbillonSpec[8, 2] = "0.05";				 //minimum amplitude, V
			l_aTourbillonSpec[8, 3] = "2.5";					//maximum offset, V
			l_aTourbillonSpec[8, 4] = "-2.5";					   //minimum offset, V
			l_aTourbillonSpec[8, 5] = "250000000";			//step two sample rate, Samples/s
			l_aTourbillonSpec[8, 6] = "2000000000";			//step one sample rate, Samples/s
			l_aTourbillonSpec[8, 7] = "131072";				//maximum step two points
			l_aTourbillonSpec[8, 8] = "16384";				//maximum step one points
			l_aTourbillonSpec[8, 9] = "2";				   //mimimum points
			l_aTourbillonSpec[8, 10] = "2";				   //channels
		}

		/// <summary>
		/// Gets an instrument specfication string array
		/// </summary>
		/// <param name="p_sInst">instrument name</param>
		/// <returns>string array containing instrument specifications</returns>
		public string[] GetInstSpec(string p_sInst)
		{
			// The result holds columns 0 to 8 only, so the point multiple in column 9 is not
			// returned. When no model matches, this array is still returned, filled with nine
			// nulls, never a null array. Callers must check element 0 rather than the array
			// itself.
			string[] spec = new string[9];

			for (int i = 0; i < l_aArbInstSpec.GetLength(0); i++)
			{
				if (l_aArbInstSpec[i, 0] == p_sInst)
				{
					// The limit 9 is fixed, so a new column added after column 8 is not copied
					// here.
					for (int j = 0; j < 9; j++)
					{
						spec[j] = l_aArbInstSpec[i, j];
					}
					return spec;
				}
			}
			return spec;
		}

		/// <summary>
		/// Sets an Arb instrument specification structure
		/// </summary>
		/// <param name="p_objArbInstSpec">pass by reference, Arb instrument specifications structure</param>
		/// <param name="p_sInst">instrument name</param>
		public void GetInstSpecForArb(ref ArbInstSpec p_objArbInstSpec, string p_sInst)
		{
			for (int i = 0; i < l_aArbInstSpec.GetLength(0); i++)
			{
				if (l_aArbInstSpec[i, 0] == p_sInst)
				{
					p_objArbInstSpec.MaxAMP = Convert.ToDouble(l_aArbInstSpec[i, 1]);
					p_objArbInstSpec.MinAMP = Convert.ToDouble(l_aArbInstSpec[i, 2]);
					p_objArbInstSpec.MaxOFFSET = Convert.ToDouble(l_aArbInstSpec[i, 3]);
					p_objArbInstSpec.MinOFFSET = Convert.ToDouble(l_aArbInstSpec[i, 4]);
					// The upgrade flag is read on every call, so its value at call time decides
					// the limits. No earlier setting is cached.
					if (option6Available)
					{
						// Only these three models gain a higher rate with the upgrade. Every other
						// model falls to the else branch and keeps its table values even when the
						// flag is set.
						if (p_sInst == "AWG7102" || p_sInst == "AWG7122B" || p_sInst == "AWG7122C")
						{
							if (p_sInst == "AWG7102")
							{
								// This is twice the 10 GS/s table value for AWG7102. The minimum
								// is restated as the table's 10000000.
								p_objArbInstSpec.MaxSR = 20000000000;
								p_objArbInstSpec.MinSR = 10000000;
							}
							else if (p_sInst == "AWG7122B" || p_sInst == "AWG7122C")
							{
								// This is twice the 12 GS/s table value for AWG7122B and AWG7122C.
								p_objArbInstSpec.MaxSR = 24000000000;
								p_objArbInstSpec.MinSR = 10000000;
							}
						}
						else
						{
							p_objArbInstSpec.MaxSR = Convert.ToInt64(l_aArbInstSpec[i, 5]);
							// The minimum rate is read as double because some rows hold fractional
							// text, such as "0.01".
							p_objArbInstSpec.MinSR = Convert.ToDouble(l_aArbInstSpec[i, 6]);
						}
					}
					else
					{
						p_objArbInstSpec.MaxSR = Convert.ToInt64(l_aArbInstSpec[i, 5]);
						p_objArbInstSpec.MinSR = Convert.ToDouble(l_aArbInstSpec[i, 6]);
					}
					// Point limits are read as Int64. The point multiple in column 9 is not copied
					// into this structure.
					p_objArbInstSpec.MaxPTS = Convert.ToInt64(l_aArbInstSpec[i, 7]);
					p_objArbInstSpec.MinPTS = Convert.ToInt64(l_aArbInstSpec[i, 8]);
					return;
				}
			}
		}

		/// <summary>
		/// Sets a Tourbillon instrument specification structure
		/// </summary>
		/// <param name="p_objTourbillonInstSepc">pass by reference, Tourbillon instrument specification structure</param>
		/// <param name="p_sInst">instrument name</param>
		public void GetInstSpecForTourbillon(ref TourbillonInstSpec p_objTourbillonInstSepc, string p_sInst)
		{
			for (int i = 0; i < l_aTourbillonSpec.GetLength(0); i++)
			{
				if (l_aTourbillonSpec[i, 0] == p_sInst)
				{
					p_objTourbillonInstSepc.MaxAMP = Convert.ToDouble(l_aTourbillonSpec[i, 1]);
					p_objTourbillonInstSepc.MinAMP = Convert.ToDouble(l_aTourbillonSpec[i, 2]);
					p_objTourbillonInstSepc.MaxOFFSET = Convert.ToDouble(l_aTourbillonSpec[i, 3]);
					p_objTourbillonInstSepc.MinOFFSET = Convert.ToDouble(l_aTourbillonSpec[i, 4]);
					// All sample-rate and point columns here are parsed as Int64. The table rows
					// hold only whole numbers in these columns.
					p_objTourbillonInstSepc.StepTwo_SR = Convert.ToInt64(l_aTourbillonSpec[i, 5]);
					p_objTourbillonInstSepc.StepOne_SR = Convert.ToInt64(l_aTourbillonSpec[i, 6]);
					p_objTourbillonInstSepc.StepTwo_MaxPTS = Convert.ToInt64(l_aTourbillonSpec[i, 7]);
                    p_objTourbillonInstSepc.StepOne_MaxPTS = Convert.ToInt64(l_aTourbillonSpec[i, 8]);
					p_objTourbillonInstSepc.MinPTS = Convert.ToInt64(l_aTourbillonSpec[i, 9]);
					return;
				}
			}
		}

        /// <summary>
        /// Gets sample rate and max poiont information for assistant editor.
        /// </summary>
        public void GetTourbillonSpecForEquEditor(ref TourbillonInstSpec_Equ p_objTourbillonInstSpec, string p_sInstName)
        {
            for (int i = 0; i < l_aTourbillonSpec.GetLength(0); i++)
            {
                if (l_aTourbillonSpec[i, 0] == p_sInstName)
                {
                    p_objTourbillonInstSpec.StepTwo_SR = Convert.ToInt64(l_aTourbillonSpec[i, 5]);
                    p_objTourbillonInstSpec.StepOne_SR = Convert.ToInt64(l_aTourbillonSpec[i, 6]);
                    p_objTourbillonInstSpec.StepTwo_MaxPTS = Convert.ToInt64(l_aTourbillonSpec[i, 7]);
                    p_objTourbillonInstSpec.StepOne_MaxPTS = Convert.ToInt64(l_aTourbillonSpec[i, 8]);
                    p_objTourbillonInstSpec.MinPTS = Convert.ToInt64(l_aTourbillonSpec[i, 9]);
                    return;
                }
            }
        }

		/// <summary>
		/// check file size against instrument specification
		/// </summary>
		/// <param name="p_nFilesize">file size</param>
		/// <param name="p_sInstConnected">instrument model</param>
		/// <returns>error status</returns>
		public int IsFileSizeValid(uint p_nFilesize, string p_sInstConnected)
		{
			for (int i = 0; i < l_aArbInstSpec.GetLength(0); i++)
			{
				if (l_aArbInstSpec[i, 0] == p_sInstConnected)
				{
					// Convert.ToUInt32 suits these columns, since the largest point count,
					// 129600000, is below UInt32.MaxValue. A row with a negative or fractional
					// point text would throw here.
					if (p_nFilesize < Convert.ToUInt32(l_aArbInstSpec[i, 8]))
					{
						return LESS_THAN_MIN_PTS;
					}
					if (p_nFilesize > Convert.ToUInt32(l_aArbInstSpec[i, 7]))
					{
						return GREAT_THAN_MAX_PTS;
					}
					// A passing size does not return at once. Control leaves the match and goes on
					// to search the Tourbillon table, which gives the same result while model
					// names stay unique across both tables.
					if (p_nFilesize % Convert.ToUInt32(l_aArbInstSpec[i, 9]) != 0)
					{
						return NOT_MULTIPLE;
					}
				}
			}
			// Tourbillon models are checked against the minimum in column 9 and the step two
			// maximum in column 7 only. They have no point-multiple rule, and the smaller step one
			// maximum in column 8 is not applied here.
			for (int i = 0; i < l_aTourbillonSpec.GetLength(0); i++)
			{
				if (l_aTourbillonSpec[i, 0] == p_sInstConnected)
				{
					if (p_nFilesize < Convert.ToUInt32(l_aTourbillonSpec[i, 9]))
					{
						return LESS_THAN_MIN_PTS;
					}
					if (p_nFilesize > Convert.ToUInt32(l_aTourbillonSpec[i, 7]))
					{
						return GREAT_THAN_MAX_PTS;
					}
				}
			}
			return NO_ERROR;
		}

        /// <summary>
        /// Sets an Indy or Shannon instrument specification structure
        /// </summary>
        /// <param name="p_objIndyShannonInstSpec">pass by reference, instrument specification structure</param>
        /// <param name="p_sInst">instrument name</param>
        public void GetInstSpecForIndyShannon(ref IndyShannonInstSpec_Equ p_objIndyShannonInstSpec, string p_sInst)
        {
            for (int i = 0; i < l_aArbInstSpec.GetLength(0); i++)
            {
                if (l_aArbInstSpec[i, 0] == p_sInst)
                {
					if (option6Available)
					{
						if (p_sInst == "AWG7102" || p_sInst == "AWG7122B" || p_sInst == "AWG7122C")
						{
							if (p_sInst == "AWG7102")
							{
								p_objIndyShannonInstSpec.MaxSR = 20000000000;
								p_objIndyShannonInstSpec.MinSR = 10000000;
							}
							else if (p_sInst == "AWG7122B" || p_sInst == "AWG7122C")
							{
								p_objIndyShannonInstSpec.MaxSR = 24000000000;
								p_objIndyShannonInstSpec.MinSR = 10000000;
							}
						}
						else
						{
							p_objIndyShannonInstSpec.MaxSR = Convert.ToInt64(l_aArbInstSpec[i, 5]);
							p_objIndyShannonInstSpec.MinSR = Convert.ToInt64(l_aArbInstSpec[i, 6]);
						}
					}
					else
					{
	                    p_objIndyShannonInstSpec.MaxSR = Convert.ToInt64(l_aArbInstSpec[i, 5]);
		                p_objIndyShannonInstSpec.MinSR = Convert.ToInt64(l_aArbInstSpec[i, 6]);
					}
                    p_objIndyShannonInstSpec.MaxPTS = Convert.ToInt64(l_aArbInstSpec[i, 7]);
                    p_objIndyShannonInstSpec.MinPTS = Convert.ToInt64(l_aArbInstSpec[i, 8]);
                    return;
                }
            }
        }

		/// <summary>
		/// The new value applies only to later calls of the sample-rate readers. Structures already
		/// filled keep the limits they were given.
		/// </summary>
		public void SetOption06(bool p_option6Available)
		{
			option6Available = p_option6Available;
		}

		#region private data members and constants

		/// <summary>
		/// These constants name the Arb table columns used as literal indexes above, such as 5 for
		/// MAX_SR and 9 for POINT_STEP. Keep both in step if a column moves.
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
		/// These constants name the Tourbillon table columns. T_CHANNELS is also used as the Arb
		/// table width, so changing it resizes both tables.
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
        /// These are the return codes of IsFileSizeValid. The values 1 to 3 identify which point
        /// rule failed first.
        /// </summary>
        public const int ERROR_UNKNOWN = -1;
		public const int NO_ERROR = 0;
		public const int LESS_THAN_MIN_PTS = 1;
		public const int GREAT_THAN_MAX_PTS = 2;
        public const int NOT_MULTIPLE = 3;

		/// <summary>
		/// This field is public as well as set by SetOption06, so it can change without passing
		/// through the setter.
		/// </summary>
		public bool option6Available;

		// specifications of Arb instruments
		private string[,] l_aArbInstSpec;
		// specfications of Tourbillon instruments
		private string[,] l_aTourbillonSpec;
		#endregion
	}
}
