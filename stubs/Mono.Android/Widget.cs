// Stand-in for Xamarin.Android's Android.Widget, as the app calls it; widgets keep their state for the device's screen.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Device;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }
    public enum ToastLength { Short = 0, Long = 1 }
    public enum LayoutRules
    {
        LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignBaseline = 4, AlignLeft = 5, AlignTop = 6, AlignRight = 7, AlignBottom = 8,
        AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12, CenterInParent = 13, CenterHorizontal = 14,
        CenterVertical = 15, StartOf = 16, EndOf = 17, AlignStart = 18, AlignEnd = 19, AlignParentStart = 20, AlignParentEnd = 21, True = -1
    }
    public enum ChoiceMode { None = 0, Single = 1, Multiple = 2 }

    public interface ICheckable : IJavaObject { bool Checked { get; set; } void Toggle(); }

    /// <summary>android.widget.TextView: text, hint, colours, size, typeface and the text events.</summary>
    public class TextView : View
    {
        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }
        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        Java.Lang.ICharSequence text = new Java.Lang.String("");
        public string Text { get => text.ToString(); set => TextFormatted = new Java.Lang.String(value ?? ""); }
        public Java.Lang.ICharSequence TextFormatted
        {
            get => text;
            set
            {
                var old = text.ToString();
                var now = value ?? new Java.Lang.String("");
                BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(old, 0, old.Length, now.Length()));
                text = now;
                var s = now.ToString();
                // Registered watchers get OnTextChanged and AfterTextChanged here but never
                // BeforeTextChanged, although Android calls all three on each watcher. Only the
                // BeforeTextChanged event above sees the change beforehand.
                foreach (var w in watchers.ToList()) w.OnTextChanged(now, 0, old.Length, s.Length);
                TextChanged?.Invoke(this, new TextChangedEventArgs(s, 0, old.Length, s.Length));
                var ed = new SpannedText(s);
                foreach (var w in watchers.ToList()) w.AfterTextChanged(ed);
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(ed));
            }
        }
        public void SetText(int resid) => Text = Phone.Current.Resources.GetString(resid);
        public void SetText(string text, BufferType type) => Text = text;
        public void SetText(Java.Lang.ICharSequence text, BufferType type) => TextFormatted = text;
        public void SetText(char[] text, int start, int len) => Text = new string(text, start, len);
        public void Append(string text) => Text = Text + text;
        public void Append(Java.Lang.ICharSequence text) => Text = Text + text;
        public string Hint { get; set; }
        public void SetHint(int resid) => Hint = Phone.Current.Resources.GetString(resid);
        public Color? TextColor { get; private set; }
        public void SetTextColor(Color color) => TextColor = color;
        public float TextSize { get; set; } = 28f;
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = TypedValue.ApplyDimension(unit, size, DisplayMetrics.Phone);
        public Typeface Typeface { get; set; } = Typeface.Default;
        public TypefaceStyle TypefaceStyle { get; private set; }
        public void SetTypeface(Typeface tf, TypefaceStyle style) { Typeface = tf ?? Typeface.Default; TypefaceStyle = style; }
        /// <summary>
        /// Ignored in this stub, so the style's colour, size and typeface are not applied. Android
        /// copies them from the style resource.
        /// </summary>
        public void SetTextAppearance(Context context, int resid) { }
        public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Start;
        public InputTypes InputType { get; set; } = InputTypes.ClassText;
        /// <summary>
        /// Ignored here; Android fixes the view's height at exactly this many pixels.
        /// </summary>
        public void SetHeight(int pixels) { }
        public bool Editable => false;

        readonly List<ITextWatcher> watchers = new List<ITextWatcher>();
        public void AddTextChangedListener(ITextWatcher watcher) => watchers.Add(watcher);
        public void RemoveTextChangedListener(ITextWatcher watcher) => watchers.Remove(watcher);
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, Android.Views.InputMethods.ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public Android.Views.InputMethods.ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
        public event EventHandler<EditorActionEventArgs> EditorAction;
        internal bool FireEditorAction(Android.Views.InputMethods.ImeAction a) { if (EditorAction == null) return false; var e = new EditorActionEventArgs(true, a, null); EditorAction(this, e); return e.Handled; }

        internal bool IsPassword => (InputType & InputTypes.TextVariationPassword) == InputTypes.TextVariationPassword;
        internal override string Describe()
        {
            var t = Text;
            if (IsPassword && t.Length > 0) t = new string('*', t.Length);
            if (t.Length > 0) return "\"" + Oneline(t) + "\"";
            return Hint != null ? "hint \"" + Oneline(Hint) + "\"" : "\"\"";
        }
        internal static string Oneline(string s) => s.Replace("\r", "").Replace("\n", " / ");
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public EditText(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public new bool Editable => true;
    }


    public class Button : TextView
    {
        // the app's buttons are drawn on a shape (GradientDrawable) that helper.ButtonColor tints
        public Button(Context context) : base(context) { Background = new Android.Graphics.Drawables.GradientDrawable(); }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Background = new Android.Graphics.Drawables.GradientDrawable(); }
        public Button(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public abstract class CompoundButton : Button, ICheckable
    {
        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected CompoundButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        bool isChecked;
        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                listener?.OnCheckedChanged(this, value);
                (Parent as RadioGroup)?.ChildChecked(this, value);
            }
        }
        public virtual void Toggle() => Checked = !Checked;
        public class CheckedChangeEventArgs : EventArgs { public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; } public bool IsChecked { get; } }
        public interface IOnCheckedChangeListener : IJavaObject { void OnCheckedChanged(CompoundButton buttonView, bool isChecked); }
        IOnCheckedChangeListener listener;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        internal override bool HasClickHandler => true;
        public override bool PerformClick() { Toggle(); base.PerformClick(); return true; }
        internal override string Describe() => (Checked ? "[x] " : "[ ] ") + base.Describe();
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CheckBox(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RadioButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public override void Toggle() { if (!Checked) Checked = true; }
        internal override string Describe() => (Checked ? "(o) " : "( ) ") + Oneline(Text);
    }

    public class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context) { }
        public ToggleButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public string TextOn { get; set; } = "ON";
        public string TextOff { get; set; } = "OFF";
        internal override string Describe() => (Checked ? "[x] " : "[ ] ") + (Checked ? TextOn : TextOff);
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Drawable Drawable { get; private set; }
        internal int ImageResource;
        public void SetImageResource(int resId) { ImageResource = resId; Drawable = resId == 0 ? null : Phone.Current.Resources.GetDrawable(resId); }
        public void SetImageBitmap(Bitmap bm) { ImageResource = 0; Drawable = bm == null ? null : new BitmapDrawable(bm); }
        public void SetImageURI(Android.Net.Uri uri) { ImageResource = 0; var p = Phone.PathOf(uri); Drawable = p == null ? null : new BitmapDrawable(BitmapFactory.DecodeFile(p)); }
        public sealed class ScaleType : Java.Lang.Object
        {
            readonly string n; ScaleType(string n) { this.n = n; }
            public static readonly ScaleType Center = new ScaleType("CENTER"), CenterCrop = new ScaleType("CENTER_CROP"), CenterInside = new ScaleType("CENTER_INSIDE"),
                FitCenter = new ScaleType("FIT_CENTER"), FitEnd = new ScaleType("FIT_END"), FitStart = new ScaleType("FIT_START"), FitXy = new ScaleType("FIT_XY"), Matrix = new ScaleType("MATRIX");
            public override string ToString() => n;
        }
        ScaleType scale = ScaleType.FitCenter;
        /// <summary>
        /// Ignored in this stub, so the image stays untinted. Android tints the drawable with this
        /// colour and blend mode.
        /// </summary>
        public void SetColorFilter(Color color, PorterDuff.Mode mode) { }
        internal override string Describe()
        {
            if (Drawable is BitmapDrawable b && b.Bitmap != null && ImageResource == 0 && b.ResourceId == 0) return "picture " + b.Bitmap.Width + "x" + b.Bitmap.Height;
            var id = ImageResource != 0 ? ImageResource : ((Drawable ?? Background) as BitmapDrawable)?.ResourceId ?? 0; // an icon set as the background shows too
            return id != 0 ? "@" + Phone.Current.Resources.Table.Name(id) : null;
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public int Progress { get; set; }
        public int Max { get; set; } = 100;
        public bool Indeterminate { get; set; }
        internal override string Describe() => Indeterminate ? "busy" : Progress + "/" + Max;
    }

    public class VideoView : View
    {
        public VideoView(Context context) : base(context) { }
        public VideoView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        internal string Source;
        public void SetVideoURI(Android.Net.Uri uri) => Source = uri?.ToString();
        /// <summary>
        /// Start, Pause and StopPlayback only flip IsPlaying and nothing is decoded or played.
        /// Android's VideoView opens the source and plays it.
        /// </summary>
        public void Start() => IsPlaying = true;
        public void Pause() => IsPlaying = false;
        public void StopPlayback() => IsPlaying = false;
        public bool IsPlaying { get; private set; }
        internal override string Describe() => Source == null ? null : "video " + Source + (IsPlaying ? " playing" : "");
    }


    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }
        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        internal DateTime Value = DateTime.Today;
        public int Year => Value.Year;
        public int Month => Value.Month - 1;
        public int DayOfMonth => Value.Day;
        public DateTime DateTime { get => Value; set => Value = value.Date; }
        public void UpdateDate(int year, int month, int dayOfMonth) => Value = new DateTime(year, month + 1, dayOfMonth);
        internal override string Describe() => Value.ToString("yyyy-MM-dd");
    }

    public class TimePicker : FrameLayout
    {
        public TimePicker(Context context) : base(context) { }
        public TimePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// Both default to 0, so a new picker reads 00:00, while Android's TimePicker starts at the
        /// current time.
        /// </summary>
        public Java.Lang.Integer CurrentHour { get; set; } = new Java.Lang.Integer(0);
        public Java.Lang.Integer CurrentMinute { get; set; } = new Java.Lang.Integer(0);
        internal override string Describe() => CurrentHour.IntValue().ToString("00") + ":" + CurrentMinute.IntValue().ToString("00");
    }


    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Orientation Orientation { get; set; } = Orientation.Horizontal;
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { Orientation = Orientation.Vertical; }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = Orientation.Vertical; }
        public int CheckedRadioButtonId { get; private set; } = -1;
        bool busy;
        internal void ChildChecked(CompoundButton b, bool on)
        {
            if (busy || !on) return;
            busy = true;
            foreach (var c in children.OfType<CompoundButton>()) if (c != b) c.Checked = false;
            busy = false;
            // A button with no id gets a fresh one only when it is checked. Android's RadioGroup
            // assigns generated ids to such buttons as soon as they are added to the group.
            if (b.Id == View.NoId) b.Id = ResourceTable.NewId();
            Set(b.Id);
        }
        void Set(int id) { if (CheckedRadioButtonId == id) return; CheckedRadioButtonId = id; CheckedChange?.Invoke(this, new CheckedChangeEventArgs(this, id)); }
        public class CheckedChangeEventArgs : EventArgs { public CheckedChangeEventArgs(RadioGroup group, int checkedId) { Group = group; CheckedId = checkedId; } public RadioGroup Group { get; } public int CheckedId { get; } }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
            public GravityFlags Gravity { get; set; }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public new class LayoutParams : MarginLayoutParams
        {
            readonly Dictionary<LayoutRules, int> rules = new Dictionary<LayoutRules, int>();
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public void AddRule(LayoutRules verb) => rules[verb] = -1;
            public void RemoveRule(LayoutRules verb) => rules.Remove(verb);
        }
    }

    public class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context) { Orientation = Orientation.Vertical; }
        public TableLayout(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = Orientation.Vertical; }
        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height, weight) { }
            public LayoutParams() : base(MatchParent, WrapContent) { }
        }
    }

    public class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context) { }
        public TableRow(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height, weight) { }
            public LayoutParams() : base(MatchParent, WrapContent) { }
            public LayoutParams(int column) : base(MatchParent, WrapContent) { Column = column; }
            public int Column { get; set; }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ScrollView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    }



    /// <summary>android.widget.Toast: printed by the device as "toast: TEXT".</summary>
    public class Toast : Java.Lang.Object
    {
        string text;
        public Toast(Context context) { }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { text = text, Duration = duration };
        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration) => MakeText(context, text?.ToString(), duration);
        public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, Phone.Current.Resources.GetString(resId), duration);
        public ToastLength Duration { get; set; }
        public View View { get; set; }
        public void SetText(int resId) => text = Phone.Current.Resources.GetString(resId);
        /// <summary>
        /// Ignored here; Android places the toast by this gravity and these offsets.
        /// </summary>
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }
        /// <summary>
        /// The text is printed at once and Duration plays no part, unlike Android, which queues
        /// toasts and shows each for its short or long length.
        /// </summary>
        public void Show() => Phone.Current.Print("toast: " + (text ?? (View != null ? Phone.Current.TextOf(View) : "")));
    }

    // ---------------------------------------------------------------- adapters

    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        bool HasStableIds { get; }
        bool IsEmpty { get; }
        int ViewTypeCount { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        int GetItemViewType(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver(Android.Database.DataSetObserver observer);
        void UnregisterDataSetObserver(Android.Database.DataSetObserver observer);
    }
    public interface IListAdapter : IAdapter { bool AreAllItemsEnabled(); bool IsEnabled(int position); }
    public interface ISpinnerAdapter : IAdapter { View GetDropDownView(int position, View convertView, ViewGroup parent); }

    public interface IExpandableListAdapter : IJavaObject
    {
        int GroupCount { get; }
        bool HasStableIds { get; }
        bool IsEmpty { get; }
        Java.Lang.Object GetChild(int groupPosition, int childPosition);
        long GetChildId(int groupPosition, int childPosition);
        int GetChildrenCount(int groupPosition);
        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        Java.Lang.Object GetGroup(int groupPosition);
        long GetGroupId(int groupPosition);
        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        bool IsChildSelectable(int groupPosition, int childPosition);
        bool AreAllItemsEnabled();
        long GetCombinedChildId(long groupId, long childId);
        long GetCombinedGroupId(long groupId);
        void OnGroupCollapsed(int groupPosition);
        void OnGroupExpanded(int groupPosition);
        void RegisterDataSetObserver(Android.Database.DataSetObserver observer);
        void UnregisterDataSetObserver(Android.Database.DataSetObserver observer);
    }

    internal sealed class Observers
    {
        readonly List<Android.Database.DataSetObserver> list = new List<Android.Database.DataSetObserver>();
        /// <summary>
        /// Registering an observer that is already listed is silently skipped here, whereas
        /// Android's adapters throw IllegalStateException on a second registration.
        /// </summary>
        public void Add(Android.Database.DataSetObserver o) { lock (list) if (!list.Contains(o)) list.Add(o); }
        /// <summary>
        /// Removing an observer that was never registered does nothing here; Android throws
        /// IllegalStateException in that case.
        /// </summary>
        public void Remove(Android.Database.DataSetObserver o) { lock (list) list.Remove(o); }
        public void Changed() { Android.Database.DataSetObserver[] a; lock (list) a = list.ToArray(); foreach (var o in a) o.OnChanged(); }
        public void Invalidated() { Android.Database.DataSetObserver[] a; lock (list) a = list.ToArray(); foreach (var o in a) o.OnInvalidated(); }
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        readonly Observers observers = new Observers();
        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) { }
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual bool HasStableIds => false;
        public virtual bool IsEmpty => Count == 0;
        public virtual int ViewTypeCount => 1;
        public virtual int GetItemViewType(int position) => 0;
        public virtual bool AreAllItemsEnabled() => true;
        public virtual bool IsEnabled(int position) => true;
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual void NotifyDataSetChanged() => observers.Changed();
        public virtual void NotifyDataSetInvalidated() => observers.Invalidated();
        public virtual void RegisterDataSetObserver(Android.Database.DataSetObserver observer) => observers.Add(observer);
        public virtual void UnregisterDataSetObserver(Android.Database.DataSetObserver observer) => observers.Remove(observer);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => Java.Lang.Object.Wrap(this[position]);
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
    {
        readonly Observers observers = new Observers();
        protected BaseExpandableListAdapter() { }
        public abstract int GroupCount { get; }
        public abstract bool HasStableIds { get; }
        public virtual bool IsEmpty => GroupCount == 0;
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract int GetChildrenCount(int groupPosition);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);
        public virtual bool AreAllItemsEnabled() => true;
        public virtual long GetCombinedChildId(long groupId, long childId) => unchecked((long)0x8000000000000000UL | ((groupId & 0x7FFFFFFF) << 32) | (childId & 0xFFFFFFFF));
        public virtual long GetCombinedGroupId(long groupId) => (groupId & 0x7FFFFFFF) << 32;
        public virtual void OnGroupCollapsed(int groupPosition) { }
        public virtual void OnGroupExpanded(int groupPosition) { }
        public virtual void NotifyDataSetChanged() => observers.Changed();
        public virtual void NotifyDataSetInvalidated() => observers.Invalidated();
        public virtual void RegisterDataSetObserver(Android.Database.DataSetObserver observer) => observers.Add(observer);
        public virtual void UnregisterDataSetObserver(Android.Database.DataSetObserver observer) => observers.Remove(observer);
    }

    public class ArrayAdapter : BaseAdapter
    {
        readonly Context context; readonly int resource, textViewResourceId; internal readonly List<object> items;
        public ArrayAdapter(Context context, int textViewResourceId) : this(context, textViewResourceId, 0, new List<object>()) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId) : this(context, resource, textViewResourceId, new List<object>()) { }
        internal ArrayAdapter(Context context, int resource, int textViewResourceId, List<object> items) { this.context = context; this.resource = resource; this.textViewResourceId = textViewResourceId; this.items = items; }
        public Context Context => context;
        public bool NotifyOnChange { get; set; } = true;
        int dropDownResource;
        public override int Count => items.Count;
        public override Java.Lang.Object GetItem(int position) => Java.Lang.Object.Wrap(items[position]);
        public override long GetItemId(int position) => position;
        public override View GetView(int position, View convertView, ViewGroup parent) => Row(resource, position, convertView);
        public override View GetDropDownView(int position, View convertView, ViewGroup parent) => Row(dropDownResource != 0 ? dropDownResource : resource, position, convertView);
        View Row(int res, int position, View convertView)
        {
            View v = convertView;
            if (v == null) v = Android.Resource.Layout.IsSystem(res) ? Android.Resource.Layout.Make(context, res) : LayoutInflater.From(context).Inflate(res, null);
            var tv = textViewResourceId != 0 ? v.FindViewById<TextView>(textViewResourceId) : v as TextView ?? v.Find(x => x is TextView) as TextView;
            if (tv == null) throw new Java.Lang.IllegalStateException("ArrayAdapter requires the resource ID to be a TextView");
            var item = items[position];
            tv.Text = item is Java.Lang.ICharSequence cs ? cs.ToString() : item?.ToString();
            return v;
        }
        internal void Changed() { if (NotifyOnChange) NotifyDataSetChanged(); }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId) : base(context, textViewResourceId) { }
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId, 0, objects.Cast<object>().ToList()) { }
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : base(context, textViewResourceId, 0, objects.Cast<object>().ToList()) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, textViewResourceId, objects.Cast<object>().ToList()) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, T[] objects) : base(context, resource, textViewResourceId, objects.Cast<object>().ToList()) { }
        public new T GetItem(int position) => (T)items[position];
        public void Add(T @object) { items.Add(@object); Changed(); }
        public void AddAll(ICollection<T> collection) { items.AddRange(collection.Cast<object>()); Changed(); }
        public void Insert(T @object, int index) { items.Insert(index, @object); Changed(); }
        public void Remove(T @object) { items.Remove(@object); Changed(); }
        public void Clear() { items.Clear(); Changed(); }
    }

    // ---------------------------------------------------------------- adapter views

    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;
        public const long InvalidRowId = long.MinValue;
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; }
        }
        public class ItemLongClickEventArgs : EventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) { Handled = handled; Parent = parent; View = view; Position = position; Id = id; }
            public bool Handled { get; set; }
            public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; }
        }
        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; }
        }
        public class NothingSelectedEventArgs : EventArgs { public NothingSelectedEventArgs(AdapterView parent) { Parent = parent; } public AdapterView Parent { get; } }
        public interface IOnItemClickListener : IJavaObject { void OnItemClick(AdapterView parent, View view, int position, long id); }
        public interface IOnItemLongClickListener : IJavaObject { bool OnItemLongClick(AdapterView parent, View view, int position, long id); }
        public interface IOnItemSelectedListener : IJavaObject { void OnItemSelected(AdapterView parent, View view, int position, long id); void OnNothingSelected(AdapterView parent); }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;
        public IOnItemClickListener OnItemClickListener { get; set; }
        public IOnItemLongClickListener OnItemLongClickListener { get; set; }
        public IOnItemSelectedListener OnItemSelectedListener { get; set; }

        internal abstract IAdapter RawAdapter { get; }
        public int Count => RawAdapter?.Count ?? 0;
        public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter == null || position < 0 ? null : RawAdapter.GetItem(position);
        public long GetItemIdAtPosition(int position) => RawAdapter == null || position < 0 ? InvalidRowId : RawAdapter.GetItemId(position);
        public virtual int SelectedItemPosition { get; internal set; } = InvalidPosition;
        public virtual Java.Lang.Object SelectedItem => SelectedItemPosition < 0 ? null : GetItemAtPosition(SelectedItemPosition);
        /// <summary>
        /// Always 0 in this stub, since no rows scroll out of view; Android returns the position of
        /// the first row currently on screen.
        /// </summary>
        public int FirstVisiblePosition => 0;
        public virtual void SetSelection(int position) { SelectedItemPosition = position; }
        public int GetPositionForView(View view) { for (var v = view; v != null; v = v.Parent as View) { var i = Rows.IndexOf(v); if (i >= 0) return i; } return InvalidPosition; }

        public virtual bool PerformItemClick(View view, int position, long id)
        {
            var handled = false;
            if (ItemClick != null) { ItemClick(this, new ItemClickEventArgs(this, view, position, id)); handled = true; }
            if (OnItemClickListener != null) { OnItemClickListener.OnItemClick(this, view, position, id); handled = true; }
            return handled;
        }
        internal bool PerformItemLongClick(View view, int position, long id)
        {
            if (ItemLongClick != null) { var a = new ItemLongClickEventArgs(true, this, view, position, id); ItemLongClick(this, a); return a.Handled; }
            return OnItemLongClickListener?.OnItemLongClick(this, view, position, id) ?? false;
        }
        internal void FireSelected(int position)
        {
            if (position < 0) { NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this)); OnItemSelectedListener?.OnNothingSelected(this); return; }
            var v = RowView(position);
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, v, position, GetItemIdAtPosition(position)));
            OnItemSelectedListener?.OnItemSelected(this, v, position, GetItemIdAtPosition(position));
        }
        internal bool HasItemClick => ItemClick != null || OnItemClickListener != null;

        // rows: built from the adapter when the screen or a command needs them
        internal readonly List<View> Rows = new List<View>();
        internal bool dirty = true;
        sealed class Watch : Android.Database.DataSetObserver
        {
            readonly AdapterView v; public Watch(AdapterView v) { this.v = v; }
            public override void OnChanged() { v.dirty = true; v.DataChanged(); }
            public override void OnInvalidated() { v.dirty = true; }
        }
        Watch watch;
        internal Android.Database.DataSetObserver Observer => watch ??= new Watch(this);
        internal virtual void DataChanged() { }
        internal virtual void BuildRows()
        {
            var a = RawAdapter;
            var old = Rows.ToList();
            foreach (var r in Rows) r.Parent = null;
            Rows.Clear();
            if (a == null) return;
            // GetView is called for every position in the adapter at once, not only for the rows
            // on screen as in Android. An adapter that counts its GetView calls therefore sees one
            // call per item each time the rows are rebuilt.
            for (int i = 0; i < a.Count; i++)
            {
                var convert = i < old.Count ? old[i] : null;
                var row = a.GetView(i, convert, this);
                if (row == null) throw new Java.Lang.NullPointerException("Adapter.getView returned null for position " + i);
                row.Parent = this;
                Rows.Add(row);
            }
        }
        internal void EnsureRows() { if (dirty) { dirty = false; BuildRows(); } }
        internal View RowView(int position) { EnsureRows(); return position >= 0 && position < Rows.Count ? Rows[position] : null; }
        internal override IEnumerable<View> FindChildren { get { EnsureRows(); return Rows.ToList(); } }
        internal override IEnumerable<View> ScreenChildren { get { EnsureRows(); return Rows.ToList(); } }
        /// <summary>
        /// Throws a plain Java.Lang.Exception here, where Android's AdapterView throws
        /// UnsupportedOperationException. A catch for that specific type will not catch this.
        /// </summary>
        public override void AddView(View child, int index, ViewGroup.LayoutParams @params) => throw new Java.Lang.Exception("addView(View, LayoutParams) is not supported in AdapterView");
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        T adapter;
        public virtual T Adapter
        {
            get => adapter;
            set
            {
                adapter?.UnregisterDataSetObserver(Observer);
                adapter = value;
                adapter?.RegisterDataSetObserver(Observer);
                dirty = true;
                AdapterSet();
            }
        }
        internal virtual void AdapterSet() { }
        internal override IAdapter RawAdapter => adapter;
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsListView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public ChoiceMode ChoiceMode { get; set; }
        public Color CacheColorHint { get; set; }
        /// <summary>
        /// ChoiceMode is never consulted and only one position is tracked. Android ignores this
        /// call when ChoiceMode is None and keeps a set of checked positions in Multiple mode.
        /// </summary>
        public void SetItemChecked(int position, bool value) { if (value) CheckedItemPosition = position; else if (CheckedItemPosition == position) CheckedItemPosition = -1; }
        public int CheckedItemPosition { get; private set; } = -1;
        public interface IOnScrollListener : IJavaObject { }
        public class LayoutParams : ViewGroup.LayoutParams { public LayoutParams(int w, int h) : base(w, h) { } public LayoutParams(int w, int h, int viewType) : base(w, h) { } }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ListView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public int DividerHeight { get; set; } = 1;
        public void SetSelectionAfterHeaderView() => SetSelection(0);
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
        public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        protected AbsSpinner(Context context) : base(context) { }
        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    /// <summary>A spinner shows its selected item; Android reports the first selection after the adapter is set.</summary>
    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        int reported = -2;
        internal override void AdapterSet()
        {
            SelectedItemPosition = Count > 0 ? 0 : InvalidPosition;
            Phone.Current.Post(Report);
        }
        internal override void DataChanged() { if (SelectedItemPosition >= Count) SelectedItemPosition = Count > 0 ? Count - 1 : InvalidPosition; else if (SelectedItemPosition < 0 && Count > 0) SelectedItemPosition = 0; Phone.Current.Post(Report); }
        void Report() { if (reported != SelectedItemPosition) { reported = SelectedItemPosition; FireSelected(SelectedItemPosition); } }
        public override void SetSelection(int position) { SelectedItemPosition = position; Phone.Current.Post(Report); }
        internal void Select(int position) { SelectedItemPosition = position; Report(); }
        internal override IEnumerable<View> ScreenChildren { get { var v = SelectedItemPosition < 0 || Adapter == null ? null : Adapter.GetView(SelectedItemPosition, null, this); return v == null ? Enumerable.Empty<View>() : new[] { v }; } }
        internal override string Describe() => Count + " items";
    }

    /// <summary>An expandable list: group rows, and the child rows of expanded groups, flattened.</summary>
    public class ExpandableListView : ListView
    {
        public ExpandableListView(Context context) : base(context) { }
        public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ExpandableListView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        IExpandableListAdapter ex;
        readonly HashSet<int> expanded = new HashSet<int>();
        internal readonly List<(int group, int child)> Flat = new List<(int, int)>();
        public void SetAdapter(IExpandableListAdapter adapter)
        {
            ex?.UnregisterDataSetObserver(Observer);
            ex = adapter;
            ex?.RegisterDataSetObserver(Observer);
            expanded.Clear();
            dirty = true;
        }
        public bool ExpandGroup(int groupPos) { var r = expanded.Add(groupPos); dirty = true; if (r) { ex?.OnGroupExpanded(groupPos); GroupExpand?.Invoke(this, new GroupExpandEventArgs(groupPos)); } return r; }
        public bool CollapseGroup(int groupPos) { var r = expanded.Remove(groupPos); dirty = true; if (r) { ex?.OnGroupCollapsed(groupPos); GroupCollapse?.Invoke(this, new GroupCollapseEventArgs(groupPos)); } return r; }
        public bool IsGroupExpanded(int groupPosition) => expanded.Contains(groupPosition);

        public class ChildClickEventArgs : EventArgs
        {
            public ChildClickEventArgs(bool handled, ExpandableListView parent, View clickedView, int groupPosition, int childPosition, long id) { Handled = handled; Parent = parent; ClickedView = clickedView; GroupPosition = groupPosition; ChildPosition = childPosition; Id = id; }
            public bool Handled { get; set; }
            public ExpandableListView Parent { get; } public View ClickedView { get; } public int GroupPosition { get; } public int ChildPosition { get; } public long Id { get; }
        }
        public class GroupClickEventArgs : EventArgs
        {
            public GroupClickEventArgs(bool handled, ExpandableListView parent, View clickedView, int groupPosition, long id) { Handled = handled; Parent = parent; ClickedView = clickedView; GroupPosition = groupPosition; Id = id; }
            public bool Handled { get; set; }
            public ExpandableListView Parent { get; } public View ClickedView { get; } public int GroupPosition { get; } public long Id { get; }
        }
        public class GroupExpandEventArgs : EventArgs { public GroupExpandEventArgs(int groupPosition) { GroupPosition = groupPosition; } public int GroupPosition { get; } }
        public class GroupCollapseEventArgs : EventArgs { public GroupCollapseEventArgs(int groupPosition) { GroupPosition = groupPosition; } public int GroupPosition { get; } }
        public event EventHandler<ChildClickEventArgs> ChildClick;
        public event EventHandler<GroupClickEventArgs> GroupClick;
        public event EventHandler<GroupExpandEventArgs> GroupExpand;
        public event EventHandler<GroupCollapseEventArgs> GroupCollapse;
        public interface IOnChildClickListener : IJavaObject { bool OnChildClick(ExpandableListView parent, View v, int groupPosition, int childPosition, long id); }
        public interface IOnGroupClickListener : IJavaObject { bool OnGroupClick(ExpandableListView parent, View v, int groupPosition, long id); }
        IOnChildClickListener childListener; IOnGroupClickListener groupListener;

        /// <summary>
        /// With no flat adapter, Count reads 0 and GetItemAtPosition gives null for this list.
        /// Android's ExpandableListView reports its flattened rows through a wrapping adapter; in
        /// this stub that number is FlatCount.
        /// </summary>
        internal override IAdapter RawAdapter => null;
        internal int FlatCount { get { EnsureRows(); return Flat.Count; } }
        internal override void BuildRows()
        {
            var old = new Dictionary<(int, int), View>();
            for (int i = 0; i < Rows.Count && i < Flat.Count; i++) old[Flat[i]] = Rows[i];
            foreach (var r in Rows) r.Parent = null;
            Rows.Clear(); Flat.Clear();
            if (ex == null) return;
            for (int g = 0; g < ex.GroupCount; g++)
            {
                var isExp = expanded.Contains(g);
                old.TryGetValue((g, -1), out var ov);
                var gv = ex.GetGroupView(g, isExp, ov, this);
                gv.Parent = this; Rows.Add(gv); Flat.Add((g, -1));
                if (!isExp) continue;
                int n = ex.GetChildrenCount(g);
                for (int c = 0; c < n; c++)
                {
                    old.TryGetValue((g, c), out var oc);
                    var cv = ex.GetChildView(g, c, c == n - 1, oc, this);
                    cv.Parent = this; Rows.Add(cv); Flat.Add((g, c));
                }
            }
        }

        /// <summary>A tap on flattened row N: a group row toggles expansion unless GroupClick handles it; a child row fires ChildClick.</summary>
        internal void Tap(int n)
        {
            EnsureRows();
            var (g, c) = Flat[n];
            var view = Rows[n];
            if (c < 0)
            {
                var handled = false;
                if (GroupClick != null) { var a = new GroupClickEventArgs(true, this, view, g, ex.GetGroupId(g)); GroupClick(this, a); handled = a.Handled; }
                else if (groupListener != null) handled = groupListener.OnGroupClick(this, view, g, ex.GetGroupId(g));
                if (!handled) { if (IsGroupExpanded(g)) CollapseGroup(g); else ExpandGroup(g); }
            }
            else
            {
                if (ChildClick != null) ChildClick(this, new ChildClickEventArgs(true, this, view, g, c, ex.GetChildId(g, c)));
                else childListener?.OnChildClick(this, view, g, c, ex.GetChildId(g, c));
            }
        }
    }




}

namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged() { }
        public virtual void OnInvalidated() { }
    }
}
