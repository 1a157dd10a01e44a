/*
 * Menu and MenuItem subclasses that add no behavior of their own.
 */
using System.Windows;
using System.Windows.Controls;

namespace TeltaLix
{
	public class WindowHeaderMenu : Menu
	{
		public WindowHeaderMenu()
		{
		}
	}

	public class WindowHeaderMenuItem : MenuItem
	{
		public WindowHeaderMenuItem()
		{
		}
	}
}
