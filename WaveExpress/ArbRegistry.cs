using System;
using Microsoft.Win32;

namespace WaveExpress
{
	/// <summary>
	/// Summary description for ArbRegistry.
	/// </summary>
	public class ArbRegistry
	{
		/// <summary>
		/// Opened once in the constructor and shared by every method. If it stays null, each read
		/// or write throws inside its own try and returns false.
		/// </summary>
		private RegistryKey m_AppRootKey; // This key contains information ralated to the ArbExpress.

		/// <summary>
		/// Folder types of the main window's settings: both are application settings ("App").
		/// </summary>
		public enum Registry
		{
			APPLICATION = ARB_REG_LIST.ARB_APP_FOLDER,
			PREFERENCE = ARB_REG_LIST.ARB_APP_FOLDER
		}

		public ArbRegistry()
		{
			try
			{
				// CreateSubKey opens the key when it already exists, so each start reuses saved
				// settings. Any failure is swallowed here and shows up later only as false
				// returns.
				CreateRoot();
			}
			catch{} // Call the routine to create the ArbExpress root in the HKEY_CURRENT_USER tree
		}

		private bool CreateRoot()
		{
			bool bReturn = true;

			try
			{
				// Create the ArbExpress root in the HKEY_CURRENT_USER tree or open it if already exists
				m_AppRootKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Zalrotor\\ArbXpress");

				if(m_AppRootKey == null)
					bReturn = false;
			}
			catch{}

			return bReturn;
		}

		// Function used to write any Object to the Registry
		// Variable Scheme : <HKEY_CURRENT_USER>\Software\Zalrotor\ArbXpress\Dialog
		public bool WriteToRegistry(int p_nFolderType, string p_sFolderName, string p_sVarName, object p_sValue)
		{
			// Every level is opened with CreateSubKey, so missing folders are created on the way.
			// SetValue picks the registry kind from the runtime type: an int becomes a DWORD, a
			// string a string value, and other objects their ToString text. Returns true only once
			// the value is written.
			bool bReturn = false;
			string sFolder = "";

			RegistryKey nthRootFolder = null;
			RegistryKey nthSubFolder = null;

			try
			{
				// Decide the main folder to save the Information.
				switch(p_nFolderType)
				{
					case (int)ARB_REG_LIST.ARB_DIALOG_FOLDER:
						sFolder = "Dialog";
						break;

					case (int)ARB_REG_LIST.ARB_APP_FOLDER:
						sFolder = "App";
						break;
				}
			
				// Create the Main folder in the ArbExpress tree.
				nthRootFolder = m_AppRootKey.CreateSubKey(sFolder);

				if(nthRootFolder == null)
					return bReturn;

				// Create the subfolders in the Main Folder if the subfolder does not exist.
				nthSubFolder = nthRootFolder.CreateSubKey(p_sFolderName);

				if(nthSubFolder == null)
					return bReturn;

				// Write the Value to the Registry.
				nthSubFolder.SetValue(p_sVarName,p_sValue);

				bReturn = true;
			}
			catch{}

			return bReturn;
		}

		// Function used to write any String to the Registry
		public bool WriteRegistry(int p_nFolderType,string p_sFolderName,string p_sVarName,string p_sValue)
		{
			// The value is always stored as a string. A null p_sValue makes SetValue throw, which
			// is caught, so the method returns false.
			bool bReturn = false;
			string sFolder = "";

			RegistryKey nthRootFolder = null;
			RegistryKey nthSubFolder = null;

			try
			{
				// Decide the main folder to save the Information.
				switch(p_nFolderType)
				{
					case (int)ARB_REG_LIST.ARB_DIALOG_FOLDER:
						sFolder = "Dialog";
						break;

					case (int)ARB_REG_LIST.ARB_APP_FOLDER:
						sFolder = "App";
						break;
				}
			
				// Create the Main folder in the ArbExpress tree.
				nthRootFolder = m_AppRootKey.CreateSubKey(sFolder);

				if(nthRootFolder == null)
					return bReturn;

				// Create the subfolders in the Main Folder if the subfolder does not exist.
				nthSubFolder = nthRootFolder.CreateSubKey(p_sFolderName);

				if(nthSubFolder == null)
					return bReturn;

				// Write the Value to the Registry.
				nthSubFolder.SetValue(p_sVarName,p_sValue);

				bReturn = true;
			}
			catch{}

			return bReturn;
		}

		// This function writes the List of the connected instruments. 
		public bool WriteInstrumentListToRegistry(int p_nFolderType, string p_sFolderName, string p_sSubFolderName, string p_sVarName, string p_sValue)
		{
			// Builds three levels below the folder type: p_sFolderName, then p_sSubFolderName,
			// then the value. ReadInstrumentListFromRegistry reads it back with the same names.
			bool bReturn = false;
			string sFolder = "";

			RegistryKey nthRootFolder = null;
			RegistryKey nthSubFolder = null;
			RegistryKey nthSubFolder1 = null;

			try
			{
				switch(p_nFolderType)
				{
					case (int)ARB_REG_LIST.ARB_DIALOG_FOLDER:
						sFolder = "Dialog";
						break;

					case (int)ARB_REG_LIST.ARB_APP_FOLDER:
						sFolder = "App";
						break;
				}
			
				// Create the Main folder in the ArbExpress tree.
				nthRootFolder = m_AppRootKey.CreateSubKey(sFolder);

				if(nthRootFolder == null)
					return bReturn;

				// Create the subfolders in the Main Folder if the subfolder does not exist.
				nthSubFolder = nthRootFolder.CreateSubKey(p_sFolderName);

				if(nthSubFolder == null)
					return bReturn;

				// Create the sub folder of the "ConnectionSettings" key
				nthSubFolder1 = nthSubFolder.CreateSubKey(p_sSubFolderName);

				if(nthSubFolder1 == null)
					return bReturn;

				// Write the Value to the Registry.
				nthSubFolder1.SetValue(p_sVarName,p_sValue);

				bReturn = true;
			}
			catch{}

			return bReturn;
		}

		public bool GetSubKeyCount(int p_nFolderType, string p_sFolderName,ref int count)
		{
			// OpenSubKey is used, so this never creates keys. count is left unchanged whenever
			// false is returned, and it counts only direct subkeys of p_sFolderName.
			bool bReturn = false;
			string sFolder = "";

			RegistryKey nthRootFolder = null;
			RegistryKey nthSubFolder = null;

			try
			{
				switch(p_nFolderType)
				{
					case (int)ARB_REG_LIST.ARB_DIALOG_FOLDER:
						sFolder = "Dialog";
						break;

					case (int)ARB_REG_LIST.ARB_APP_FOLDER:
						sFolder = "App";
						break;
				}
			
				// Open the Main folder in the ArbExpress tree.
				nthRootFolder = m_AppRootKey.OpenSubKey(sFolder);

				if(nthRootFolder == null)
					return bReturn;

				// Open the subfolder in the Main Folder.
				nthSubFolder = nthRootFolder.OpenSubKey(p_sFolderName);

				if(nthSubFolder == null)
					return bReturn;

				// Read the number of subkeys.
				count = nthSubFolder.SubKeyCount;

				bReturn = true;
			}
			catch{}

			return bReturn;
		}

		// Reading the instrument list...
		public bool ReadInstrumentListFromRegistry(int p_nFolderType, string p_sFolderName, string p_sSubFolderName, string p_sVarName, ref string p_sValue)
		{
			// p_sValue is left unchanged on every false return. A stored value of any kind comes
			// back as its ToString text.
			bool bReturn = false;
			string sFolder = "";

			RegistryKey nthRootFolder = null;
			RegistryKey nthSubFolder = null;
			RegistryKey nthSubFolder1 = null;

			object oTempValue;

			try
			{
				switch(p_nFolderType)
				{
					case (int)ARB_REG_LIST.ARB_DIALOG_FOLDER:
						sFolder = "Dialog";
						break;

					case (int)ARB_REG_LIST.ARB_APP_FOLDER:
						sFolder = "App";
						break;
				}
			
				// Open the Main folder in the ArbExpress tree.
				nthRootFolder = m_AppRootKey.OpenSubKey(sFolder);

				if(nthRootFolder == null)
					return bReturn;

				// Open the subfolder in the Main Folder.
				nthSubFolder = nthRootFolder.OpenSubKey(p_sFolderName);

				if(nthSubFolder == null)
					return bReturn;

                // Open the sub folder of the "ConnectionSettings" key
                nthSubFolder1 = nthSubFolder.OpenSubKey(p_sSubFolderName);

				if(nthSubFolder1 == null)
					return bReturn;

				oTempValue = nthSubFolder1.GetValue(p_sVarName);

				if(oTempValue == null)
					return bReturn;

				p_sValue = oTempValue.ToString();

				bReturn = true;
			}
			catch{}

			return bReturn;
		}

		public bool ReadStdWfmSettingsFromRegistry(int p_nFolderType, string p_sFolderName, string p_sFunction, ref string[,] p_sFnArray)
		{
			// In each row, column 0 holds the value name to look up and column 1 receives its
			// text. Reading stops at the first missing name and returns false. Rows before it are
			// already overwritten, and later rows keep what the caller put there.
			bool bReturn = false;
			string sFolder = "";

			RegistryKey nthRootFolder = null;
			RegistryKey nthSubFolder = null;
			RegistryKey ntIFSSubFolder = null;

			int nCount; 
			object	oValue;

			try
			{
				switch(p_nFolderType)
				{
					case (int)ARB_REG_LIST.ARB_DIALOG_FOLDER:
						sFolder = "Dialog";
						break;

					case (int)ARB_REG_LIST.ARB_APP_FOLDER:
						sFolder = "App";
						break;
				}
			
				// Open the Main folder in the ArbExpress tree.
				nthRootFolder = m_AppRootKey.OpenSubKey(sFolder);

				if(nthRootFolder == null)
					return bReturn;

				// Open the subfolder in the Main Folder.
				nthSubFolder = nthRootFolder.OpenSubKey(p_sFolderName);

				if(nthSubFolder == null)
					return bReturn;

				ntIFSSubFolder = nthSubFolder.OpenSubKey(p_sFunction);

				if(ntIFSSubFolder == null)
					return bReturn;

				for(nCount = 0; nCount < p_sFnArray.GetLength(0); nCount++)
				{ 
					oValue = ntIFSSubFolder.GetValue(p_sFnArray[nCount,0]);

					if(oValue==null)
						return bReturn;

					p_sFnArray[nCount,1]  = oValue.ToString();
				}

				bReturn = true;
			}
			catch{}

			return bReturn;
		}

		public bool ReadRegistry(int p_nFolderType, string p_sFolderName, string p_sVarName, ref string p_sValue)
		{
			bool bReturn = false;
			string sFolder = "";

			RegistryKey nthRootFolder = null;
			RegistryKey nthSubFolder = null;

			object TempValue;

			try
			{
				// Cleared first, so every false return leaves an empty string rather than an
				// earlier value.
				p_sValue = "";

				// Decide the SubFolder in the Registry.
				switch(p_nFolderType)
				{
					case (int)ARB_REG_LIST.ARB_DIALOG_FOLDER:
						sFolder = "Dialog";
						break;

					case (int)ARB_REG_LIST.ARB_APP_FOLDER:
						sFolder = "App";
						break;
				}
			
				// Open the Main folder in the ArbExpress tree.
				nthRootFolder = m_AppRootKey.OpenSubKey(sFolder);

				if(nthRootFolder == null)
					return bReturn;

				// Open the subfolder in the Main Folder.
				nthSubFolder = nthRootFolder.OpenSubKey(p_sFolderName);

				if(nthSubFolder == null)
					return bReturn;

				TempValue = nthSubFolder.GetValue(p_sVarName);

				if(TempValue == null)
					return bReturn;

				p_sValue = TempValue.ToString();

				bReturn = true;
			}
			catch{}

			return bReturn;
		}

		// Method over loading for the Acq_Constants.ArbType enum....
		public bool ReadRegistry(int p_nFolderType, string p_sFolderName,  string p_sVarName, ref object p_regValue)
		{
			// The stored object is returned without ToString, so the caller gets the registry
			// kind, for example an int for a DWORD. p_regValue is unchanged when a folder is
			// missing, but it becomes null when only the value is missing.
			bool bReturn = false;
			string sFolder = "";

			RegistryKey nthRootFolder = null;
			RegistryKey nthSubFolder = null;

			try
			{
				switch(p_nFolderType)
				{
					case (int)ARB_REG_LIST.ARB_DIALOG_FOLDER:
						sFolder = "Dialog";
						break;

					case (int)ARB_REG_LIST.ARB_APP_FOLDER:
						sFolder = "App";
						break;
				}
			
				// Open the Main folder in the ArbExpress tree.
				nthRootFolder = m_AppRootKey.OpenSubKey(sFolder);

				if(nthRootFolder == null)
					return bReturn;

				// Open the subfolder in the Main Folder.
				nthSubFolder = nthRootFolder.OpenSubKey(p_sFolderName);

				if(nthSubFolder == null)
					return bReturn;

				p_regValue = nthSubFolder.GetValue(p_sVarName);

				if(p_regValue == null)
					return bReturn;

				bReturn = true;
			}
			catch{}

			return bReturn;	
		}
	        
		public bool ReadDispSettingsFromRegistry(int p_nFolderType, string p_sFolderName, string p_sFolderName1, string p_sVarName, ref object p_sValue)
		{
			bool bReturn = false;
			string sFolder = "";

			RegistryKey nthRootFolder = null;
			RegistryKey nthSubFolder = null;
			RegistryKey nthSubFolder1 = null;

			// Set before the try. A missing folder returns with an empty string, but a missing
			// value returns null, because the GetValue result is assigned before the check.
			p_sValue = "";

			try
			{
				switch(p_nFolderType)
				{
					case (int)ARB_REG_LIST.ARB_DIALOG_FOLDER:
						sFolder = "Dialog";
						break;

					case (int)ARB_REG_LIST.ARB_APP_FOLDER:
						sFolder = "App";
						break;
				}
			
				// Open the Main folder in the ArbExpress tree.
				nthRootFolder = m_AppRootKey.OpenSubKey(sFolder);

				if(nthRootFolder == null)
					return bReturn;

				// Open the subfolder in the Main Folder.
				nthSubFolder = nthRootFolder.OpenSubKey(p_sFolderName);

				if(nthSubFolder == null)
					return bReturn;

				// Open the sub folder of the "ConnectionSettings" key
				nthSubFolder1 = nthSubFolder.OpenSubKey(p_sFolderName1);

				if(nthSubFolder1 == null)
					return bReturn;

				p_sValue = nthSubFolder1.GetValue(p_sVarName);

				if(p_sValue == null)
					return bReturn;

				bReturn = true;
			}
			catch{}

			return bReturn;
		}

		public bool WriteDisplaySettingsToRegistry(int p_nFolderType, string p_sFolderName, string p_sSubFolderName, string p_sVarName, object p_sValue)
		{
			// Uses the same three-level tree as WriteInstrumentListToRegistry but takes an object,
			// so the stored kind follows the value's runtime type.
			bool bReturn = false;
			string sFolder = "";

			RegistryKey nthRootFolder = null;
			RegistryKey nthSubFolder = null;
			RegistryKey nthSubFolder1 = null;

			try
			{
				// Decide the Main folder to save the Information.
				switch(p_nFolderType)
				{
					case (int)ARB_REG_LIST.ARB_DIALOG_FOLDER:
						sFolder = "Dialog";
						break;

					case (int)ARB_REG_LIST.ARB_APP_FOLDER:
						sFolder = "App";
						break;
				}
			
				// Create the Main folder in the ArbExpress tree.
				nthRootFolder = m_AppRootKey.CreateSubKey(sFolder);

				if(nthRootFolder == null)
					return bReturn;

				// Create the subfolders in the Main Folder if the subfolder does not exist.
				nthSubFolder = nthRootFolder.CreateSubKey(p_sFolderName);

				if(nthSubFolder == null)
					return bReturn;

				// Create the sub folder of the "ConnectionSettings" key
				nthSubFolder1 = nthSubFolder.CreateSubKey(p_sSubFolderName);

				if(nthSubFolder1 == null)
					return bReturn;

				// Write the Value to the Registry.
				nthSubFolder1.SetValue(p_sVarName,p_sValue);

				bReturn = true;
			}
			catch{}

			return bReturn;
		}

		public bool WriteStdWfmSettingsToReg(int p_nFolderType, string p_sFolderName, string p_sFunction, string[,] p_sFnArray)
		{
			// Writes each row under p_sFunction as name from column 0 and value from column 1, the
			// layout ReadStdWfmSettingsFromRegistry reads back. For example,
			// {{"Freq","1000"},{"Amp","0.5"}} gives two string values. A repeated name keeps the
			// last row. An empty array still creates the keys and returns true. A null value
			// throws mid-loop, so earlier rows stay written while false is returned.
			bool bReturn = false;
			string sFolder = "";

			RegistryKey nthRootFolder = null;
			RegistryKey nthSubFolder = null;
			RegistryKey ntIFSSubFolder = null;

			int nCount;

			try
			{
				// Decide the main folder to save the Information.
				switch(p_nFolderType)
				{
					case (int)ARB_REG_LIST.ARB_DIALOG_FOLDER:
						sFolder = "Dialog";
						break;

					case (int)ARB_REG_LIST.ARB_APP_FOLDER:
						sFolder = "App";
						break;
				}		
	
				// Create the Main folder in the ArbExpress tree.
				nthRootFolder = m_AppRootKey.CreateSubKey(sFolder);

				if(nthRootFolder == null)
					return bReturn;

				//
				// Create the subfolders in the Main Folder if the subfolder does not exist.
				//
				
				// This Function is useful in cofiguring the depth of the Tree.......
				nthSubFolder = nthRootFolder.CreateSubKey(p_sFolderName);

				if(nthSubFolder == null)
					return bReturn;

				//Create the third level...
				ntIFSSubFolder = nthSubFolder.CreateSubKey(p_sFunction);

				if(ntIFSSubFolder == null)
					return bReturn;

				for(nCount = 0; nCount < p_sFnArray.GetLength(0) ; nCount++)
				{
					// Write the Value to the Registry.
					ntIFSSubFolder.SetValue(p_sFnArray[nCount,0],p_sFnArray[nCount,1]);
				}
				
				bReturn = true;
			}
			catch{}

			return bReturn;
		}
	}
}
