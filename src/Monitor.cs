using TeltaLix.Native;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace TeltaLix
{
	/// <summary>
	/// Monitor class wraps up some of the native interop support.
	/// </summary>
	internal class Monitor
	{
		/// <summary>
		/// HMONITOR from MonitorFromWindow. Monitor handles need no freeing, so nothing is
		/// released.
		/// </summary>
		private readonly IntPtr _hmonitor;

		private Monitor(IntPtr hmonitor)
		{
			_hmonitor = hmonitor;
		}

		public static Monitor FromWindow(Window window)
		{
			// Before the window has a native handle, Handle is IntPtr.Zero.
			WindowInteropHelper wih = new WindowInteropHelper(window);
			// NEAREST maps a window that is off every screen to the closest monitor.
			return new Monitor(NativeMethods.MonitorFromWindow(wih.Handle, MONITOR_DEFAULT.NEAREST));
		}

		/// <summary>
		/// Gets the monitor's bounds in native (physical pixel) units.
		/// </summary>
		public Int32Rect NativeBounds
		{
			get
			{
				// GetMonitorInfo requires cbSize to be set before the call.
				MONITORINFO info = new MONITORINFO() { cbSize = Marshal.SizeOf(typeof(MONITORINFO)) };
				if (!NativeMethods.GetMonitorInfo(_hmonitor, ref info))
				{
					throw Marshal.GetExceptionForHR(Marshal.GetHRForLastWin32Error());
				}
				return new Int32Rect(info.rcMonitor.left, info.rcMonitor.top, info.rcMonitor.width, info.rcMonitor.height);
			}
		}

		/// <summary>
		/// Gets the monitor's work area in native (physical pixel) units.
		/// </summary>
		public Int32Rect NativeWorkArea
		{
			get
			{
				MONITORINFO info = new MONITORINFO() { cbSize = Marshal.SizeOf(typeof(MONITORINFO)) };
				if (!NativeMethods.GetMonitorInfo(_hmonitor, ref info))
				{
					throw Marshal.GetExceptionForHR(Marshal.GetHRForLastWin32Error());
				}
				return new Int32Rect(info.rcWork.left, info.rcWork.top, info.rcWork.width, info.rcWork.height);
			}
		}

		/// <summary>
		/// Gets the monitor's DPI
		/// </summary>
		public Int32Size DPI
		{
			get
			{
				int x, y;
				// Effective DPI includes the user's scaling setting. A negative HRESULT means
				// failure and is thrown below.
				int hr = NativeMethods.GetDpiForMonitor(_hmonitor, MONITOR_DPI_TYPE.EFFECTIVE_DPI, out x, out y);
				if (hr < 0)
				{
					throw Marshal.GetExceptionForHR(hr);
				}
				return new Int32Size() { Width = x, Height = y };
			}
		}

		/// <summary>
		/// Gets the size of a 1x1 device-independent pixel.
		/// </summary>
		public Size PixelSize
		{
			get
			{
				// At 144 DPI this gives 1.5 physical pixels per device-independent pixel.
				Int32Size dpi = DPI;
				// A DPI of 96 means that one device-independent pixel = 1 physical pixel
				return new Size(dpi.Width / 96.0, dpi.Height / 96.0);
			}
		}

		/// <summary>
		/// Gets the monitor's bounds converted to device-independent pixels.
		/// </summary>
		public Rect Bounds
		{
			get
			{
				Int32Rect nativeRect = NativeBounds;
				Size pixel = PixelSize;
				// Offsets are divided too. A monitor 2880 pixels wide at 144 DPI is 1920 DIPs
				// wide, and its position is scaled by that monitor's own DPI.
				return new Rect()
				{
					X = nativeRect.X / pixel.Width,
					Y = nativeRect.Y / pixel.Height,
					Width = nativeRect.Width / pixel.Width,
					Height = nativeRect.Height / pixel.Height
				};
			}
		}

		/// <summary>
		/// Gets the monitor's work area converted to device-independent pixels.
		/// </summary>
		public Rect WorkArea
		{
			get
			{
				// The work area excludes the taskbar and docked bars. It uses the same conversion
				// as Bounds.
				Int32Rect nativeRect = NativeWorkArea;
				Size pixel = PixelSize;
				return new Rect()
				{
					X = nativeRect.X / pixel.Width,
					Y = nativeRect.Y / pixel.Height,
					Width = nativeRect.Width / pixel.Width,
					Height = nativeRect.Height / pixel.Height
				};
			}
		}
	}
}
