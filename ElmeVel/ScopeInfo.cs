using System;
using System.Windows.Forms;
using System.Collections;

using ArbConnect;

//ScopeInfo Delaration
namespace ElmeVel
{	
	/// <summary>
	/// Builds one CONNECTEDTDS_DETAILS entry per scope and appends it to a caller's list.
	/// </summary>
	public class ScopeInfo
	{
		/// <summary>
		/// Reused for every call; each Add stores the value as it is at that moment.
		/// </summary>
		private CONNECTEDTDS_DETAILS l_objScopeDetails;
		public ScopeInfo()
		{
		}
		/// <summary>
		/// This function adds all the scope details in a member variable structure
		/// and adds structure to the Array list.
		/// </summary>
		/// <param name="p_TdsScope">Object of the scope class.</param>
		/// <param name="p_InstrList">Array list filled with the scope object.</param>
		/// <param name="p_strRsrcName">Resource name of the scope.</param>
		public void AddToTdsList(ScopeVisa p_TdsScope, ArrayList p_InstrList,string  p_strRsrcName)
		{		
			string l_stResString = string.Empty;
			string l_stModel = string.Empty;
			

			l_stResString = p_strRsrcName;
			l_stResString.IndexOf(";");

			l_stModel = p_TdsScope.Model;
			l_objScopeDetails.m_strInterface = p_strRsrcName;

			//Gets the friendly name
			string l_stFriendlyName = GetFriendlyName(l_objScopeDetails.m_strInterface);

			l_objScopeDetails.m_BusName = p_TdsScope.GetBusType();
			// With no friendly name the list shows only the model and the raw resource string as
			// descriptor.
			if(l_stFriendlyName == "")
			{
				l_objScopeDetails.m_strInstrName = l_stModel;
			}
			else
			{
				l_objScopeDetails.m_strInstrName = l_stModel + "   [" + l_stFriendlyName + "]";
			}

			if (l_stFriendlyName == "")
			{
				l_objScopeDetails.m_strDescriptor = l_objScopeDetails.m_strInterface;


			}
			else
			{	
				// With a friendly name the descriptor is asked from the scope for its bus instead
				// of using the resource string.
				l_objScopeDetails.m_strDescriptor = p_TdsScope.GetDescriptor(l_objScopeDetails.m_BusName);

			}

			l_objScopeDetails.m_bConnected = p_TdsScope.IsConnected();
			l_objScopeDetails.m_BandWidth = p_TdsScope.GetBandWidth();
			// Bus type is read again here, after it was already used for the descriptor.
			l_objScopeDetails.m_BusName = p_TdsScope.GetBusType();
			l_objScopeDetails.m_nCh = (p_TdsScope.GetChannelNumbers());
			l_objScopeDetails.m_MaxRecLen = (p_TdsScope.GetMaxRecLen());
			
			l_objScopeDetails.Scope = p_TdsScope;
			p_InstrList.Add(l_objScopeDetails);
		}
	
		/// <summary>
		/// This function Find the scope friedly name, so this can be added to the 
		/// instrument descriptor for easier user identification.
		/// </summary>
		/// <param name="p_strInterface">Interface string.</param>
		/// <returns>Returns the FriendlyName.</returns>
		private string GetFriendlyName(string p_strInterface)
		{
			string l_stInterface = p_strInterface;
			string l_stName = "";
			int l_nItemIndexLoc = 0;
	
			// Strings with no colon come back whole as the friendly name; strings with a colon
			// always give an empty name.
			l_nItemIndexLoc = l_stInterface.IndexOf(":");
			if(l_nItemIndexLoc >= 0)
			{
				//Check for double semicolon which indicates friendly name.
				if(l_stInterface.Substring(l_nItemIndexLoc,2).Equals("::"))
				{
					l_stName = "";
				}				
			}
			else
			{
				l_stName = l_stInterface;		
			}			
		
			return(l_stName);
		}
	}
}
