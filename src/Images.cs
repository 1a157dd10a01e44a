using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TeltaLix
{
	public static class Images
	{
		public static ImageSource StatusError()
		{
			return GetImageSource("StatusError.png");
		}

		public static ImageSource StatusInformation()
		{
			return GetImageSource("StatusInformation.png");
		}

		public static ImageSource StatusOK()
		{
			return GetImageSource("StatusOK.png");
		}

		public static ImageSource StatusUnknown()
		{
			return GetImageSource("StatusUnknown.png");
		}

		public static ImageSource StatusWarning()
		{
			return GetImageSource("StatusWarning.png");
		}

		private static ImageSource GetImageSource(string resourceName)
		{
			// Relative pack URI into the TeltaLix assembly, so each PNG must be compiled as a
			// Resource there. Every call creates a new BitmapImage.
			return new BitmapImage(new Uri("/TeltaLix;Component/Resources/" + resourceName, UriKind.Relative));
		}
	}
}
