using System.Drawing;
using System.Drawing.Drawing2D;

namespace AlbeZo.WelteDor.Engine.Factories
{
	/// <summary>
	/// Draws the banners at the top of the Manager's screens: a light gradient with an icon, a bold
	/// title and a subtitle.
	/// </summary>
	public static class BannerFactory
	{
		/// <summary>
		/// Where the icon and the text go.
		/// </summary>
		public enum BannerStyle
		{
			/// <summary>
			/// Text at the left, the icon at the right edge.
			/// </summary>
			RightSide,
			/// <summary>
			/// The icon in the middle, the text just right of it.
			/// </summary>
			CenterImageRightText
		}

		/// <summary>
		/// Returns a new banner image of the given size.
		/// </summary>
		public static Image CreateBanner(int width, int height, BannerStyle style, Image icon, string title, string subtitle)
		{
			Bitmap banner = new Bitmap(width, height);
			using (Graphics graphics = Graphics.FromImage(banner))
			using (LinearGradientBrush background = new LinearGradientBrush(new Rectangle(0, 0, width, height), Color.White, Color.LightSteelBlue, LinearGradientMode.Horizontal))
			using (Font titleFont = new Font(FontFamily.GenericSansSerif, 11f, FontStyle.Bold))
			using (Font subtitleFont = new Font(FontFamily.GenericSansSerif, 8.25f))
			{
				graphics.SmoothingMode = SmoothingMode.AntiAlias;
				graphics.FillRectangle(background, 0, 0, width, height);

				int iconTop = (height - icon.Height) / 2;
				int iconLeft;
				int textLeft;
				if (style == BannerStyle.RightSide)
				{
					iconLeft = width - icon.Width - 4;
					textLeft = 8;
				}
				else
				{
					iconLeft = (width - icon.Width) / 2;
					textLeft = iconLeft + icon.Width + 8;
				}

				graphics.DrawImage(icon, iconLeft, iconTop, icon.Width, icon.Height);
				int textTop = (height - titleFont.Height - subtitleFont.Height) / 2;
				graphics.DrawString(title, titleFont, Brushes.Black, textLeft, textTop);
				graphics.DrawString(subtitle, subtitleFont, Brushes.DimGray, textLeft, textTop + titleFont.Height);
			}
			return banner;
		}
	}
}
