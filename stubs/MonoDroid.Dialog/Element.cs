// Stands in for the MonoDroid.Dialog library (the app's customised copy): the element tree
// (Element, Section, RootElement, Group, RadioGroup) that a DialogActivity shows as list rows.
using System;
using System.Collections;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace MonoDroid.Dialog
{
	public abstract class Element : Java.Lang.Object
	{
		bool enabled;

		// the row view this element gave last (the list hands it back as convertView)
		internal View RowView;

		public Element(string caption)
		{
			Caption = caption;
			Enabled = true;
		}

		public Element(string caption, int layoutId) : this(caption)
		{
			LayoutId = layoutId;
		}

		public string Caption { get; set; }
		public Element Parent { get; set; }
		public Action Click { get; set; }
		public int LayoutId { get; protected set; }
		public string Tag2 { get; set; }

		public bool Enabled
		{
			get { return enabled; }
			set
			{
				enabled = value;
				ShowEnabled();
			}
		}

		// the element's widgets follow Enabled
		internal virtual void ShowEnabled()
		{
		}

		// the activity showing the nearest RootElement above this element
		public Context GetContext()
		{
			for (Element e = this; e != null; e = e.Parent)
			{
				RootElement r = e as RootElement;
				if (r != null && r.Context != null)
				{
					return r.Context;
				}
			}
			return null;
		}

		public virtual View GetView(Context context, View convertView, ViewGroup parent)
		{
			TextView tv = convertView as TextView ?? new TextView(context);
			tv.Text = Caption;
			return tv;
		}

		public virtual string Summary()
		{
			return "";
		}

		// a tap on the element's row: its Click, else whatever its own row view listens to
		public virtual void Selected()
		{
			if (Click != null)
			{
				Click();
				return;
			}
			if (RowView == null || RowView.PerformClick())
			{
				return;
			}
			TextView tv = Rows.FirstTextView(RowView);
			if (tv != null)
			{
				tv.PerformClick();
			}
		}

		// the screen to refresh after a value changed
		protected void Refresh()
		{
			DialogActivity a = GetContext() as DialogActivity;
			if (a != null)
			{
				a.ReloadData();
			}
		}
	}

	public class Section : Element, IEnumerable<Element>
	{
		public List<Element> Elements = new List<Element>();

		public Section() : base("")
		{
		}

		public Section(string caption) : base(caption)
		{
		}

		public bool Hidden { get; set; }

		public void Add(Element element)
		{
			if (element == null)
			{
				return;
			}
			element.Parent = this;
			Elements.Add(element);
		}

		public void Remove(Element element)
		{
			Elements.Remove(element);
		}

		// the section's header row
		public override View GetView(Context context, View convertView, ViewGroup parent)
		{
			TextView tv = convertView as TextView ?? new TextView(context);
			tv.Text = Caption ?? "";
			tv.SetTypeface(null, TypefaceStyle.Bold);
			tv.SetTextColor(Color.Black);
			tv.SetBackgroundColor(Color.LightGray);
			tv.SetPadding(10, 4, 10, 4);
			return tv;
		}

		public IEnumerator<Element> GetEnumerator()
		{
			return Elements.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return Elements.GetEnumerator();
		}
	}

	public class Group
	{
		public string Key;

		public Group(string key)
		{
			Key = key;
		}
	}

	public class RadioGroup : Group
	{
		internal RootElement Root;

		public RadioGroup(string key, int selected) : base(key)
		{
			Selected = selected;
		}

		public int Selected { get; set; }

		// the caption of the chosen radio element
		public string SelectedValue
		{
			get
			{
				RadioElement r = Root == null ? null : Root.RadioAt(Selected);
				return r == null ? "" : r.Caption;
			}
		}
	}

	public class RootElement : Element, IEnumerable<Section>
	{
		static readonly Dictionary<int, RootElement> shown = new Dictionary<int, RootElement>();
		static int lastKey;
		internal const string Extra = "MonoDroid.Dialog.Root";

		internal Context Context;
		TextView valueView;

		public RootElement(string caption) : base(caption)
		{
			Sections = new List<Section>();
		}

		public RootElement(string caption, Group group) : this(caption)
		{
			Group = group;
			RadioGroup radio = group as RadioGroup;
			if (radio != null)
			{
				radio.Root = this;
			}
		}

		public List<Section> Sections { get; private set; }
		public Group Group { get; set; }

		public int RadioSelected
		{
			get
			{
				RadioGroup radio = Group as RadioGroup;
				return radio == null ? -1 : radio.Selected;
			}
			set
			{
				RadioGroup radio = Group as RadioGroup;
				if (radio != null)
				{
					radio.Selected = value;
				}
			}
		}

		public void Add(Section section)
		{
			if (section == null)
			{
				return;
			}
			section.Parent = this;
			Sections.Add(section);
		}

		// links parents (the app also adds through Elements.Add) and numbers the radio elements
		internal void Prepare(Context context)
		{
			Context = context;
			int radio = 0;
			foreach (Section s in Sections)
			{
				s.Parent = this;
				foreach (Element e in s.Elements)
				{
					e.Parent = s;
					RadioElement r = e as RadioElement;
					if (r != null)
					{
						r.RadioIdx = radio++;
					}
				}
			}
		}

		internal RadioElement RadioAt(int idx)
		{
			Prepare(Context);
			foreach (Section s in Sections)
			{
				foreach (Element e in s.Elements)
				{
					RadioElement r = e as RadioElement;
					if (r != null && r.RadioIdx == idx)
					{
						return r;
					}
				}
			}
			return null;
		}

		// a radio group of plain radio elements is chosen in a dialog; anything else opens a screen
		bool IsChoice
		{
			get
			{
				if (!(Group is RadioGroup))
				{
					return false;
				}
				foreach (Section s in Sections)
				{
					foreach (Element e in s.Elements)
					{
						if (e.GetType() != typeof(RadioElement))
						{
							return false;
						}
					}
				}
				return true;
			}
		}

		public override string Summary()
		{
			return Group is RadioGroup ? ((RadioGroup)Group).SelectedValue : "";
		}

		public override View GetView(Context context, View convertView, ViewGroup parent)
		{
			TextView caption;
			View row = Rows.Row(context, convertView, out caption, out valueView);
			caption.Text = Caption;
			valueView.Text = Summary() + " >";
			return row;
		}

		public override void Selected()
		{
			Context ctx = Parent == null ? Context : Parent.GetContext();
			if (ctx == null)
			{
				return;
			}
			if (IsChoice)
			{
				Prepare(Context ?? ctx);
				List<string> items = new List<string>();
				foreach (Section s in Sections)
				{
					foreach (Element e in s.Elements)
					{
						items.Add(e.Caption);
					}
				}
				AlertDialog dialog = null;
				AlertDialog.Builder b = new AlertDialog.Builder(ctx);
				b.SetTitle(Caption);
				b.SetSingleChoiceItems(items.ToArray(), RadioSelected, (s, e) =>
				{
					RadioSelected = e.Which;
					if (valueView != null)
					{
						valueView.Text = Summary() + " >";
					}
					dialog.Dismiss();
				});
				b.SetNegativeButton("Cancel", (s, e) => { });
				dialog = b.Create();
				dialog.Show();
				return;
			}
			int key;
			lock (shown)
			{
				key = ++lastKey;
				shown[key] = this;
			}
			Intent intent = new Intent(ctx, typeof(DialogActivity));
			intent.PutExtra(Extra, key);
			ctx.StartActivity(intent);
		}

		internal static RootElement Shown(int key)
		{
			lock (shown)
			{
				RootElement r;
				return shown.TryGetValue(key, out r) ? r : null;
			}
		}

		public IEnumerator<Section> GetEnumerator()
		{
			return Sections.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return Sections.GetEnumerator();
		}
	}
}
