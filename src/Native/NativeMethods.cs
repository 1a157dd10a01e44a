/*
 * Declares the Win32 imports and structures that Monitor uses to find the monitor nearest a
 * window, read its bounds and work area, and get its effective DPI. The structs use sequential
 * layout so their fields line up with the native ones.
 */
using System;
using System.Runtime.InteropServices;

namespace TeltaLix.Native
{
	/// <summary>
	/// Win32 calls that Monitor makes.
	/// </summary>
	internal static class NativeMethods
	{
		[DllImport("user32.dll")]
		public static extern IntPtr MonitorFromWindow(IntPtr hwnd, MONITOR_DEFAULT dwFlags);

		[DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFO lpmi);

		/// <summary>
		/// Returns an HRESULT; a negative one is a failure.
		/// </summary>
		[DllImport("shcore.dll")]
		public static extern int GetDpiForMonitor(IntPtr hmonitor, MONITOR_DPI_TYPE dpiType, out int dpiX, out int dpiY);
	}

	internal enum MONITOR_DEFAULT
	{
		NEAREST = 2
	}

	internal enum MONITOR_DPI_TYPE
	{
		EFFECTIVE_DPI = 0
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct RECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;

		/// <summary>
		/// For example, left 100 and right 1380 give a width of 1280.
		/// </summary>
		public int width => right - left;

		public int height => bottom - top;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct MONITORINFO
	{
		/// <summary>
		/// GetMonitorInfo uses this size to tell which structure it was given, so set it to the
		/// size of MONITORINFO before the call.
		/// </summary>
		public int cbSize;
		public RECT rcMonitor;
		public RECT rcWork;
		public int dwFlags;
	}

	internal struct Int32Size
	{
		public int Width;
		public int Height;
	}
}
