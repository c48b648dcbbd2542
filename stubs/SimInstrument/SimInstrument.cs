// Stand-in for the instrument on the other end of the VISA bus: a waveform generator or an
// oscilloscope of the model named at start, reached through the VISA stand-in
// (stubs/native/visa32.c) over TCP on 127.0.0.1, the LAN instrument CArbEther included.
// Run: SimInstrument.exe <port> <model>.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SimInstrument
{
	/// <summary>
	/// Answers *IDN? with its model, *OPC? with 1, and every other query with what its command
	/// last set (as a generator, a word in its SCPI short form and a number without its unit, one
	/// run mode at a time on a source). Keeps definite-length blocks (waveform data, files) and
	/// returns them on the matching query, keeps a small file system for the MMEMory/DISK
	/// commands, and as an oscilloscope computes CURVe? and the waveform preamble from its record
	/// length, scales and data format.
	/// </summary>
	public class SimInstrument : IDisposable
	{
		/// <summary>
		/// A value set by a command, keyed by its header nodes and, for commands whose first
		/// argument names a memory or a file, by that argument.
		/// </summary>
		private class Setting
		{
			public string[] Nodes;
			public string Selector;
			public string Value;
			public byte[] Block;
		}

		private TcpListener m_listener;
		private string m_strModel;
		private bool m_bScope;
		private object m_lock = new object();
		private List<Setting> m_settings = new List<Setting>();
		private Dictionary<string, List<Setting>> m_savedSetups = new Dictionary<string, List<Setting>>();
		private Dictionary<string, byte[]> m_files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
		private Dictionary<string, DateTime> m_dirs = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);
		private string m_strCwd = "/";
		private List<TcpClient> m_clients = new List<TcpClient>();

		/// <summary>Loopback port the instrument listens on.</summary>
		public int Port { get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; } }

		/// <summary>
		/// Starts an instrument of the model on 127.0.0.1:p_nPort (0 picks a free port; see Port).
		/// Dispose stops it.
		/// </summary>
		public static SimInstrument Start(int p_nPort, string p_strModel)
		{
			SimInstrument objInstr = new SimInstrument();
			objInstr.m_strModel = p_strModel;
			string strModel = p_strModel.ToUpperInvariant();
			objInstr.m_bScope = strModel.StartsWith("TDS") || strModel.StartsWith("TPS") || strModel.StartsWith("DPO")
				|| strModel.StartsWith("MSO") || strModel.StartsWith("MDO") || strModel.StartsWith("CSA");
			objInstr.m_dirs["/"] = DateTime.Now;
			objInstr.PowerOn();
			objInstr.m_listener = new TcpListener(IPAddress.Loopback, p_nPort);
			objInstr.m_listener.Start();
			Thread thread = new Thread(objInstr.AcceptLoop);
			thread.IsBackground = true;
			thread.Start();
			return objInstr;
		}

		public static void Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: SimInstrument <port> <model>   e.g. SimInstrument 5025 AFG3102");
				return;
			}
			SimInstrument objInstr = Start(int.Parse(args[0]), args[1]);
			Console.WriteLine("{0} listening on 127.0.0.1:{1}", args[1], objInstr.Port);
			Thread.Sleep(Timeout.Infinite);
		}

		public void Dispose()
		{
			m_listener.Stop();
			lock (m_clients)
			{
				foreach (TcpClient client in m_clients)
					client.Close();
			}
		}

		/// <summary>
		/// An oscilloscope starts with a record, a time base, channel scales and a data format set,
		/// as after its own power-on; a generator starts with each channel's shape, frequency and
		/// levels set, and an edit memory of 1000 points.
		/// </summary>
		private void PowerOn()
		{
			m_settings.Clear();
			if (m_bScope)
				Execute(Encoding.ASCII.GetBytes("HORIZONTAL:RECORDLENGTH 2500;:HORIZONTAL:SCALE 1E-3;:DATA:SOURCE CH1;:DATA:START 1;"
					+ ":DATA:STOP 2500;:DATA:WIDTH 1;:DATA:ENCDG RIBINARY;:CH1:SCALE 1;:CH2:SCALE 0.5;:CH3:SCALE 0.2;:CH4:SCALE 0.1;:SELECT:CH1 1"));
			else
			{
				Execute(Encoding.ASCII.GetBytes("DATA:POINTS EMEM,1000"));
				for (int nCh = 1; nCh <= 2; nCh++)
					Execute(Encoding.ASCII.GetBytes(string.Format("SOURCE{0}:FUNCTION:SHAPE SIN;:SOURCE{0}:FREQUENCY:MODE CW;"
						+ ":SOURCE{0}:FREQUENCY:CW 1E3;:SOURCE{0}:PHASE:ADJUST 0;:SOURCE{0}:VOLTAGE:LEVEL:IMMEDIATE:AMPLITUDE 1;"
						+ ":SOURCE{0}:VOLTAGE:LEVEL:IMMEDIATE:OFFSET 0;:OUTPUT{0}:STATE 0", nCh)));
			}
		}

		private void AcceptLoop()
		{
			try
			{
				while (true)
				{
					TcpClient client = m_listener.AcceptTcpClient();
					lock (m_clients)
						m_clients.Add(client);
					Thread thread = new Thread(() => Serve(client));
					thread.IsBackground = true;
					thread.Start();
				}
			}
			catch (Exception)
			{
				// the listener was stopped
			}
		}

		/// <summary>
		/// One VISA session: joins the parts of each message until END, runs it, and hands out
		/// the replies in order when the program reads.
		/// </summary>
		private void Serve(TcpClient p_client)
		{
			MemoryStream msg = new MemoryStream();
			Queue<byte[]> replies = new Queue<byte[]>();
			try
			{
				NetworkStream stream = p_client.GetStream();
				byte[] head = new byte[5];
				while (ReadExactly(stream, head))
				{
					byte[] data = new byte[(head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3]];
					if (!ReadExactly(stream, data))
						break;
					char cKind = (char)head[4];
					if (cKind == 'W' || cKind == 'E')
					{
						// a new command message discards replies that were never read
						if (msg.Length == 0)
							replies.Clear();
						msg.Write(data, 0, data.Length);
						if (cKind == 'E')
						{
							byte[] reply;
							lock (m_lock)
								reply = Execute(msg.ToArray());
							if (reply != null)
								replies.Enqueue(reply);
							msg.SetLength(0);
						}
					}
					else if (cKind == 'R')
					{
						byte[] reply = replies.Count > 0 ? replies.Dequeue() : new byte[0];
						byte[] len = { (byte)(reply.Length >> 24), (byte)(reply.Length >> 16), (byte)(reply.Length >> 8), (byte)reply.Length };
						stream.Write(len, 0, 4);
						stream.Write(reply, 0, reply.Length);
					}
					else if (cKind == 'C')
					{
						replies.Clear();
						msg.SetLength(0);
					}
				}
			}
			catch (IOException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			p_client.Close();
		}

		private static bool ReadExactly(Stream p_stream, byte[] p_buf)
		{
			int nRead = 0;
			while (nRead < p_buf.Length)
			{
				int n = p_stream.Read(p_buf, nRead, p_buf.Length - nRead);
				if (n <= 0)
					return false;
				nRead += n;
			}
			return true;
		}

		#region Message parsing
		/// <summary>
		/// Runs one program message: commands separated by ';', text ending at the first NUL (the
		/// program sends NUL-padded buffers), IEEE 488.2 blocks (#&lt;n&gt;&lt;length&gt;&lt;bytes&gt;) taken
		/// whole. Returns the reply message, or null when nothing was queried.
		/// </summary>
		private byte[] Execute(byte[] p_msg)
		{
			List<byte[]> replies = new List<byte[]>();
			StringBuilder unit = new StringBuilder();
			byte[] block = null;
			string[] prevNodes = null;
			bool bQuoted = false;
			int i = 0;
			while (i <= p_msg.Length)
			{
				byte c = i < p_msg.Length ? p_msg[i] : (byte)0;
				if (!bQuoted && c == '#' && i + 1 < p_msg.Length && p_msg[i + 1] >= '1' && p_msg[i + 1] <= '9')
				{
					int nDigits = p_msg[i + 1] - '0';
					int nLen = int.Parse(Encoding.ASCII.GetString(p_msg, i + 2, nDigits));
					nLen = Math.Min(nLen, p_msg.Length - i - 2 - nDigits);
					block = new byte[nLen];
					Array.Copy(p_msg, i + 2 + nDigits, block, 0, nLen);
					i += 2 + nDigits + nLen;
					continue;
				}
				if (c == '"')
					bQuoted = !bQuoted;
				if (c == 0 || (c == ';' && !bQuoted))
				{
					byte[] reply = Command(unit.ToString(), block, ref prevNodes);
					if (reply != null)
						replies.Add(reply);
					unit.Length = 0;
					block = null;
					if (c == 0)
						break;
				}
				else
					unit.Append((char)c);
				i++;
			}
			if (replies.Count == 0)
				return null;
			MemoryStream result = new MemoryStream();
			for (int n = 0; n < replies.Count; n++)
			{
				if (n > 0)
					result.WriteByte((byte)';');
				result.Write(replies[n], 0, replies[n].Length);
			}
			result.WriteByte((byte)'\n');
			return result.ToArray();
		}

		/// <summary>
		/// Splits a header into nodes. A command after ';' without a leading ':' stays in the
		/// subsystem of the one before it, as in ":Burst:NCycles 5;State On".
		/// </summary>
		private static string[] Nodes(string p_strHeader, string[] p_prevNodes)
		{
			List<string> nodes = new List<string>();
			if (!p_strHeader.StartsWith(":") && !p_strHeader.StartsWith("*") && p_prevNodes != null && p_prevNodes.Length > 1)
				for (int i = 0; i < p_prevNodes.Length - 1; i++)
					nodes.Add(p_prevNodes[i]);
			foreach (string strNode in p_strHeader.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries))
				nodes.Add(strNode.ToUpperInvariant());
			return nodes.ToArray();
		}

		/// <summary>
		/// Short and long forms of a node are the same node ("SOUR" and "SOURCE1", "WID" and
		/// "WIDTH"); a node without a number is number 1.
		/// </summary>
		private static bool SameNode(string p_strA, string p_strB)
		{
			string strA = p_strA.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
			string strB = p_strB.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
			string strNumA = p_strA.Substring(strA.Length), strNumB = p_strB.Substring(strB.Length);
			if ((strNumA == "" ? "1" : strNumA) != (strNumB == "" ? "1" : strNumB))
				return false;
			if (strA.Length < 3 || strB.Length < 3)
				return strA == strB;
			return strA.StartsWith(strB) || strB.StartsWith(strA);
		}

		private static bool SameHeader(string[] p_nodesA, string p_strB)
		{
			string[] nodesB = p_strB.Split(':');
			if (p_nodesA.Length != nodesB.Length)
				return false;
			for (int i = 0; i < nodesB.Length; i++)
				if (!SameNode(p_nodesA[i], nodesB[i]))
					return false;
			return true;
		}

		/// <summary>Arguments split at commas outside quotes.</summary>
		private static List<string> Args(string p_strArgs)
		{
			List<string> args = new List<string>();
			StringBuilder arg = new StringBuilder();
			bool bQuoted = false;
			foreach (char c in p_strArgs)
			{
				if (c == '"')
					bQuoted = !bQuoted;
				if (c == ',' && !bQuoted)
				{
					args.Add(arg.ToString().Trim());
					arg.Length = 0;
				}
				else
					arg.Append(c);
			}
			if (arg.ToString().Trim() != "" || args.Count > 0)
				args.Add(arg.ToString().Trim());
			return args;
		}

		private static string Unquote(string p_str)
		{
			return p_str.Trim().Trim('"').Trim();
		}
		#endregion

		#region Commands
		/// <summary>Runs one command or query; returns the query's answer, or null.</summary>
		private byte[] Command(string p_strUnit, byte[] p_block, ref string[] p_prevNodes)
		{
			string strUnit = p_strUnit.Trim(' ', '\t', '\r', '\n');
			if (strUnit == "")
				return null;
			int nSpace = strUnit.IndexOfAny(new char[] { ' ', '\t' });
			string strHeader = nSpace < 0 ? strUnit : strUnit.Substring(0, nSpace);
			List<string> args = Args(nSpace < 0 ? "" : strUnit.Substring(nSpace + 1));
			bool bQuery = strHeader.EndsWith("?");
			string[] nodes = Nodes(strHeader.TrimEnd('?'), p_prevNodes);
			p_prevNodes = nodes;
			string strSelector = args.Count > 0 ? Unquote(args[0]).ToUpperInvariant() : "";
			if (nodes.Length == 0)
				return null;

			if (bQuery && SameHeader(nodes, "*IDN"))
				return Text("SIMULATED," + m_strModel + ",SIM000001,SCPI:99.0 FV:1.0.0");
			if (bQuery && SameHeader(nodes, "*OPC"))
				return Text("1");
			if (bQuery && SameHeader(nodes, "SYST:ERR"))
				return Text("0,\"No error\"");
			if (SameHeader(nodes, "*RST"))
			{
				PowerOn();
				return null;
			}
			if (SameHeader(nodes, "*SAV"))
			{
				m_savedSetups[strSelector] = new List<Setting>(m_settings);
				return null;
			}
			if (SameHeader(nodes, "*RCL"))
			{
				if (m_savedSetups.ContainsKey(strSelector))
					m_settings = new List<Setting>(m_savedSetups[strSelector]);
				return null;
			}
			if (nodes[0] == "MMEM" || nodes[0] == "MMEMORY" || nodes[0] == "DISK")
			{
				byte[] reply;
				if (FileCommand(nodes, bQuery, args, p_block, out reply))
					return reply;
			}
			if (SameHeader(nodes, "DATA:COPY") || SameHeader(nodes, "DATA:EMEMCOPY"))
			{
				// DATA:COPY <destination>,<source> copies a waveform memory
				Setting source = Find(new string[] { "TRAC", "DATA" }, args.Count > 1 ? Unquote(args[1]).ToUpperInvariant() : "");
				if (source != null && source.Block != null)
					StoreWaveform(strSelector, source.Block);
				return null;
			}
			if (bQuery && SameHeader(nodes, "DATA:CAT"))
			{
				List<string> memories = new List<string>();
				foreach (Setting setting in m_settings)
					if (setting.Block != null && setting.Selector != "" && SameHeader(setting.Nodes, "TRAC:DATA"))
						memories.Add("\"" + setting.Selector + "\"");
				return Text(string.Join(",", memories.ToArray()));
			}
			if (!bQuery && SameHeader(nodes, "SOUR:FUNC:USER") && args.Count > 0)
			{
				// a generator that plays a file names it by its path on the drive, and the drive
				Store(nodes, "", "\"" + Resolve(Unquote(args[0])) + "\",\"" + (args.Count > 1 ? Unquote(args[1]) : "MAIN") + "\"", null);
				return null;
			}
			if (SameHeader(nodes, "CURV"))
				return Curve(bQuery, p_block);
			if (bQuery)
				return Answer(nodes, strSelector);

			if (p_block != null)
			{
				if (SameHeader(nodes, "TRAC:DATA"))
					StoreWaveform(strSelector, p_block);
				else
					Store(nodes, strSelector, null, p_block);
				return null;
			}
			string strValue = nSpace < 0 ? "" : strUnit.Substring(nSpace + 1).Trim();
			Store(nodes, "", strValue, null);
			if (!m_bScope)
				EndOtherRunModes(nodes, strValue);
			if (args.Count > 1)
				Store(nodes, strSelector, strValue.Substring(strValue.IndexOf(',') + 1).Trim(), null);
			return null;
		}

		/// <summary>What the command of this header last set: a block, a value, or the value computed from the
		/// settings; "0" when nothing was ever set.</summary>
		private byte[] Answer(string[] p_nodes, string p_strSelector)
		{
			Setting setting = Find(p_nodes, p_strSelector);
			bool bLimit = p_strSelector.StartsWith("MAX") || p_strSelector.StartsWith("MIN");
			if (setting == null && p_strSelector != "" && !bLimit)
				setting = Find(p_nodes, "");
			if (setting != null && setting.Block != null)
				return Block(setting.Block);
			if (setting != null)
				return Text(m_bScope ? setting.Value : ShortForm(setting.Value));
			if (m_bScope && p_nodes.Length == 2 && (SameNode(p_nodes[0], "WFMPRE") || SameNode(p_nodes[0], "WFMOUTPRE")))
			{
				string strValue = Preamble(p_nodes[1]);
				if (strValue != null)
					return Text(strValue);
			}
			// limits: an instrument without them answers the SCPI infinities
			if (bLimit)
				return Text(p_strSelector.StartsWith("MAX") ? "9.9E+37" : "-9.9E+37");
			return Text("0");
		}

		/// <summary>
		/// A generator runs one mode at a time on a source: setting its frequency mode turns burst
		/// and each modulation off, and turning burst or a modulation on turns the others off and
		/// sets the frequency mode to CW.
		/// </summary>
		private void EndOtherRunModes(string[] p_nodes, string p_strValue)
		{
			string[] states = { "BURS", "AM", "FM", "PM", "FSK", "PSK", "PWM" };
			if (p_nodes.Length != 3 || !p_nodes[0].StartsWith("SOUR"))
				return;
			bool bFreqMode = SameNode(p_nodes[1], "FREQ") && SameNode(p_nodes[2], "MODE");
			bool bStateOn = SameNode(p_nodes[2], "STAT") && ShortForm(p_strValue) == "1"
				&& Array.Exists(states, strState => SameNode(p_nodes[1], strState));
			if (!bFreqMode && !bStateOn)
				return;
			foreach (string strState in states)
				if (!SameNode(p_nodes[1], strState))
					Store(new string[] { p_nodes[0], strState, "STAT" }, "", "0", null);
			if (bStateOn)
				Store(new string[] { p_nodes[0], "FREQ", "MODE" }, "", "CW", null);
		}

		/// <summary>
		/// A generator answers a value that is one bare word as an SCPI instrument does: ON and
		/// OFF as 1 and 0, other words in capitals in their short form (the first four letters,
		/// three when the fourth is a vowel: Sinusoid as SIN, ERise as ERIS), digits after the
		/// letters kept; and a number followed by a unit (0DEG) as the number alone. Other
		/// numbers, quoted strings and lists stay as they were set.
		/// </summary>
		private static string ShortForm(string p_strValue)
		{
			Match number = Regex.Match(p_strValue, "^([-+]?[0-9.]+(E[-+]?[0-9]+)?)[A-Z]+$", RegexOptions.IgnoreCase);
			if (number.Success)
				return number.Groups[1].Value;
			Match match = Regex.Match(p_strValue, "^([A-Za-z]+)([0-9]*)$");
			if (!match.Success)
				return p_strValue;
			string strWord = match.Groups[1].Value.ToUpperInvariant();
			if (match.Groups[2].Value == "" && (strWord == "ON" || strWord == "OFF"))
				return strWord == "ON" ? "1" : "0";
			if (strWord.Length > 4)
				strWord = strWord.Substring(0, "AEIOU".IndexOf(strWord[3]) < 0 ? 4 : 3);
			return strWord + match.Groups[2].Value;
		}

		private Setting Find(string[] p_nodes, string p_strSelector)
		{
			foreach (Setting setting in m_settings)
				if (setting.Selector == p_strSelector && SameHeader(setting.Nodes, string.Join(":", p_nodes)))
					return setting;
			return null;
		}

		private void Store(string[] p_nodes, string p_strSelector, string p_strValue, byte[] p_block)
		{
			// a new object each time, so that a setup saved by *SAV keeps its values
			Setting setting = new Setting();
			setting.Nodes = p_nodes;
			setting.Selector = p_strSelector;
			setting.Value = p_strValue;
			setting.Block = p_block;
			m_settings.Remove(Find(p_nodes, p_strSelector));
			m_settings.Add(setting);
		}

		/// <summary>A waveform memory takes the data sent to it and its length in 2-byte points.</summary>
		private void StoreWaveform(string p_strMemory, byte[] p_block)
		{
			Store(new string[] { "TRAC", "DATA" }, p_strMemory, null, p_block);
			Store(new string[] { "DATA", "POIN" }, p_strMemory, (p_block.Length / 2).ToString(), null);
		}

		private string Value(string p_strHeader)
		{
			Setting setting = Find(p_strHeader.Split(':'), "");
			return setting == null || setting.Value == null ? "" : setting.Value;
		}

		private double Number(string p_strHeader, double p_dbDefault)
		{
			double dbValue;
			return double.TryParse(Value(p_strHeader), NumberStyles.Float, CultureInfo.InvariantCulture, out dbValue) ? dbValue : p_dbDefault;
		}

		private static byte[] Text(string p_str)
		{
			return Encoding.ASCII.GetBytes(p_str);
		}

		private static byte[] Block(byte[] p_data)
		{
			string strLen = p_data.Length.ToString();
			byte[] head = Encoding.ASCII.GetBytes("#" + strLen.Length + strLen);
			byte[] reply = new byte[head.Length + p_data.Length];
			head.CopyTo(reply, 0);
			p_data.CopyTo(reply, head.Length);
			return reply;
		}
		#endregion

		#region File system
		/// <summary>
		/// MMEMory and DISK commands on the current directory: CDIR, MDIR, DELete, DATA, CATalog
		/// (and DISK:DIR? for the current directory). Returns false for other headers.
		/// </summary>
		private bool FileCommand(string[] p_nodes, bool p_bQuery, List<string> p_args, byte[] p_block, out byte[] p_reply)
		{
			p_reply = null;
			string strCmd = p_nodes.Length == 2 ? p_nodes[1] : "";
			string strName = p_args.Count > 0 ? Unquote(p_args[0]) : "";
			if (SameNode(strCmd, "CDIR"))
			{
				if (p_bQuery)
					p_reply = Text("\"" + m_strCwd + "\"");
				else if (strName == "" || m_dirs.ContainsKey(Resolve(strName)))
					m_strCwd = Resolve(strName == "" ? "/" : strName);
			}
			else if (SameNode(strCmd, "DIR") && p_bQuery)
				p_reply = Text("\"" + m_strCwd + "\"");
			else if (SameNode(strCmd, "MDIR"))
				m_dirs[Resolve(strName)] = DateTime.Now;
			else if (SameNode(strCmd, "DELETE"))
			{
				string strPath = Resolve(strName);
				if (!m_files.Remove(strPath) && !m_dirs.ContainsKey(strPath) && strPath.EndsWith(".DIR", StringComparison.OrdinalIgnoreCase))
					strPath = strPath.Substring(0, strPath.Length - 4);
				if (strPath != "/" && m_dirs.Remove(strPath))
					foreach (string strFile in new List<string>(m_files.Keys))
						if (strFile.StartsWith(strPath + "/", StringComparison.OrdinalIgnoreCase))
							m_files.Remove(strFile);
			}
			else if (SameNode(strCmd, "DATA"))
			{
				if (p_bQuery)
				{
					byte[] data;
					p_reply = m_files.TryGetValue(Resolve(strName), out data) ? Block(data) : Text("");
				}
				else if (p_block != null)
					m_files[Resolve(strName)] = p_block;
			}
			else if (SameNode(strCmd, "CATALOG") && p_bQuery)
				p_reply = Text(Catalog());
			else
				return false;
			return true;
		}

		/// <summary>
		/// The current directory's catalog in the form of the model's family: AWG2000-like
		/// generators list "NAME",size,"date" (folders as NAME.DIR), the others
		/// used,free,"name,,size" (folders "name,DIR,0").
		/// </summary>
		private string Catalog()
		{
			bool bDiskForm = m_strModel.ToUpperInvariant().StartsWith("AWG20");
			List<string> entries = new List<string>();
			long nUsed = 0;
			foreach (KeyValuePair<string, DateTime> dir in m_dirs)
				if (dir.Key != "/" && Parent(dir.Key) == m_strCwd)
					entries.Add(bDiskForm ? "\"" + Leaf(dir.Key) + ".DIR\",0,\"" + Date(dir.Value) + "\"" : "\"" + Leaf(dir.Key) + ",DIR,0\"");
			foreach (KeyValuePair<string, byte[]> file in m_files)
			{
				nUsed += file.Value.Length;
				if (Parent(file.Key) == m_strCwd)
					entries.Add(bDiskForm ? "\"" + Leaf(file.Key) + "\"," + file.Value.Length + ",\"" + Date(DateTime.Now) + "\""
						: "\"" + Leaf(file.Key) + ",," + file.Value.Length + "\"");
			}
			if (bDiskForm)
				return string.Join(",", entries.ToArray());
			entries.Insert(0, nUsed + "," + (64L * 1024 * 1024 - nUsed));
			return string.Join(",", entries.ToArray());
		}

		private static string Date(DateTime p_time)
		{
			return p_time.ToString("MMM dd HH:mm:ss yyyy", CultureInfo.InvariantCulture);
		}

		/// <summary>Full path of a name in the current directory; '/' and '\' both separate.</summary>
		private string Resolve(string p_strName)
		{
			string strName = p_strName.Replace('\\', '/');
			List<string> parts = new List<string>();
			if (!strName.StartsWith("/"))
				parts.AddRange(m_strCwd.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
			foreach (string strPart in strName.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (strPart == "..")
				{
					if (parts.Count > 0)
						parts.RemoveAt(parts.Count - 1);
				}
				else if (strPart != ".")
					parts.Add(strPart);
			}
			return "/" + string.Join("/", parts.ToArray());
		}

		private static string Parent(string p_strPath)
		{
			int i = p_strPath.LastIndexOf('/');
			return i <= 0 ? "/" : p_strPath.Substring(0, i);
		}

		private static string Leaf(string p_strPath)
		{
			return p_strPath.Substring(p_strPath.LastIndexOf('/') + 1);
		}
		#endregion

		#region Waveform (CURVe)
		/// <summary>
		/// CURVe with a block stores the waveform (in the file DATA:DESTination names, if any);
		/// CURVe? returns the file DATA:SOURce names, or as an oscilloscope the record computed
		/// from the settings.
		/// </summary>
		private byte[] Curve(bool p_bQuery, byte[] p_block)
		{
			string strSource = Value("DATA:SOUR");
			if (!p_bQuery)
			{
				if (p_block != null)
				{
					Store(new string[] { "CURV" }, "", null, p_block);
					if (Value("DATA:DEST") != "")
						m_files[Resolve(Unquote(Value("DATA:DEST")))] = p_block;
				}
				return null;
			}
			byte[] data;
			if (strSource.StartsWith("\"") && m_files.TryGetValue(Resolve(Unquote(strSource)), out data))
				return Block(data);
			if (!m_bScope)
				return Answer(new string[] { "CURV" }, "");
			return Acquire();
		}

		/// <summary>
		/// One record of the source channel from DATA:STARt to DATA:STOP: a sine of as many periods
		/// as the channel's number over the record, at 4 of 5 divisions of the digitizer's range, in
		/// DATA:WIDth bytes and the DATA:ENCdg encoding.
		/// </summary>
		private byte[] Acquire()
		{
			long nRecLen = (long)Number("HOR:RECO", 0);
			long nStart = Math.Max(1, (long)Number("DATA:STAR", 1));
			long nStop = Math.Min(nRecLen, (long)Number("DATA:STOP", nRecLen));
			int nWidth = (int)Number("DATA:WID", 1);
			string strEnc = Value("DATA:ENC").ToUpperInvariant();
			string strSource = Value("DATA:SOUR").ToUpperInvariant();
			int nPeriods = strSource.Length > 0 && char.IsDigit(strSource[strSource.Length - 1]) ? strSource[strSource.Length - 1] - '0' : 1;
			double dbLevels = nWidth == 1 ? 100 : 25600;
			bool bFloat = strEnc.Contains("FP");
			bool bUnsigned = strEnc.Contains("RP");
			bool bSwapped = strEnc.StartsWith("SR") || strEnc.StartsWith("SF");
			double dbYMult = double.Parse(Preamble("YMULT"), CultureInfo.InvariantCulture);
			MemoryStream record = new MemoryStream();
			List<string> ascii = new List<string>();
			for (long i = nStart; i <= nStop; i++)
			{
				long nLevel = (long)Math.Round(dbLevels * Math.Sin(2 * Math.PI * nPeriods * (i - 1) / nRecLen));
				if (strEnc.StartsWith("ASC"))
				{
					ascii.Add(nLevel.ToString());
					continue;
				}
				// little-endian host: the low bytes come first, reversed for the big-endian encodings
				byte[] sample = bFloat ? BitConverter.GetBytes((float)(nLevel * dbYMult))
					: BitConverter.GetBytes(bUnsigned ? nLevel + (1L << (8 * nWidth - 1)) : nLevel);
				int nSize = bFloat ? 4 : nWidth;
				if (!bSwapped)
					Array.Reverse(sample, 0, nSize);
				record.Write(sample, 0, nSize);
			}
			if (strEnc.StartsWith("ASC"))
				return Text(string.Join(",", ascii.ToArray()));
			return Block(record.ToArray());
		}

		/// <summary>
		/// A preamble field computed from the record length, time base, data format and the
		/// source channel's scale (ten divisions across, 25 levels a division at one byte a sample).
		/// </summary>
		private string Preamble(string p_strField)
		{
			double dbRecLen = Number("HOR:RECO", 0);
			double dbTimeScale = Number("HOR:SCA", 1E-3);
			string strSource = Value("DATA:SOUR").ToUpperInvariant();
			double dbScale = Number(strSource + ":SCA", 1);
			int nWidth = (int)Number("DATA:WID", 1);
			long nPoints = (long)Math.Min(dbRecLen, Number("DATA:STOP", dbRecLen)) - (long)Number("DATA:STAR", 1) + 1;
			string[,] fields = {
				{ "XINCR", (dbTimeScale * 10 / Math.Max(1, dbRecLen)).ToString("R", CultureInfo.InvariantCulture) },
				{ "XZERO", (-dbTimeScale * 5).ToString("R", CultureInfo.InvariantCulture) },
				{ "YMULT", (dbScale / (nWidth == 1 ? 25 : 6400)).ToString("R", CultureInfo.InvariantCulture) },
				{ "YOFF", "0" },
				{ "YZERO", "0" },
				{ "PT_OFF", "0" },
				{ "NR_PT", Math.Max(0, nPoints).ToString() },
				{ "BYT_NR", nWidth.ToString() },
				{ "ENCDG", Value("DATA:ENC") },
				{ "XUNIT", "\"s\"" },
				{ "YUNIT", "\"V\"" },
				{ "WFID", string.Format(CultureInfo.InvariantCulture, "\"{0}, DC coupling, {1}V/div, {2}s/div, {3} points, Sample mode\"",
					strSource, dbScale, dbTimeScale, dbRecLen) } };
			for (int i = 0; i < fields.GetLength(0); i++)
				if (SameNode(p_strField, fields[i, 0]))
					return fields[i, 1];
			return null;
		}
		#endregion
	}
}
