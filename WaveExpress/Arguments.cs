using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace WaveExpress
{
	/// <summary>
	/// Command-line switches by name. A switch is written /name, -name or --name, optionally with
	/// its value as /name=value or /name:value; otherwise the next argument, when it is not a
	/// switch itself, is its value, and a switch without a value reads "true". Names are matched
	/// without regard to case. Arguments that are no switch (a file path, even "/tmp/a.wfm") are
	/// left to the caller.
	/// </summary>
	public class Arguments
	{
		private static readonly Regex m_objSwitch = new Regex(@"^(--|-|/)([A-Za-z]\w*)(?:[=:](.*))?$");
		private Dictionary<string, string> m_Parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public Arguments(string[] p_aArgs)
		{
			string sPending = null;
			foreach (string sArg in p_aArgs)
			{
				Match objMatch = m_objSwitch.Match(sArg);
				if (!objMatch.Success)
				{
					// A plain argument is the value of the switch before it, if that has none yet.
					if (sPending != null)
					{
						m_Parameters[sPending] = sArg;
						sPending = null;
					}
					continue;
				}
				string sName = objMatch.Groups[2].Value;
				if (objMatch.Groups[3].Success)
				{
					m_Parameters[sName] = objMatch.Groups[3].Value;
					sPending = null;
				}
				else
				{
					m_Parameters[sName] = "true";
					sPending = sName;
				}
			}
		}

		/// <summary>
		/// Value of the switch, or null when it was not given.
		/// </summary>
		public string this[string p_sName]
		{
			get
			{
				string sValue;
				return m_Parameters.TryGetValue(p_sName, out sValue) ? sValue : null;
			}
		}
	}
}
