// Stand-in for the user32 window calls the program makes at exit (Kill2 in MainForm,
// KillTheUnWantedThreads) to close stray helper windows of its own process. Outside Windows there
// are no such windows: the searches find none, enumerations visit none, and messages go nowhere.
// Compiled into WaveExpress.exe.
using System;
using System.Runtime.InteropServices;

namespace WaveExpress
{
	public class NativeWIN32
	{
		public delegate bool EnumThreadProc(IntPtr hwnd, IntPtr lParam);

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct STRINGBUFFER
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string szText;
		}

		public class Constants
		{
			public class Win32
			{
				public const int WM_SYSCOMMAND = 0x0112;
				public const int SC_CLOSE = 0xF060;
			}
		}

		/// <summary>
		/// No window exists to be found: returns IntPtr.Zero.
		/// </summary>
		public static IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, IntPtr lpszWindow)
		{
			return IntPtr.Zero;
		}

		/// <summary>
		/// Gives an empty title and returns its length, 0.
		/// </summary>
		public static int GetWindowText(IntPtr hWnd, out STRINGBUFFER lpString, int nMaxCount)
		{
			lpString.szText = "";
			return 0;
		}

		public static IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam)
		{
			return IntPtr.Zero;
		}

		/// <summary>
		/// The thread owns no window, so the callback is never called.
		/// </summary>
		public static bool EnumThreadWindows(int dwThreadId, EnumThreadProc lpfn, IntPtr lParam)
		{
			return true;
		}
	}
}
