/*
 * A styled window that answers the Win32 non-client hit test itself, so part of its own content
 * acts as a title bar and its edges act as resize borders. A hook added once the window handle
 * exists sends each WM_NCHITTEST to a handler that converts the screen point to window
 * coordinates. A point counts as caption when it lies in CustomWindowHeaderElement or above that
 * element's last measured height, unless it is over a TabItem or InteractiveArea. When the window
 * can be resized, points within 5 units of an edge become resize codes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;

namespace TeltaLix
{
    public class CustomWindow : Window
    {
        static CustomWindow()
        {
            // override style
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomWindow), new FrameworkPropertyMetadata(typeof(CustomWindow)));
        }

        public CustomWindow()
        {
            SizeChanged += OnSizeChanged;
        }

        /// <summary>
        /// The handle exists only from this point on, so the hook cannot be added in the
        /// constructor.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // listen to WndProc messages
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(WndProc);
        }

        protected FrameworkElement CustomWindowHeaderElement
        {
            get;
            set;
        }

        /// <summary>
        /// Cached by OnSizeChanged from the header element's ActualHeight; it stays null until a
        /// size change happens while a header element is set.
        /// </summary>
        private double? CustomWindowHeaderHeight
        {
            get;
            set;
        }

        private void RestoreButton_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Normal;
        }

        private void MinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void MaximizeButton_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Maximized;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        protected bool IsMaximized => WindowState == WindowState.Maximized;

        /// <summary>
        /// A derived window that overrides this without calling the base stops the header height
        /// from being refreshed.
        /// </summary>
        protected virtual void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (CustomWindowHeaderElement is not null)
                { CustomWindowHeaderHeight = CustomWindowHeaderElement.ActualHeight; }
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == 0x84 /*WM_NCHITTEST*/)
                { return OnMessage_WM_NCHITTEST(lParam, ref handled); }

            // Any other message returns zero with handled left false, so normal processing goes
            // on.
            return IntPtr.Zero;
        }

        private IntPtr OnMessage_WM_NCHITTEST(IntPtr lParam, ref bool handled)
        {
            // lParam holds the screen coordinates as two signed 16-bit values, and the short cast
            // keeps negative ones, as on a monitor left of or above the primary one. Example: a
            // low word of 0xFFF6 gives x = -10.
            int x = (short)(lParam.ToInt64() & 0xffff);
            int y = (short)(lParam.ToInt64() >> 16 & 0xffff);

            Point p1 = new(x, y);
            // The converted point is in window-relative device-independent units, the same units
            // the header height and the 5-unit edge checks use.
            Point p2 = this.PointFromScreen(p1);

            HT? ht = null;
            if (ht == null)
            {
                HitTestResult htr = VisualTreeHelper.HitTest(this, p2);
                bool titleBarHit = false;

                // Check if header element was hit
                if (!titleBarHit && CustomWindowHeaderElement is not null)
                    { titleBarHit = htr?.VisualHit is not null && CustomWindowHeaderElement.IsAncestorOf(htr.VisualHit); }

                // Check if header area was hit
                if (!titleBarHit && CustomWindowHeaderHeight is not null)
                    { titleBarHit = p2.Y < CustomWindowHeaderHeight; }

                if (titleBarHit && (htr is not null))
                {
                    // ingore non-client hits on interactive areas (buttons etc.)
                    for (DependencyObject o = htr.VisualHit; o is not null && ht == null; o = VisualTreeHelper.GetParent(o))
                    {
                        // A TabItem ancestor keeps the point as client area, so tabs placed in the
                        // header can still be selected.
                        if (o is TabItem)
                        {
                            ht = HT.CLIENT;
                            break;
                        }

                        if (htr.VisualHit is UIElement uie &&
                            !uie.IsHitTestVisible)
                        {
                            break;
                        }

                        // An InteractiveArea ancestor makes the point client area, so controls
                        // wrapped in one stay clickable inside the header; the loop condition then
                        // ends the walk.
                        if (o is InteractiveArea)
                        {
                            ht = HT.CLIENT;
                        }
                    }

                    if (ht is null)
                    {
                        // Any other header hit becomes caption, which lets the system drag the
                        // window and maximize it on a double-click.
                        ht = HT.CAPTION;
                    }
                }
            }

            // if not caption area hit, check for resize areas
            if (ht is null || (ht == HT.CAPTION))
            {
                Window wnd = Window.GetWindow(this);
                if (wnd.ResizeMode == ResizeMode.CanResize)
                {
                    // Corners are tested before sides, so a point near two edges gets the corner
                    // code. Example: in an 800 by 600 window, (797, 2) passes 797 >= 795 and 2 < 5
                    // and so becomes TOPRIGHT, not RIGHT or TOP. These checks also replace a
                    // CAPTION result.
                    if (p2.X < 5 && p2.Y < 5)
                        { ht = HT.TOPLEFT; }
                    else if (p2.X >= wnd.ActualWidth - 5 && p2.Y < 5)
                        { ht = HT.TOPRIGHT; }
                    else if (p2.X >= wnd.ActualWidth - 5 && p2.Y >= wnd.ActualHeight - 5)
                        { ht = HT.BOTTOMRIGHT; }
                    else if (p2.X < 5 && p2.Y >= wnd.ActualHeight - 5)
                        { ht = HT.BOTTOMLEFT; }
                    else if (p2.X < 5)
                        { ht = HT.LEFT; }
                    else if (p2.Y < 5)
                        { ht = HT.TOP; }
                    else if (p2.X >= wnd.ActualWidth - 5)
                        { ht = HT.RIGHT; }
                    else if (p2.Y >= wnd.ActualHeight - 5)
                        { ht = HT.BOTTOM; }
                }
            }

            if (ht is not null)
            {
                // Setting handled makes the returned code the message result instead of the
                // default window procedure's.
                handled = true;
                return (IntPtr)(int)ht.Value;
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// The values match the Win32 hit-test codes that a WM_NCHITTEST reply uses.
        /// </summary>
        private enum HT
        {
            NOWHERE = 0,
            CLIENT = 1,
            CAPTION = 2,
            LEFT = 10,
            RIGHT = 11,
            TOP = 12,
            TOPLEFT = 13,
            TOPRIGHT = 14,
            BOTTOM = 15,
            BOTTOMLEFT = 16,
            BOTTOMRIGHT = 17
        }
    }
}
