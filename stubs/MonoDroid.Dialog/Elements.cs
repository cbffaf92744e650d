// Stands in for the MonoDroid.Dialog library (the app's customised copy): the stock elements,
// each drawn in code as real widgets (TextView, EditText, CheckBox, Button) that feed their values back.
using System;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace MonoDroid.Dialog
{
	// the row views the elements build; the widgets the user works carry the ids of the library's own
	// layouts (dialog_ValueField for an entry's EditText, dialog_BoolField, dialog_Button)
	internal static class Rows
	{
		public static int IdOf(Context context, string name)
		{
			try
			{
				return context.Resources.GetIdentifier(name, "id", context.PackageName);
			}
			catch (Exception)
			{
				return 0;
			}
		}

		public static void SetId(View v, Context context, string name)
		{
			int id = IdOf(context, name);
			if (id != 0)
			{
				v.Id = id;
			}
		}

		// caption on the left, value on the right; convertView is the row this element gave before
		public static View Row(Context context, View convertView, out TextView caption, out TextView value)
		{
			LinearLayout row = convertView as LinearLayout;
			if (row != null && row.ChildCount == 2 && row.GetChildAt(0) is TextView && row.GetChildAt(1) is TextView)
			{
				caption = (TextView)row.GetChildAt(0);
				value = (TextView)row.GetChildAt(1);
				return row;
			}
			row = new LinearLayout(context);
			row.Orientation = Orientation.Horizontal;
			row.SetPadding(10, 8, 10, 8);
			caption = new TextView(context);
			caption.SetTextColor(Color.Black);
			value = new TextView(context);
			value.Gravity = GravityFlags.Right;
			row.AddView(caption, new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1));
			row.AddView(value, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent));
			return row;
		}

		// caption on the left, the widget (an EditText or a CheckBox) on the right
		public static View Holder(Context context, View widget, out TextView caption)
		{
			LinearLayout row = new LinearLayout(context);
			row.Orientation = Orientation.Horizontal;
			row.SetPadding(10, 8, 10, 8);
			caption = new TextView(context);
			caption.SetTextColor(Color.Black);
			row.AddView(caption, new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1));
			row.AddView(widget, new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1));
			return row;
		}

		// the app's entry layout (dialog, entry, MyEntryElement): dialog_LabelField and dialog_ValueField
		public static View Inflate(Context context, int layoutId, out TextView caption, out EditText entry)
		{
			caption = null;
			entry = null;
			try
			{
				View v = LayoutInflater.From(context).Inflate(layoutId, null);
				caption = v.FindViewById(IdOf(context, "dialog_LabelField")) as TextView;
				entry = v.FindViewById(IdOf(context, "dialog_ValueField")) as EditText;
				return caption != null && entry != null ? v : null;
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static TextView FirstTextView(View v)
		{
			if (v is TextView)
			{
				return (TextView)v;
			}
			ViewGroup g = v as ViewGroup;
			if (g == null)
			{
				return null;
			}
			for (int i = 0; i < g.ChildCount; i++)
			{
				TextView t = FirstTextView(g.GetChildAt(i));
				if (t != null)
				{
					return t;
				}
			}
			return null;
		}
	}

	public class StringElement : Element
	{
		string val;
		Color textColor = Color.Black;
		TextView captionView;
		TextView valueView;

		public StringElement(string caption) : base(caption)
		{
		}

		public StringElement(string caption, string value) : base(caption)
		{
			val = value;
		}

		public string Value
		{
			get { return val; }
			set
			{
				val = value;
				if (valueView != null)
				{
					valueView.Text = value ?? "";
				}
			}
		}

		public Color color
		{
			get { return textColor; }
			set { textColor = value; }
		}

		public float FontSize { get; set; }

		public override string Summary()
		{
			return Value ?? "";
		}

		internal override void ShowEnabled()
		{
			if (valueView != null)
			{
				captionView.Enabled = Enabled;
				valueView.Enabled = Enabled;
			}
		}

		public override View GetView(Context context, View convertView, ViewGroup parent)
		{
			View row = Rows.Row(context, convertView, out captionView, out valueView);
			captionView.Text = Caption ?? "";
			captionView.SetTextColor(textColor);
			if (FontSize > 0)
			{
				captionView.SetTextSize(ComplexUnitType.Sp, FontSize);
			}
			valueView.Text = val ?? "";
			ShowEnabled();
			return row;
		}
	}

	public class RadioElement : StringElement
	{
		public string Group;
		internal int RadioIdx = -1;

		public RadioElement(string caption) : base(caption)
		{
		}

		public RadioElement(string caption, string group) : base(caption)
		{
			Group = group;
		}

		RootElement Owner
		{
			get { return Parent == null ? null : Parent.Parent as RootElement; }
		}

		public override View GetView(Context context, View convertView, ViewGroup parent)
		{
			RootElement root = Owner;
			Value = root != null && root.RadioSelected == RadioIdx && RadioIdx >= 0 ? "\u2713" : "";
			return base.GetView(context, convertView, parent);
		}

		public override void Selected()
		{
			RootElement root = Owner;
			if (root != null && RadioIdx >= 0)
			{
				root.RadioSelected = RadioIdx;
			}
			if (Click != null)
			{
				Click();
			}
			Refresh();
		}
	}

	public class ButtonElement : Element
	{
		public ButtonElement(string caption) : base(caption)
		{
		}

		public ButtonElement(string caption, Action tapped) : base(caption)
		{
			Click = tapped;
		}

		public override View GetView(Context context, View convertView, ViewGroup parent)
		{
			Button b = convertView as Button;
			if (b == null)
			{
				b = new Button(context);
				Rows.SetId(b, context, "dialog_Button");
				b.Click += (s, e) => Selected();
			}
			b.Text = Caption;
			b.Enabled = Enabled;
			return b;
		}

		public override void Selected()
		{
			if (Enabled && Click != null)
			{
				Click();
			}
		}
	}

	public class EntryElement : Element
	{
		string val;
		View row;
		TextView label;
		EditText entry;
		Context rowContext;

		public EntryElement(string caption, string value) : base(caption)
		{
			val = value;
		}

		public EntryElement(string caption, string value, int layoutId) : base(caption, layoutId)
		{
			val = value;
		}

		public EntryElement(string caption, string hint, string value) : base(caption)
		{
			Hint = hint;
			val = value;
		}

		public EntryElement(string caption, string hint, string value, bool isPassword, bool enabled) : base(caption)
		{
			Hint = hint;
			val = value;
			Password = isPassword;
			Enabled = enabled;
		}

		public string Value
		{
			get
			{
				return val; // what was typed (TextChanged) or set: an untouched field keeps its null, as the library's does
			}
			set
			{
				val = value;
				if (entry != null && entry.Text != (value ?? ""))
				{
					entry.Text = value ?? "";
				}
			}
		}

		public string Hint { get; set; }
		public bool Password { get; set; }
		public bool Numeric { get; set; }
		public bool NumericDecimal { get; set; }
		public bool EmailAddress { get; set; }
		public bool PhoneNumber { get; set; }
		public Func<View.KeyEventArgs, bool> KeyPress { get; set; }

		public override string Summary()
		{
			return Value;
		}

		// one row per screen, so what is typed stays in it
		public override View GetView(Context context, View convertView, ViewGroup parent)
		{
			if (row == null || rowContext != context)
			{
				rowContext = context;
				row = LayoutId != 0 ? Rows.Inflate(context, LayoutId, out label, out entry) : null;
				if (row == null)
				{
					entry = new EditText(context);
					Rows.SetId(entry, context, "dialog_ValueField");
					row = Rows.Holder(context, entry, out label);
				}
				entry.Text = val ?? "";
				EditText mine = entry;
				mine.TextChanged += (s, e) => { if (entry == mine) val = mine.Text; };
				mine.KeyPress += (s, e) =>
				{
					e.Handled = false;
					if (KeyPress != null)
					{
						KeyPress(e);
					}
				};
			}
			if (Numeric)
			{
				entry.InputType = InputTypes.ClassNumber | (NumericDecimal ? InputTypes.NumberFlagDecimal : 0);
			}
			else if (PhoneNumber)
			{
				entry.InputType = InputTypes.ClassPhone;
			}
			else if (EmailAddress)
			{
				entry.InputType = InputTypes.ClassText | InputTypes.TextVariationEmailAddress;
			}
			else if (Password)
			{
				entry.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
			}
			entry.Hint = Hint ?? "";
			entry.Enabled = Enabled;
			label.Text = Caption ?? "";
			return row;
		}

		internal override void ShowEnabled()
		{
			if (entry != null)
			{
				entry.Enabled = Enabled;
			}
		}

		public override void Selected()
		{
			if (entry != null && Enabled)
			{
				entry.RequestFocus();
			}
		}
	}

	public abstract class BoolElement : Element
	{
		bool val;

		public BoolElement(string caption, bool value) : base(caption)
		{
			val = value;
		}

		public event EventHandler ValueChanged;
		public Action Do { get; set; }
		public string TextOn { get; set; }
		public string TextOff { get; set; }

		public bool Value
		{
			get { return val; }
			set
			{
				if (val == value)
				{
					return;
				}
				val = value;
				Show();
				if (ValueChanged != null)
				{
					ValueChanged(this, EventArgs.Empty);
				}
				if (Do != null)
				{
					Do();
				}
			}
		}

		public override string Summary()
		{
			return val ? (TextOn ?? "On") : (TextOff ?? "Off");
		}

		protected abstract void Show();

		public override void Selected()
		{
			if (Enabled)
			{
				Value = !Value;
			}
		}
	}

	public class BooleanElement : BoolElement
	{
		View row;
		TextView label;
		CheckBox box;
		Context rowContext;

		public BooleanElement(string caption, bool value) : base(caption, value)
		{
		}

		internal override void ShowEnabled()
		{
			if (box != null)
			{
				box.Enabled = Enabled;
			}
		}

		protected override void Show()
		{
			if (box == null)
			{
				return;
			}
			if (box.Checked != Value)
			{
				box.Checked = Value;
			}
			if (TextOn != null || TextOff != null)
			{
				box.Text = Value ? TextOn : TextOff;
			}
		}

		public override View GetView(Context context, View convertView, ViewGroup parent)
		{
			if (row == null || rowContext != context)
			{
				rowContext = context;
				box = new CheckBox(context);
				Rows.SetId(box, context, "dialog_BoolField");
				box.Checked = Value;
				CheckBox mine = box;
				mine.CheckedChange += (s, e) => { if (box == mine) Value = e.IsChecked; };
				row = Rows.Holder(context, box, out label);
			}
			box.Enabled = Enabled;
			Show();
			label.Text = Caption ?? "";
			return row;
		}
	}

	public class CheckboxElement : BooleanElement
	{
		public CheckboxElement(string caption, bool value) : base(caption, value)
		{
		}
	}

	public class DateTimeElement : StringElement
	{
		DateTime dateValue;

		public DateTimeElement(string caption, DateTime date) : base(caption)
		{
			DateValue = date;
		}

		public DateTime DateValue
		{
			get { return dateValue; }
			set
			{
				dateValue = value;
				Value = Format(value);
			}
		}

		protected virtual string Format(DateTime dt)
		{
			return dt.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture);
		}
	}

	public class DateElement : DateTimeElement
	{
		public DateElement(string caption, DateTime date) : base(caption, date)
		{
		}

		protected override string Format(DateTime dt)
		{
			return dt.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
		}

		public override void Selected()
		{
			Context ctx = GetContext();
			if (!Enabled || ctx == null)
			{
				return;
			}
			DateTime d = DateValue;
			DatePickerDialog dialog = new DatePickerDialog(ctx, (s, e) =>
			{
				DateValue = e.Date.Date + DateValue.TimeOfDay;
			}, d.Year, d.Month - 1, d.Day);
			dialog.Show();
		}
	}

	public class TimeElement : DateTimeElement
	{
		public TimeElement(string caption, DateTime date) : base(caption, date)
		{
		}

		public bool bEnabled
		{
			get { return Enabled; }
			set { Enabled = value; }
		}

		protected override string Format(DateTime dt)
		{
			return dt.ToString("HH:mm", CultureInfo.InvariantCulture);
		}

		public override void Selected()
		{
			Context ctx = GetContext();
			if (!Enabled || ctx == null)
			{
				return;
			}
			DateTime d = DateValue;
			TimePickerDialog dialog = new TimePickerDialog(ctx, (s, e) =>
			{
				DateValue = DateValue.Date.AddHours(e.HourOfDay).AddMinutes(e.Minute);
			}, d.Hour, d.Minute, true);
			dialog.Show();
		}
	}

	// a choice from a list; a picker made with local=false also keeps the choice in the app's
	// settings (NSUserDefaults, the shared preferences "MyPreferences") under its caption before
	// ValueSelected, which AvailTime reads back as "Duration"
	public class PickerElement : StringElement
	{
		readonly bool local;

		public PickerElement(string caption, string value, string[] items) : this(caption, value, items, true)
		{
		}

		public PickerElement(string caption, string value, string[] items, bool local) : base(caption, value)
		{
			Items = items;
			this.local = local;
		}

		public string[] Items { get; set; }
		public Action ValueSelected { get; set; }

		public override void Selected()
		{
			Context ctx = GetContext();
			if (!Enabled || ctx == null || Items == null)
			{
				return;
			}
			AlertDialog.Builder b = new AlertDialog.Builder(ctx);
			b.SetTitle(Caption);
			b.SetItems(Items, (s, e) =>
			{
				Value = Items[e.Which];
				if (!local)
				{
					Application.Context.GetSharedPreferences("MyPreferences", FileCreationMode.Private).Edit().PutString(Caption, Value).Commit();
				}
				if (ValueSelected != null)
				{
					ValueSelected();
				}
			});
			b.Show();
		}
	}
}
