/*
 * Template-based control that gives its host window minimize, maximize, restore and close buttons.
 * OnApplyTemplate finds the four button parts in the template and wires their clicks to change the
 * window's state or close it. UpdateButtonVisibility shows or hides the buttons based on the
 * window's ResizeMode and WindowState. While the control is loaded, it listens to the window's
 * SizeChanged event to keep the buttons current. It remembers the window in _window so that
 * Unloaded can remove that handler.
 */
using System.Windows;
using System.Windows.Controls;

namespace TeltaLix
{
	public class WindowButtons : Control
	{
		private Button _closeButton;
		private Button _minimizeButton;
		private Button _maximizeButton;
		private Button _restoreButton;
		/// <summary>
		/// The window whose SizeChanged is hooked, kept because it can no longer be found once the
		/// control is unloaded.
		/// </summary>
		private Window _window;

		static WindowButtons()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(WindowButtons), new FrameworkPropertyMetadata(typeof(WindowButtons)));
		}

		public WindowButtons()
		{
			Loaded += new RoutedEventHandler(WindowButtons_Loaded);
			Unloaded += new RoutedEventHandler(WindowButtons_Unloaded);
		}

		private void WindowButtons_Loaded(object sender, RoutedEventArgs e)
		{
			if (Window != null)
			{
				_window = Window;
				Window.SizeChanged += new SizeChangedEventHandler(Window_SizeChanged);
				// The window may have changed while this control was unloaded.
				UpdateButtonVisibility();
			}
		}

		private void WindowButtons_Unloaded(object sender, RoutedEventArgs e)
		{
			if (_window != null)
			{
				// Delegates compare by target and method, so removing a new delegate for the same
				// handler detaches the one added in Loaded.
				_window.SizeChanged -= new SizeChangedEventHandler(Window_SizeChanged);
				_window = null;
			}
		}

		private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			UpdateButtonVisibility();
		}

		private void SafeSetVisibility(UIElement element, Visibility visibility)
		{
			if (element != null)
				element.Visibility = visibility;
		}

		private void UpdateButtonVisibility()
		{
			if (Window != null)
			{
				// None of these branches touches the close button, so it keeps whatever visibility
				// it already had.
				if (Window.ResizeMode == ResizeMode.NoResize)
				{
					SafeSetVisibility(_minimizeButton, Visibility.Collapsed);
					SafeSetVisibility(_maximizeButton, Visibility.Collapsed);
					SafeSetVisibility(_restoreButton, Visibility.Collapsed);
				}
				else if (Window.ResizeMode == ResizeMode.CanMinimize)
				{
					SafeSetVisibility(_restoreButton, Visibility.Collapsed);
					SafeSetVisibility(_maximizeButton, Visibility.Collapsed);
				}
				else // ResizeMode is CanResize or CanResizeWithGrip
				{
					// Exactly one of restore or maximize is visible: a maximized window shows
					// restore, and any other state shows maximize.
					if (IsMaximized)
					{
						SafeSetVisibility(_restoreButton, Visibility.Visible);
						SafeSetVisibility(_maximizeButton, Visibility.Collapsed);
					}
					else
					{
						SafeSetVisibility(_restoreButton, Visibility.Collapsed);
						SafeSetVisibility(_maximizeButton, Visibility.Visible);
					}
				}
			}
			else // default to all buttons, when the Window is not available.
			{
				SafeSetVisibility(_minimizeButton, Visibility.Visible);
				SafeSetVisibility(_maximizeButton, Visibility.Visible);
				SafeSetVisibility(_restoreButton, Visibility.Collapsed);
				SafeSetVisibility(_closeButton, Visibility.Visible);
			}
		}

		private bool IsMaximized { get { return Window != null && Window.WindowState == WindowState.Maximized; } }

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			_closeButton = GetTemplateChild("PART_closeButton") as Button;
			_closeButton.Click += new RoutedEventHandler(CloseButton_Click);
			_minimizeButton = GetTemplateChild("PART_minimizeButton") as Button;
			_minimizeButton.Click += new RoutedEventHandler(MinimizeButton_Click);
			_maximizeButton = GetTemplateChild("PART_maximizeButton") as Button;
			_maximizeButton.Click += new RoutedEventHandler(MaximizeButton_Click);
			_restoreButton = GetTemplateChild("PART_restoreButton") as Button;
			_restoreButton.Click += new RoutedEventHandler(RestoreButton_Click);
			UpdateButtonVisibility();
		}

		private Window Window
		{
			// Walks up the tree to the hosting window; this is null while the control is not part
			// of a window.
			get { return Window.GetWindow(this); }
		}


		private void RestoreButton_Click(object sender, RoutedEventArgs e)
		{
			Window.WindowState = WindowState.Normal;
		}

		private void MinimizeButton_Click(object sender, RoutedEventArgs e)
		{
			Window.WindowState = WindowState.Minimized;
		}

		private void MaximizeButton_Click(object sender, RoutedEventArgs e)
		{
			Window.WindowState = WindowState.Maximized;
		}

		private void CloseButton_Click(object sender, RoutedEventArgs e)
		{
			Window.Close();
		}
	}
}
