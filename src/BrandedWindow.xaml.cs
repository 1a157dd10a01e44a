using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TeltaLix
{
	/// <summary>
	/// Window with a branded header, an optional diagonal ribbon banner and a logo button. Its
	/// template comes from the theme style selected in the static constructor.
	/// </summary>
	public class BrandedWindow : CustomWindow
	{
		static BrandedWindow()
		{
			// Makes WPF use the theme style keyed by BrandedWindow, which must supply the PART_
			// elements read in OnApplyTemplate.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(BrandedWindow), new FrameworkPropertyMetadata(typeof(BrandedWindow)));
		}

		/// <summary>
		/// Null when the template has no PART_maximizedBorder, so OnSizeChanged checks it before
		/// use.
		/// </summary>
		private Border _maximizedBorder;
		private FrameworkElement _ribbonOverlay;
		private FrameworkElement _ribbonContent;

		/// <summary>
		/// If RibbonText is null when the template is applied, no ribbon layout hook is attached.
		/// </summary>
		public static readonly DependencyProperty RibbonTextProperty =
			DependencyProperty.Register("RibbonText", typeof(string), typeof(BrandedWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(RibbonTextChanged)));

		/// <summary>
		/// Brush for the window border when the window does not have focus
		/// </summary>
		public static readonly DependencyProperty InactiveBorderBrushProperty =
			DependencyProperty.Register("InactiveBorderBrush", typeof(Brush), typeof(BrandedWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(InactiveBorderBrushChanged)));

		/// <summary>
		/// Dependency Property for IsHeaderSmall.
		/// </summary>
		public static readonly DependencyProperty IsHeaderSmallProperty =
			DependencyProperty.Register("IsHeaderSmall", typeof(bool), typeof(BrandedWindow), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(IsHeaderSmallChanged)));

		/// <summary>
		/// Dependency Property for IsHeaderInWindowBorderProperty. This places the header in the client area instead of the window border.
		/// </summary>
		public static readonly DependencyProperty IsHeaderInWindowBorderProperty =
			DependencyProperty.Register("IsHeaderInWindowBorder", typeof(bool), typeof(BrandedWindow), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(IsHeaderInWindowBorderChanged)));

		/// <summary>
		/// Dependency Property for HeaderBorderThicknessProperty.
		/// </summary> 
		public static readonly DependencyProperty HeaderBorderThicknessProperty =
			DependencyProperty.Register("HeaderBorderThickness", typeof(Thickness), typeof(BrandedWindow), new FrameworkPropertyMetadata(new Thickness(0), FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(HeaderBorderThicknessChanged)));

		/// <summary>
		/// Dependency Property for the HeaderOutlineBrush.
		/// </summary>
		public static readonly DependencyProperty HeaderBorderBrushProperty =
			DependencyProperty.Register("HeaderBorderBrush", typeof(Brush), typeof(BrandedWindow), new FrameworkPropertyMetadata(Brushes.Gray, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(HeaderBorderBrushChanged)));

		/// <summary>
		/// Dependency Property for the Header Foreground.
		/// </summary>
		public static readonly DependencyProperty HeaderForegroundProperty =
			DependencyProperty.Register("HeaderForeground", typeof(Brush), typeof(BrandedWindow), new FrameworkPropertyMetadata(Brushes.Gray, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(HeaderForegroundChanged)));

		/// <summary>
		/// Dependency Property for the Header Background.
		/// </summary>
		public static readonly DependencyProperty HeaderBackgroundProperty =
			DependencyProperty.Register("HeaderBackground", typeof(Brush), typeof(BrandedWindow), new FrameworkPropertyMetadata(Brushes.Gray, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(HeaderBackgroundChanged)));

		/// <summary>
		/// Dependency Property for the Header Opacity.
		/// </summary>
		public static readonly DependencyProperty HeaderOpacityProperty =
			DependencyProperty.Register("HeaderOpacity", typeof(double), typeof(BrandedWindow), new FrameworkPropertyMetadata(1d, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(HeaderOpacityChanged)));

		/// <summary>
		/// Dependency Property for the Header Title.
		/// </summary>
		public static readonly DependencyProperty HeaderTitleProperty =
			DependencyProperty.Register("HeaderTitle", typeof(String), typeof(BrandedWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(HeaderTitleChanged)));

		/// <summary>
		/// Dependency Property for the Header Image.
		/// </summary>
		public static readonly DependencyProperty HeaderImageProperty =
			DependencyProperty.Register("HeaderImage", typeof(ImageSource), typeof(BrandedWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(HeaderImageChanged)));

		/// <summary>
		/// Dependency Property for the Header.
		/// </summary>
		public static readonly DependencyProperty HeaderProperty =
			DependencyProperty.Register("Header", typeof(FrameworkElement), typeof(BrandedWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(HeaderChanged)));

		/// <summary>
		/// Dependency Property for the Background content.
		/// </summary>
		public static readonly DependencyProperty BackgroundContentProperty =
			DependencyProperty.Register("BackgroundContent", typeof(FrameworkElement), typeof(BrandedWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(BackgroundContentChanged)));

		/// <summary>
		/// Dependency Property for the Header Shadow Visible property. This property is to allow hiding or
		/// showing the shadows on the header.
		/// </summary>
		public static readonly DependencyProperty IsHeaderShadowVisibleProperty =
			DependencyProperty.Register("IsHeaderShadowVisible", typeof(bool), typeof(BrandedWindow), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(IsHeaderShadowVisibleChanged)));

		/// <summary>
		/// Dependency Property for IsIxdefenLogoVisible.
		/// </summary>
		public static readonly DependencyProperty IsIxdefenLogoVisibleProperty =
			DependencyProperty.Register("IsIxdefenLogoVisible", typeof(bool), typeof(BrandedWindow), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(IsIxdefenLogoVisibleChanged)));

		public BrandedWindow()
		{
		}

		public override void OnApplyTemplate()
		{
			// Base template handling runs before this template's named parts are looked up.
			base.OnApplyTemplate();

			_maximizedBorder = GetTemplateChild("PART_maximizedBorder") as Border;
			CustomWindowHeaderElement = GetTemplateChild("PART_windowHeader") as FrameworkElement;
			// RibbonText is checked only here, so setting it after the template is applied does
			// not attach the ribbon layout.
			if (RibbonText != null)
			{
				InitializeRibbonOverlay();
			}
			// This part is optional. Without it there is simply no logo click handling.
			Button visitIxdefenWebButton = GetTemplateChild("PART_VisitIxdefenWeb") as Button;
			if (visitIxdefenWebButton != null)
			{
				visitIxdefenWebButton.Click += IxdefenButton_Click;
			}
		}

		/// <summary>
		/// Requires both ribbonOverlay and ribbonContent in the template. If ribbonContent is
		/// missing, the subscription below throws.
		/// </summary>
		private void InitializeRibbonOverlay()
		{
			_ribbonOverlay = GetTemplateChild("ribbonOverlay") as FrameworkElement;
			_ribbonContent = GetTemplateChild("ribbonContent") as FrameworkElement;
			// Layout reruns on every size change of the content, such as new text or a new font,
			// so the banner follows its content.
			_ribbonContent.SizeChanged += (sender, e) => LayoutRibbonOverlay();
		}

		private void LayoutRibbonOverlay()
		{
			//	+-------------------------+
			//	|\                       /|		
			//	| \                     / |		
			//	|  \        a          /  |		
			//	|   \                 /   |
			//	| e  \---------------/  e |
			//	|    |               |    |
			//	|    |               |    |
			//	|    | ribbonContent |    |
			//	|    |               |    |
			//	| e  /---------------\  e |
			//	|   /                 \   |
			//	|  /                   \  |
			//	| /                     \ |
			//	|/                       \|
			//	+-------------------------+
			//
			// contentWidth = ribbonContent.ActualWidth
			// e = contentHeight = ribbonContent.ActualHeight
			// a = overlayWidth = e + contentWidth + e
			//

			double contentWidth = _ribbonContent.ActualWidth;
			double contentHeight = _ribbonContent.ActualHeight;
			// For content 100 wide and 20 high, the overlay is 20 + 100 + 20 = 140 wide.
			double overlayWidth = contentHeight + contentWidth + contentHeight;
			_ribbonOverlay.Width = overlayWidth;

			// The rotation pivots on the overlay's bottom-left corner, not its centre.
			_ribbonOverlay.RenderTransformOrigin = new Point(0, 1);

			TransformGroup transformGroup = new TransformGroup();
			// The group applies its children in order, so the shift below acts along the screen's
			// vertical axis after rotating.
			transformGroup.Children.Add(new RotateTransform(-45));
			// For the 100 by 20 example, the downward shift is 100/√2 + 20·√2 − 20 ≈ 70.7 + 28.3 −
			// 20 = 79.0.
			transformGroup.Children.Add(new TranslateTransform(0, contentWidth / Math.Sqrt(2) + contentHeight * Math.Sqrt(2) - contentHeight));

			_ribbonOverlay.RenderTransform = transformGroup;
		}

		#region Properties

		public string RibbonText
		{
			get { return (string)GetValue(RibbonTextProperty); }
			set { SetValue(RibbonTextProperty, value); }
		}

		private static void RibbonTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		private void IxdefenButton_Click(object sender, RoutedEventArgs e)
		{
			// Any launch failure is caught and ignored, so a click on the logo cannot throw out of
			// this handler.
			try
			{
				// Opens the address through the shell. The returned process can be null when an
				// existing process takes the request.
				Process proc = Process.Start("http://www.vendor-site.example");
				if (proc != null)
				{
					// Releases only the process handle; the launched browser keeps running.
					proc.Dispose();
				}
			}
			catch
			{

			}
		}

		#endregion

		#region Override Methods

		protected override void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Base handling always runs, whatever the early return below decides.
			base.OnSizeChanged(sender, e);
			// check to see if the windows width has been set.  If it has there is no need to compute
			// the width.
			if (MaxWidth != Double.PositiveInfinity)
				return;
			// Null when the template lacks PART_maximizedBorder; no padding is applied then.
			if (_maximizedBorder != null)
			{
				if (IsMaximized)
				{
					// When maximized, each side gets twice the system fixed frame border. A 3 × 3
					// frame border gives a Thickness of 6 on all four sides.
					System.Drawing.Size fixedFrameBorder = System.Windows.Forms.SystemInformation.FixedFrameBorderSize;
					double width = fixedFrameBorder.Width * 2;
					double height = fixedFrameBorder.Height * 2;
					_maximizedBorder.BorderThickness = new Thickness(width, height, width, height);
				}
				else
				{
					// A restored window drops the padding again, so the content fills the frame.
					_maximizedBorder.BorderThickness = new Thickness(0);
				}
			}
		}

		#endregion

		/// <summary>
		/// Brush for the window border when the window does not have focus.
		/// </summary>
		public Brush InactiveBorderBrush
		{
			get { return (Brush)GetValue(InactiveBorderBrushProperty); }
			set { SetValue(InactiveBorderBrushProperty, value); }
		}
		private static void InactiveBorderBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Determines if the header should be a shorter height.
		/// </summary>
		[Bindable(true), Category("Appearance")]
		public bool IsHeaderSmall
		{
			get { return (bool)GetValue(IsHeaderSmallProperty); }
			set { SetValue(IsHeaderSmallProperty, value); }
		}

		private static void IsHeaderSmallChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Determines if the branding header should be placed in the window border area or the window client area.
		/// A branding header in the window border area will have a border around the header region.
		/// </summary>
		[Bindable(true), Category("Appearance")]
		public bool IsHeaderInWindowBorder
		{
			get { return (bool)GetValue(IsHeaderInWindowBorderProperty); }
			set { SetValue(IsHeaderInWindowBorderProperty, value); }
		}
		private static void IsHeaderInWindowBorderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Gets or sets the border thickness of the  outside border of the CustomWindowHeader
		/// </summary>
		[Bindable(true), Category("Appearance")]
		public Thickness HeaderBorderThickness
		{
			get { return (Thickness)GetValue(HeaderBorderThicknessProperty); }
			set { SetValue(HeaderBorderThicknessProperty, value); }
		}
		private static void HeaderBorderThicknessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Gets or sets the Brush for the outer border of the BrandedWindow.
		/// </summary>
		[Bindable(true), Category("Appearance")]
		public Brush HeaderBorderBrush
		{
			get { return (Brush)GetValue(HeaderBorderBrushProperty); }
			set { SetValue(HeaderBorderBrushProperty, value); }
		}
		private static void HeaderBorderBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Gets or sets the header foreground.
		/// </summary>
		[Bindable(true), Category("Appearance")]
		public Brush HeaderForeground
		{
			get { return (Brush)GetValue(HeaderForegroundProperty); }
			set { SetValue(HeaderForegroundProperty, value); }
		}
		private static void HeaderForegroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Gets or sets the header background.
		/// </summary>
		[Bindable(true), Category("Appearance")]
		public Brush HeaderBackground
		{
			get { return (Brush)GetValue(HeaderBackgroundProperty); }
			set { SetValue(HeaderBackgroundProperty, value); }
		}
		private static void HeaderBackgroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Gets or sets the header's opacity.
		/// </summary>
		[Bindable(true), Category("Appearance")]
		public double HeaderOpacity
		{
			get { return (double)GetValue(HeaderOpacityProperty); }
			set { SetValue(HeaderOpacityProperty, value); }
		}
		private static void HeaderOpacityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Gets or sets the header title.
		/// </summary>
		[Bindable(true)]
		public String HeaderTitle
		{
			get { return (String)GetValue(HeaderTitleProperty); }
			set { SetValue(HeaderTitleProperty, value); }
		}
		private static void HeaderTitleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Gets or sets the image displayed in the custom header.
		/// </summary>
		[Bindable(true)]
		public ImageSource HeaderImage
		{
			get { return (ImageSource)GetValue(HeaderImageProperty); }
			set { SetValue(HeaderImageProperty, value); }
		}
		private static void HeaderImageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{

		}

		/// <summary>
		/// Gets or sets the Header.
		/// </summary>
		public FrameworkElement Header
		{
			get { return (FrameworkElement)GetValue(HeaderProperty); }
			set { SetValue(HeaderProperty, value); }
		}
		private static void HeaderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{

		}
		/// <summary>
		/// Gets or sets the background content.
		/// </summary>
		public FrameworkElement BackgroundContent
		{
			get { return (FrameworkElement)GetValue(BackgroundContentProperty); }
			set { SetValue(BackgroundContentProperty, value); }
		}
		private static void BackgroundContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{

		}

		/// <summary>
		/// Gets or sets the header shadow's visibility.
		/// </summary>
		public bool IsHeaderShadowVisible
		{
			get { return (bool)GetValue(IsHeaderShadowVisibleProperty); }
			set { SetValue(IsHeaderShadowVisibleProperty, value); }
		}
		private static void IsHeaderShadowVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{

		}

		/// <summary>
		/// Determines if the logo should be present in the Ribbon Overlay of this Window
		/// </summary>
		public bool IsIxdefenLogoVisible
		{
			get { return (bool)GetValue(IsIxdefenLogoVisibleProperty); }
			set { SetValue(IsIxdefenLogoVisibleProperty, value); }
		}
		private static void IsIxdefenLogoVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{

		}
	}
}
