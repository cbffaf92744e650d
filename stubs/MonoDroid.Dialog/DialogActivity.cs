// Stands in for the MonoDroid.Dialog library (the app's customised copy): DialogActivity, a
// ListActivity whose rows are its Root's section headers and elements. Its screen is built in code:
//   tinter (LinearLayout): header (TextView, the title), inBtns (LinearLayout) holding the hidden
//   Buttons buttonCancel, buttonDel, btnTopAdd, ok, contactSave, buttonOk; then the ListView
//   (@android:id/list). The ids are the app's, found by name (Resources.GetIdentifier).
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace MonoDroid.Dialog
{
	[Activity(Label = "")]
	public class DialogActivity : ListActivity
	{
		ListView list;
		TextView header;
		DialogAdapter adapter;
		int dividerHeight = -1;
		int savedPosition;

		public RootElement Root { get; set; }
		public string Caption { get; set; }

		public int DividerHeight
		{
			get { return dividerHeight; }
			set
			{
				dividerHeight = value;
				if (list != null && value >= 0)
				{
					list.DividerHeight = value;
				}
			}
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			if (Root == null && Intent != null)
			{
				Root = RootElement.Shown(Intent.GetIntExtra(RootElement.Extra, 0));
			}
			SetContentView(MakeLayout());
			ReloadData();
		}

		protected override void OnResume()
		{
			base.OnResume();
			if (adapter != null)
			{
				adapter.NotifyDataSetChanged();
			}
		}

		View MakeLayout()
		{
			LinearLayout main = new LinearLayout(this);
			main.Orientation = Orientation.Vertical;
			main.SetBackgroundColor(Color.White);

			LinearLayout tinter = new LinearLayout(this);
			tinter.Orientation = Orientation.Vertical;
			tinter.SetBackgroundColor(Color.DarkGray);
			Rows.SetId(tinter, this, "tinter");

			header = new TextView(this);
			Rows.SetId(header, this, "header");
			header.Gravity = GravityFlags.Center;
			header.SetTextColor(Color.White);
			header.SetTypeface(null, TypefaceStyle.Bold);
			header.SetTextSize(ComplexUnitType.Sp, 20);
			header.SetPadding(10, 10, 10, 10);
			tinter.AddView(header, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));

			LinearLayout inBtns = new LinearLayout(this);
			inBtns.Orientation = Orientation.Horizontal;
			Rows.SetId(inBtns, this, "inBtns");
			inBtns.AddView(HiddenButton("buttonCancel", "Cancel"));
			inBtns.AddView(HiddenButton("buttonDel", "Delete"));
			inBtns.AddView(HiddenButton("btnTopAdd", "Add"));
			inBtns.AddView(HiddenButton("ok", "OK"));
			inBtns.AddView(HiddenButton("contactSave", "Save"));
			inBtns.AddView(HiddenButton("buttonOk", "Save"));
			tinter.AddView(inBtns, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
			main.AddView(tinter, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));

			list = new ListView(this);
			list.Id = Android.Resource.Id.List;
			if (dividerHeight >= 0)
			{
				list.DividerHeight = dividerHeight;
			}
			list.ItemClick += (s, e) =>
			{
				Element el = adapter == null ? null : adapter.ElementAt(e.Position);
				if (el != null)
				{
					el.Selected();
				}
			};
			main.AddView(list, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 1));
			return main;
		}

		// a button the screens show when they use it; its background is a GradientDrawable (helper.ButtonColor)
		Button HiddenButton(string id, string text)
		{
			Button b = new Button(this);
			Rows.SetId(b, this, id);
			b.Text = text;
			GradientDrawable bg = new GradientDrawable();
			bg.SetColor(Color.LightGray.ToArgb());
			bg.SetCornerRadius(8);
			b.Background = bg;
			b.Visibility = ViewStates.Gone;
			return b;
		}

		public void ReloadData()
		{
			if (list == null)
			{
				return;
			}
			string title = !string.IsNullOrEmpty(Caption) ? Caption : (Root == null ? null : Root.Caption);
			header.Text = title ?? "";
			if (!string.IsNullOrEmpty(title))
			{
				Title = title;
			}
			if (Root != null)
			{
				Root.Prepare(this);
			}
			if (adapter == null)
			{
				adapter = new DialogAdapter(this);
				list.Adapter = adapter;
			}
			adapter.Reload(Root);
		}

		public void Saveposition()
		{
			if (list != null)
			{
				savedPosition = list.FirstVisiblePosition;
			}
		}

		public void Restoreposition()
		{
			if (list != null)
			{
				list.SetSelection(savedPosition);
			}
		}
	}

	// one row per shown section header and per element
	internal class DialogAdapter : BaseAdapter
	{
		readonly Context context;
		readonly List<Element> rows = new List<Element>();
		RootElement root;

		public DialogAdapter(Context context)
		{
			this.context = context;
		}

		public void Reload(RootElement root)
		{
			this.root = root;
			NotifyDataSetChanged();
		}

		public Element ElementAt(int position)
		{
			if (position < 0 || position >= rows.Count || rows[position] is Section)
			{
				return null;
			}
			return rows[position];
		}

		// counted from the Root when the list asks, as the library does: elements added after the screen is built show
		public override int Count
		{
			get
			{
				rows.Clear();
				if (root != null)
				{
					foreach (Section s in root.Sections)
					{
						if (!s.Hidden && !string.IsNullOrEmpty(s.Caption))
						{
							rows.Add(s);
						}
						rows.AddRange(s.Elements);
					}
				}
				return rows.Count;
			}
		}

		/// <summary>
		/// GetItem gives null for every position in this stub, while the library's DialogAdapter
		/// returns the section or element shown at that position.
		/// </summary>
		public override Java.Lang.Object GetItem(int position)
		{
			return null;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		// a section header is not a choice
		public override bool IsEnabled(int position)
		{
			return position >= 0 && position < rows.Count && !(rows[position] is Section);
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			Element e = rows[position];
			View v = e.GetView(context, e.RowView, parent);
			e.RowView = v;
			return v;
		}
	}
}
