/*
 * Moves a window up so its bottom edge fits inside the monitor's work area, but never above the
 * work area's top.
 */
using System.Windows;

namespace TeltaLix
{
	public static class WindowExtensions
	{
		public static void MoveToVisible(this Window window)
		{
			try
			{
				Monitor monitor = Monitor.FromWindow(window);
				Rect windowBounds = new Rect(window.Left, window.Top, window.Width, window.Height);
				Rect screenBounds = monitor.WorkArea;
				if (windowBounds.Bottom > screenBounds.Bottom)
				{
					double offset = windowBounds.Bottom - screenBounds.Bottom;
					// For a work area from 0 to 1000 and a window at top 100 with height 1200, the
					// offset of 300 becomes 100.
					if (windowBounds.Top - offset < screenBounds.Top)
						offset = windowBounds.Top - screenBounds.Top;
					window.Top -= offset;
				}
			}
			catch { }
		}
	}
}
