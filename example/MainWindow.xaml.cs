/*
 * Demo window: sets header and status images, calls MoveToVisible once loaded, confirms Save with
 * a message box, and replaces the animated content on each switch click.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TeltaLix.Example
{
	public partial class MainWindow : BrandedWindow
	{
		private int _switches;

		public MainWindow()
		{
			InitializeComponent();
			HeaderImage = Images.StatusInformation();
			statusImage.Source = Images.StatusOK();
			Loaded += (sender, e) => this.MoveToVisible();
		}

		private void Save_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			MessageBox.Show(this, "Saved.");
		}

		private void Switch_Click(object sender, RoutedEventArgs e)
		{
			_switches++;
			// After the first click _switches is 1, so the new text reads Content 2.
			animated.Content = new TextBlock { Text = "Content " + (_switches + 1) };
		}
	}
}
