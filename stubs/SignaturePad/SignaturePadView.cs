// Stands in for Xamarin's SignaturePad control (SignaturePad.SignaturePadView, a RelativeLayout):
// it records the strokes drawn on it (touches: the phone's `tap` leaves a dot; or LoadPoints, strokes
// separated by System.Drawing.PointF.Empty, for tests) and renders them into a real Bitmap.
using System;
using System.Collections.Generic;
using System.Drawing;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Bitmap = Android.Graphics.Bitmap;
using Color = Android.Graphics.Color;

namespace SignaturePad
{
	public class SignaturePadView : RelativeLayout
	{
		readonly List<List<PointF>> strokes = new List<List<PointF>>();
		List<PointF> current;
		Color backgroundColor = Color.White;

		public SignaturePadView(Context context) : base(context)
		{
			Initialize();
		}

		public SignaturePadView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		public SignaturePadView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize();
		}

		public TextView Caption { get; private set; }
		public TextView SignaturePrompt { get; private set; }
		public ImageView BackgroundImageView { get; private set; }
		public Color StrokeColor { get; set; }
		public float StrokeWidth { get; set; }

		public Color BackgroundColor
		{
			get { return backgroundColor; }
			set
			{
				backgroundColor = value;
				SetBackgroundColor(value);
			}
		}

		public bool IsBlank
		{
			get { return strokes.TrueForAll(s => s.Count == 0); }
		}

		void Initialize()
		{
			StrokeColor = Color.Black;
			StrokeWidth = 2f;
			BackgroundImageView = new ImageView(Context);
			AddView(BackgroundImageView);
			Caption = new TextView(Context);
			AddView(Caption);
			SignaturePrompt = new TextView(Context);
			SignaturePrompt.Text = "X";
			AddView(SignaturePrompt);
			Touch += (s, e) => { e.Handled = OnTouch(e.Event); };
		}

		void Clear()
		{
			strokes.Clear();
			current = null;
		}

		// draws the given strokes (PointF.Empty ends a stroke), replacing what was drawn
		public void LoadPoints(PointF[] loadedPoints)
		{
			Clear();
			if (loadedPoints == null)
			{
				return;
			}
			List<PointF> stroke = new List<PointF>();
			foreach (PointF p in loadedPoints)
			{
				if (p.IsEmpty)
				{
					if (stroke.Count > 0)
					{
						strokes.Add(stroke);
					}
					stroke = new List<PointF>();
				}
				else
				{
					stroke.Add(p);
				}
			}
			if (stroke.Count > 0)
			{
				strokes.Add(stroke);
			}
		}

		// a finger on the pad: down starts a stroke, moves extend it (a tap leaves a dot)
		bool OnTouch(MotionEvent e)
		{
			PointF p = new PointF(e.GetX(), e.GetY());
			switch (e.Action)
			{
				// A touch only records the point in this stub and never redraws the view, unlike
				// the real SignaturePad control, which shows the ink on screen as the finger
				// moves.
				case MotionEventActions.Down:
					current = new List<PointF> { p };
					strokes.Add(current);
					return true;
				case MotionEventActions.Move:
				case MotionEventActions.Up:
					if (current != null)
					{
						current.Add(p);
					}
					if (e.Action == MotionEventActions.Up)
					{
						current = null;
					}
					return true;
			}
			return false;
		}

		// the strokes drawn in strokeColor on fillColor, the size of the view (at least 300x150 while it has
		// no size) or of the signature when cropped
		public Bitmap GetImage(Color strokeColor, Color fillColor, bool shouldCrop, bool keepAspectRatio)
		{
			float minX = float.MaxValue, minY = float.MaxValue, maxX = 0, maxY = 0;
			foreach (List<PointF> s in strokes)
			{
				foreach (PointF p in s)
				{
					minX = Math.Min(minX, p.X);
					minY = Math.Min(minY, p.Y);
					maxX = Math.Max(maxX, p.X);
					maxY = Math.Max(maxY, p.Y);
				}
			}
			if (IsBlank)
			{
				minX = minY = 0;
			}
			int pad = (int)Math.Ceiling(StrokeWidth) + 2;
			int width = Width > 0 ? Width : Math.Max((int)maxX + pad, 300);
			int height = Height > 0 ? Height : Math.Max((int)maxY + pad, 150);
			float offX = 0, offY = 0;
			if (shouldCrop && !IsBlank)
			{
				offX = Math.Max(0, minX - pad);
				offY = Math.Max(0, minY - pad);
				width = (int)(maxX - offX) + pad + 1;
				height = (int)(maxY - offY) + pad + 1;
			}
			width = Math.Max(width, 1);
			height = Math.Max(height, 1);

			int[] pixels = new int[width * height];
			int fill = fillColor.ToArgb();
			int ink = strokeColor.ToArgb();
			for (int i = 0; i < pixels.Length; i++)
			{
				pixels[i] = fill;
			}
			float r = Math.Max(StrokeWidth / 2f, 1f);
			foreach (List<PointF> s in strokes)
			{
				for (int i = 0; i < s.Count; i++)
				{
					PointF a = s[i];
					PointF b = i + 1 < s.Count ? s[i + 1] : a;
					float len = (float)Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
					int steps = Math.Max(1, (int)Math.Ceiling(len));
					for (int k = 0; k <= steps; k++)
					{
						float x = a.X + (b.X - a.X) * k / steps - offX;
						float y = a.Y + (b.Y - a.Y) * k / steps - offY;
						Dot(pixels, width, height, x, y, r, ink);
					}
				}
			}
			Bitmap bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
			bitmap.SetPixels(pixels, 0, width, 0, 0, width, height);
			return bitmap;
		}

		static void Dot(int[] pixels, int width, int height, float cx, float cy, float r, int ink)
		{
			for (int y = (int)Math.Floor(cy - r); y <= (int)Math.Ceiling(cy + r); y++)
			{
				for (int x = (int)Math.Floor(cx - r); x <= (int)Math.Ceiling(cx + r); x++)
				{
					if (x >= 0 && y >= 0 && x < width && y < height && (x - cx) * (x - cx) + (y - cy) * (y - cy) <= r * r + 0.5f)
					{
						pixels[y * width + x] = ink;
					}
				}
			}
		}
	}
}
