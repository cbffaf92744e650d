// Stands in for ZXing.Net.Mobile's Android BarcodeWriter: ZXing.Net encodes, BitmapRenderer draws the
// matrix into an Android.Graphics.Bitmap.
using Android.Graphics;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing.Mobile
{
	public class BarcodeWriter : BarcodeWriter<Bitmap>
	{
		public BarcodeWriter()
		{
			Renderer = new BitmapRenderer();
		}
	}

	public class BitmapRenderer : IBarcodeRenderer<Bitmap>
	{
		public BitmapRenderer()
		{
			Foreground = Color.Black;
			Background = Color.White;
		}

		public Color Foreground { get; set; }
		public Color Background { get; set; }

		public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content)
		{
			return Render(matrix, format, content, null);
		}

		public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
		{
			int width = matrix.Width;
			int height = matrix.Height;
			int fore = Foreground.ToArgb();
			int back = Background.ToArgb();
			int[] pixels = new int[width * height];
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					pixels[y * width + x] = matrix[x, y] ? fore : back;
				}
			}
			Bitmap bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
			bitmap.SetPixels(pixels, 0, width, 0, 0, width, height);
			return bitmap;
		}
	}
}
