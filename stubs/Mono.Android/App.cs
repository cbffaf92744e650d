// Stand-in for Xamarin.Android's Android.App and Android.Support.V4.App, as the app calls them; lifecycles are driven by the device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Device;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Icon { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string Icon { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
    }


    /// <summary>android.app.Application: the device creates the app's subclass once and calls OnCreate.</summary>
    public class Application : ContextWrapper
    {
        public Application() { }
        public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual void OnCreate() { }
        public virtual void OnTerminate() { }
        public virtual void OnLowMemory() { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public static Context Context => Phone.Current?.Application;
    }


    public class ActionBar : Java.Lang.Object
    {
        public bool IsShowing { get; private set; } = true;
        public void Show() => IsShowing = true;
        public void Hide() => IsShowing = false;
        /// <summary>
        /// Both setters do nothing here, so the action bar's background and icon never change;
        /// Android's ActionBar applies them.
        /// </summary>
        public void SetBackgroundDrawable(Drawable d) { }
        public void SetIcon(int resId) { }
    }

    /// <summary>android.app.Activity: its lifecycle, content, options menu, managed dialogs and results are driven by the device.</summary>
    public class Activity : ContextThemeWrapper
    {
        public Activity() { }
        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) { }

        // ---- the device's bookkeeping
        internal Window window;
        internal Intent intent;
        internal Activity caller;
        internal int requestCode = -1;
        internal Result resultCode = Result.Canceled;
        internal Intent resultData;
        internal bool finishing, destroyed, resumed, started, created;
        internal bool noHistory;
        internal MenuImpl menu;
        internal readonly Dictionary<int, Dialog> managedDialogs = new Dictionary<int, Dialog>();
        internal readonly List<(int req, Result res, Intent data)> pendingResults = new List<(int, Result, Intent)>();
        internal string title;
        internal Bundle savedState;
        internal void Attach(Intent i)
        {
            intent = i;
            window = new Window(this);
            var a = (ActivityAttribute)Attribute.GetCustomAttribute(GetType(), typeof(ActivityAttribute));
            noHistory = (a?.NoHistory ?? false) || (i.Flags & ActivityFlags.NoHistory) != 0;
            title = a?.Label != null ? Phone.Current.ResolveText(a.Label) : Phone.Current.AppLabel;
        }

        public override Context ApplicationContext => Phone.Current.Application;
        public Application Application => Phone.Current.Application;
        public Intent Intent { get => intent; set => intent = value; }
        public Window Window => window;
        public virtual LayoutInflater LayoutInflater => LayoutInflater.From(this);
        readonly ActionBar actionBar = new ActionBar();
        public ActionBar ActionBar => actionBar;
        public Activity Parent => null;
        public ComponentName ComponentName => new ComponentName(this, GetType());
        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;
        public View CurrentFocus => Phone.All(window.Decor).FirstOrDefault(v => v.IsFocused);
        public string Title { get => title; set => title = value; }
        public Java.Lang.ICharSequence TitleFormatted { get => title == null ? null : new Java.Lang.String(title); set => title = value?.ToString(); }
        public void SetTitle(int titleId) => title = GetString(titleId);

        // ---- lifecycle callbacks
        protected virtual void OnCreate(Bundle savedInstanceState) { created = true; }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        protected virtual void OnUserLeaveHint() { }
        public virtual void OnBackPressed() => Finish();
        public virtual void OnWindowFocusChanged(bool hasFocus) { }
        public virtual void OnAttachedToWindow() { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual void OnLowMemory() { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual bool OnTouchEvent(MotionEvent e) => false;
        /// <summary>
        /// Back is acted on at key down here. Android's Activity only starts tracking Back on key
        /// down and calls OnBackPressed on the matching key up.
        /// </summary>
        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e) { if (keyCode == Keycode.Back) { OnBackPressed(); return true; } return false; }
        public virtual bool OnKeyUp([GeneratedEnum] Keycode keyCode, KeyEvent e) => false;
        // the window hands a key to the focused view's key listener first, then to the activity's OnKeyDown / OnKeyUp
        public virtual bool DispatchKeyEvent(KeyEvent e) => (CurrentFocus?.FireKey(e.KeyCode, e) ?? false) || (e.Action == KeyEventActions.Down ? OnKeyDown(e.KeyCode, e) : OnKeyUp(e.KeyCode, e));
        /// <summary>
        /// Touches go straight to OnTouchEvent, so views never see them. Android's Activity first
        /// offers the event to the window's views and calls OnTouchEvent only if none consumes it.
        /// </summary>
        public virtual bool DispatchTouchEvent(MotionEvent ev) => OnTouchEvent(ev);
        public virtual void OnContentChanged() { }
        public virtual void OnUserInteraction() { }

        internal void PerformCreate(Bundle b) { savedState = b; OnCreate(b); if (b != null && !finishing) OnRestoreInstanceState(b); if (!finishing) OnPostCreate(b); }
        internal void PerformStart() { started = true; OnStart(); }
        internal void PerformRestart() { OnRestart(); }
        internal void PerformResume() { resumed = true; OnResume(); OnPostResume(); OnWindowFocusChanged(true); }
        internal void PerformPause() { resumed = false; OnPause(); }
        internal void PerformStop() { started = false; OnStop(); }
        internal void PerformDestroy() { destroyed = true; OnDestroy(); }
        internal Bundle PerformSave() { var b = new Bundle(); OnSaveInstanceState(b); return b; }
        internal void PerformNewIntent(Intent i) => OnNewIntent(i);
        internal void PerformResult(int req, Result res, Intent data) => OnActivityResult(req, res, data);
        internal bool PerformKeyDown(Keycode k) => DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, k));

        // ---- options menu
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        /// <summary>
        /// Only options-menu items (feature 0) are routed; a context-menu item gives false here,
        /// where Android's Activity passes it to OnContextItemSelected.
        /// </summary>
        public virtual bool OnMenuItemSelected(int featureId, IMenuItem item) => featureId == 0 && OnOptionsItemSelected(item);
        public virtual void OnOptionsMenuClosed(IMenu menu) { }
        public virtual bool OnMenuOpened(int featureId, IMenu menu) => true;
        public virtual void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo) { }
        public virtual bool OnContextItemSelected(IMenuItem item) => false;
        internal MenuImpl Menu()
        {
            if (menu == null)
            {
                var m = new MenuImpl();
                if (!OnCreateOptionsMenu(m)) return null;
                menu = m;
            }
            return OnPrepareOptionsMenu(menu) ? menu : null;
        }

        // ---- content
        public virtual void SetContentView(int layoutResID) { window.SetContentView(layoutResID); OnContentChanged(); }
        public virtual void SetContentView(View view) { window.SetContentView(view); OnContentChanged(); }
        public virtual void SetContentView(View view, ViewGroup.LayoutParams @params) { view.LayoutParameters = @params; SetContentView(view); }
        public virtual void AddContentView(View view, ViewGroup.LayoutParams @params) => window.Decor.AddView(view, @params);
        public View FindViewById(int id) => window.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)window.FindViewById(id);
        /// <summary>
        /// Always returns true and changes nothing, so NoTitle has no effect and a late call does
        /// not throw. Android returns whether the feature is supported and throws once content has
        /// been added.
        /// </summary>
        public bool RequestWindowFeature(WindowFeatures featureId) => true;

        // ---- threads
        public void RunOnUiThread(Action action) => Phone.Current.RunOnUiThread(action, Generation);

        // ---- activities and results
        public override void StartActivity(Intent intent) => Phone.Current.StartActivity(intent, this, -1);
        public override void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public virtual void StartActivityForResult(Intent intent, int requestCode) => Phone.Current.StartActivity(intent, this, requestCode);
        public virtual void StartActivityForResult(Type activityType, int requestCode) => StartActivityForResult(new Intent(this, activityType), requestCode);
        public virtual void Finish() { if (finishing) return; finishing = true; Phone.Current.Finish(this); }
        public void FinishActivity(int requestCode) => Phone.Current.FinishActivity(this, requestCode);
        public void SetResult(Result resultCode) { this.resultCode = resultCode; resultData = null; }
        public void SetResult(Result resultCode, Intent data) { this.resultCode = resultCode; resultData = data; }

        // ---- managed dialogs
        protected virtual Dialog OnCreateDialog(int id) => null;
        protected virtual Dialog OnCreateDialog(int id, Bundle args) => OnCreateDialog(id);
        protected virtual void OnPrepareDialog(int id, Dialog dialog) { }
        protected virtual void OnPrepareDialog(int id, Dialog dialog, Bundle args) => OnPrepareDialog(id, dialog);
        public void ShowDialog(int id) => ShowDialog(id, null);
        public bool ShowDialog(int id, Bundle args)
        {
            if (!managedDialogs.TryGetValue(id, out var d))
            {
                d = OnCreateDialog(id, args);
                if (d == null) throw new Java.Lang.IllegalArgumentException("Activity#onCreateDialog did not create a dialog for id " + id);
                d.OwnerActivity = this;
                managedDialogs[id] = d;
            }
            OnPrepareDialog(id, d, args);
            d.Show();
            return true;
        }
        public void DismissDialog(int id)
        {
            if (!managedDialogs.TryGetValue(id, out var d)) throw new Java.Lang.IllegalArgumentException("no dialog with id " + id + " was ever shown via Activity#showDialog");
            d.Dismiss();
        }
        public void RemoveDialog(int id) { if (managedDialogs.TryGetValue(id, out var d)) { d.Dismiss(); managedDialogs.Remove(id); } }
        public override string ToString() => GetType().Name;
    }

    public interface IContextMenuContextMenuInfo : IJavaObject { }

    /// <summary>android.app.ListActivity: a list view (the layout's @android:id/list, or one of its own) and OnListItemClick.</summary>
    public class ListActivity : Activity
    {
        public ListActivity() { }
        protected ListActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        ListView list;
        public ListView ListView
        {
            get
            {
                if (list != null && list.RootView == window.Decor) return list;
                list = window.FindViewById(Android.Resource.Id.List) as ListView;
                if (list == null)
                {
                    if (window.Decor.ChildCount > 0) throw new Java.Lang.RuntimeException("Your content must have a ListView whose id attribute is 'android.R.id.list'");
                    list = new ListView(this) { Id = Android.Resource.Id.List };
                    window.SetContentView(list);
                }
                list.ItemClick -= OnClick;
                list.ItemClick += OnClick;
                return list;
            }
        }
        void OnClick(object sender, AdapterView.ItemClickEventArgs e) => OnListItemClick(list, e.View, e.Position, e.Id);
        public IListAdapter ListAdapter { get => ListView.Adapter; set => ListView.Adapter = value; }
        protected virtual void OnListItemClick(ListView l, View v, int position, long id) { }
        /// <summary>
        /// The missing-list error comes only when ListView is first used here; Android's
        /// ListActivity throws it from OnContentChanged as soon as content without
        /// android.R.id.list is set.
        /// </summary>
        public override void OnContentChanged() { base.OnContentChanged(); list = null; if (window.FindViewById(Android.Resource.Id.List) is ListView) { var _ = ListView; } }
    }

    /// <summary>android.app.Dialog: shown over its activity on the device's screen.</summary>
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context) { Context = context; OwnerActivity = context as Activity; window = new Window(context); }
        /// <summary>
        /// The theme is ignored here; Android applies it to the dialog's window.
        /// </summary>
        public Dialog(Context context, int theme) : this(context) { }
        protected Dialog(Context context, bool cancelable, EventHandler cancelHandler) : this(context) { Cancelable = cancelable; if (cancelHandler != null) CancelEvent += cancelHandler; }
        readonly Window window;
        public Context Context { get; }
        public Activity OwnerActivity { get; set; }
        public bool IsShowing { get; internal set; }
        internal bool Cancelable = true;
        internal string TitleText;
        public void SetTitle(string title) => TitleText = title;
        public void SetTitle(int titleId) => TitleText = Context.GetString(titleId);
        public void SetTitle(Java.Lang.ICharSequence title) => TitleText = title?.ToString();
        public void SetCancelable(bool flag) => Cancelable = flag;
        public virtual void SetContentView(int layoutResID) => window.SetContentView(layoutResID);
        public virtual void SetContentView(View view) => window.SetContentView(view);
        public virtual void SetContentView(View view, ViewGroup.LayoutParams @params) { view.LayoutParameters = @params; window.SetContentView(view); }
        public View FindViewById(int id) => window.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)window.FindViewById(id);
        internal View Content => window.Decor;
        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;
        public event EventHandler ShowEvent;
        IDialogInterfaceOnDismissListener dismissListener; IDialogInterfaceOnCancelListener cancelListener;
        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => dismissListener = listener;
        public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => cancelListener = listener;
        /// <summary>
        /// Each call adds another handler here, so earlier listeners still fire; Android keeps only
        /// the last listener set.
        /// </summary>
        public void SetOnShowListener(IDialogInterfaceOnShowListener listener) { if (listener != null) ShowEvent += (s, e) => listener.OnShow(this); }
        bool created;
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
        internal virtual void Build() { }
        public virtual void Show()
        {
            if (!created) { created = true; Build(); OnCreate(null); }
            if (IsShowing) return;
            OnStart();
            IsShowing = true;
            Phone.Current.ShowDialog(this);
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }
        public void Create() { if (!created) { created = true; Build(); OnCreate(null); } }
        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            Phone.Current.HideDialog(this);
            OnStop();
            DismissEvent?.Invoke(this, EventArgs.Empty);
            dismissListener?.OnDismiss(this);
        }
        /// <summary>
        /// IsShowing turns false here. Android's Hide only hides the window and leaves IsShowing
        /// true, so a later Show there just makes it visible again.
        /// </summary>
        public virtual void Hide() { if (IsShowing) { IsShowing = false; Phone.Current.HideDialog(this); } }
        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            cancelListener?.OnCancel(this);
            Dismiss();
        }
        public virtual void OnBackPressed() { if (Cancelable) Cancel(); }
        internal virtual IEnumerable<string> Items => Enumerable.Empty<string>();
        internal virtual IEnumerable<string> Buttons => Enumerable.Empty<string>();
        internal virtual string MessageText => null;
        internal virtual bool Press(string button) => false;
        internal virtual bool Pick(int index) => false;
    }

    /// <summary>android.app.AlertDialog: title, message, list items, a custom view and up to three buttons.</summary>
    public class AlertDialog : Dialog
    {
        protected AlertDialog(Context context) : base(context) { }
        protected AlertDialog(Context context, int theme) : base(context, theme) { }
        internal string Message;
        internal View CustomView;
        internal Drawable IconDrawable;
        internal readonly Dictionary<int, (string text, EventHandler<DialogClickEventArgs> handler, IDialogInterfaceOnClickListener listener)> buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>, IDialogInterfaceOnClickListener)>();
        internal string[] items;
        internal int itemsMode; // 0 plain, 1 single choice, 2 multi choice
        internal int checkedItem = -1;
        internal bool[] checkedItems;
        internal EventHandler<DialogClickEventArgs> itemsHandler;
        internal EventHandler<DialogMultiChoiceClickEventArgs> multiHandler;
        internal IListAdapter adapter;
        readonly Dictionary<int, Button> buttonViews = new Dictionary<int, Button>();

        public void SetMessage(string message) => Message = message;
        public void SetMessage(Java.Lang.ICharSequence message) => Message = message?.ToString();
        public void SetIcon(int resId) => IconDrawable = resId == 0 ? null : Context.Resources.GetDrawable(resId);
        public void SetIcon(Drawable icon) => IconDrawable = icon;
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => buttons[whichButton] = (text, handler, null);
        public void SetButton(int whichButton, Java.Lang.ICharSequence text, IDialogInterfaceOnClickListener listener) => buttons[whichButton] = (text?.ToString(), null, listener);
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogInterface.ButtonPositive, text, handler);
        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogInterface.ButtonNegative, text, handler);
        public void SetButton3(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogInterface.ButtonNeutral, text, handler);

        internal override string MessageText => Message;
        internal override IEnumerable<string> Items
        {
            get
            {
                if (items != null)
                    return items.Select((s, i) => itemsMode == 1 ? (i == checkedItem ? "(o) " : "( ) ") + s : itemsMode == 2 ? (checkedItems != null && checkedItems[i] ? "[x] " : "[ ] ") + s : s);
                if (adapter != null) return Enumerable.Range(0, adapter.Count).Select(i => Phone.Current.TextOf(adapter.GetView(i, null, null)));
                return Enumerable.Empty<string>();
            }
        }
        static readonly int[] order = { DialogInterface.ButtonPositive, DialogInterface.ButtonNeutral, DialogInterface.ButtonNegative };
        internal override IEnumerable<string> Buttons => order.Where(buttons.ContainsKey).Select(k => buttons[k].text).Where(t => t != null).ToList();
        internal override bool Press(string button)
        {
            foreach (var k in order)
                if (buttons.TryGetValue(k, out var b) && b.text != null && string.Equals(b.text.Trim(), button.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    if (buttonViews.TryGetValue(k, out var v) && v.HasClickHandler) { v.PerformClick(); return true; }
                    b.handler?.Invoke(this, new DialogClickEventArgs(k));
                    b.listener?.OnClick(this, k);
                    Dismiss();
                    return true;
                }
            return false;
        }
        internal override bool Pick(int index)
        {
            int count = items?.Length ?? adapter?.Count ?? 0;
            if (index < 0 || index >= count) return false;
            if (itemsMode == 2)
            {
                checkedItems[index] = !checkedItems[index];
                multiHandler?.Invoke(this, new DialogMultiChoiceClickEventArgs(index, checkedItems[index]));
                return true;
            }
            if (itemsMode == 1) checkedItem = index;
            itemsHandler?.Invoke(this, new DialogClickEventArgs(index));
            if (itemsMode == 0) Dismiss();
            return true;
        }

        /// <summary>android.app.AlertDialog.Builder.</summary>
        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog d;
            public Builder(Context context) { d = new Plain(context); Context = context; }
            /// <summary>
            /// As with Dialog, the theme is ignored.
            /// </summary>
            public Builder(Context context, int theme) : this(context) { }
            public Context Context { get; }
            sealed class Plain : AlertDialog { public Plain(Context c) : base(c) { } }
            public Builder SetTitle(string title) { d.TitleText = title; return this; }
            public Builder SetTitle(int titleId) { d.TitleText = Context.GetString(titleId); return this; }
            public Builder SetTitle(Java.Lang.ICharSequence title) { d.TitleText = title?.ToString(); return this; }
            public Builder SetMessage(string message) { d.Message = message; return this; }
            public Builder SetMessage(int messageId) { d.Message = Context.GetString(messageId); return this; }
            public Builder SetMessage(Java.Lang.ICharSequence message) { d.Message = message?.ToString(); return this; }
            public Builder SetIcon(int iconId) { d.SetIcon(iconId); return this; }
            public Builder SetIcon(Drawable icon) { d.IconDrawable = icon; return this; }
            public Builder SetView(View view) { d.CustomView = view; return this; }
            public Builder SetView(int layoutResId) { d.CustomView = LayoutInflater.From(Context).Inflate(layoutResId, null); return this; }
            /// <summary>
            /// SetCustomTitle and SetInverseBackgroundForced ignore their arguments; Android shows
            /// the custom view in place of the title.
            /// </summary>
            public Builder SetCustomTitle(View customTitleView) => this;
            public Builder SetCancelable(bool cancelable) { d.Cancelable = cancelable; return this; }
            public Builder SetInverseBackgroundForced(bool useInverseBackground) => this;
            Builder Btn(int k, string text, EventHandler<DialogClickEventArgs> h) { d.buttons[k] = (text, h, null); return this; }
            Builder Btn(int k, string text, IDialogInterfaceOnClickListener l) { d.buttons[k] = (text, null, l); return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Btn(DialogInterface.ButtonPositive, text, handler);
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => Btn(DialogInterface.ButtonPositive, Context.GetString(textId), handler);
            public Builder SetPositiveButton(Java.Lang.ICharSequence text, IDialogInterfaceOnClickListener listener) => Btn(DialogInterface.ButtonPositive, text?.ToString(), listener);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Btn(DialogInterface.ButtonNegative, text, handler);
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => Btn(DialogInterface.ButtonNegative, Context.GetString(textId), handler);
            public Builder SetNegativeButton(Java.Lang.ICharSequence text, IDialogInterfaceOnClickListener listener) => Btn(DialogInterface.ButtonNegative, text?.ToString(), listener);
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Btn(DialogInterface.ButtonNeutral, text, handler);
            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) => Btn(DialogInterface.ButtonNeutral, Context.GetString(textId), handler);
            public Builder SetNeutralButton(Java.Lang.ICharSequence text, IDialogInterfaceOnClickListener listener) => Btn(DialogInterface.ButtonNeutral, text?.ToString(), listener);
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { d.items = items; d.itemsMode = 0; d.itemsHandler = handler; return this; }
            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler) { d.items = items; d.itemsMode = 1; d.checkedItem = checkedItem; d.itemsHandler = handler; return this; }
            public Builder SetMultiChoiceItems(string[] items, bool[] checkedItems, EventHandler<DialogMultiChoiceClickEventArgs> handler) { d.items = items; d.itemsMode = 2; d.checkedItems = checkedItems ?? new bool[items.Length]; d.multiHandler = handler; return this; }
            public Builder SetAdapter(IListAdapter adapter, EventHandler<DialogClickEventArgs> handler) { d.adapter = adapter; d.itemsMode = 0; d.itemsHandler = handler; return this; }
            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener onCancelListener) { d.SetOnCancelListener(onCancelListener); return this; }
            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener onDismissListener) { d.SetOnDismissListener(onDismissListener); return this; }
            /// <summary>
            /// The key listener is dropped and never called; Android's dialog offers key events to
            /// it first.
            /// </summary>
            public Builder SetOnKeyListener(IDialogInterfaceOnKeyListener onKeyListener) => this;
            /// <summary>
            /// The builder holds one dialog made in its constructor, so every Create or Show
            /// returns that same instance; Android's Builder makes a new AlertDialog on each call.
            /// </summary>
            public AlertDialog Create() { d.Create(); return d; }
            public AlertDialog Show() { d.Show(); return d; }
        }
    }


    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
        public ProgressDialog(Context context, int theme) : base(context, theme) { }
        public static ProgressDialog Show(Context context, string title, string message) => Show(context, title, message, false, false);
        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate) => Show(context, title, message, indeterminate, false);
        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate, bool cancelable)
        {
            var d = new ProgressDialog(context) { TitleText = title, Message = message, Indeterminate = indeterminate, Cancelable = cancelable };
            d.Show();
            return d;
        }
        public static ProgressDialog Show(Context context, Java.Lang.ICharSequence title, Java.Lang.ICharSequence message, bool indeterminate, bool cancelable) => Show(context, title?.ToString(), message?.ToString(), indeterminate, cancelable);
        public new void SetMessage(string message) => Message = message;
        public new void SetMessage(Java.Lang.ICharSequence message) => Message = message?.ToString();
        public bool Indeterminate { get; set; }
        public int Max { get; set; } = 100;
        public int Progress { get; set; }
        internal override string MessageText => Message;
    }

    public class DatePickerDialog : AlertDialog
    {
        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DatePicker view, int year, int monthOfYear, int dayOfMonth) { View = view; Year = year; MonthOfYear = monthOfYear; DayOfMonth = dayOfMonth; }
            public DatePicker View { get; } public int Year { get; } public int MonthOfYear { get; } public int DayOfMonth { get; }
            public DateTime Date => new DateTime(Year, MonthOfYear + 1, DayOfMonth);
        }
        public interface IOnDateSetListener : IJavaObject { void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth); }
        readonly EventHandler<DateSetEventArgs> callBack;
        readonly IOnDateSetListener listener;
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            this.callBack = callBack;
            DatePicker = new DatePicker(context) { Id = ResourceTable.NewId() };
            DatePicker.UpdateDate(year, monthOfYear, dayOfMonth);
            CustomView = DatePicker;
            SetButton(DialogInterface.ButtonPositive, "Set", (s, e) => Fire());
            SetButton(DialogInterface.ButtonNegative, "Cancel", (s, e) => { });
        }
        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth) : this(context, (EventHandler<DateSetEventArgs>)null, year, monthOfYear, dayOfMonth) { this.listener = listener; }
        public DatePicker DatePicker { get; }
        internal override string MessageText => Message ?? DatePicker.Value.ToString("ddd, MMM d, yyyy", global::System.Globalization.CultureInfo.InvariantCulture);
        void Fire()
        {
            callBack?.Invoke(this, new DateSetEventArgs(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth));
            listener?.OnDateSet(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth);
        }
    }

    public class TimePickerDialog : AlertDialog
    {
        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(TimePicker view, int hourOfDay, int minute) { View = view; HourOfDay = hourOfDay; Minute = minute; }
            public TimePicker View { get; } public int HourOfDay { get; } public int Minute { get; }
        }
        public interface IOnTimeSetListener : IJavaObject { void OnTimeSet(TimePicker view, int hourOfDay, int minute); }
        readonly EventHandler<TimeSetEventArgs> callBack;
        readonly IOnTimeSetListener listener;
        internal readonly TimePicker Picker;
        /// <summary>
        /// is24HourView is ignored and the message always shows 24-hour time; Android uses it to
        /// choose the picker's clock mode.
        /// </summary>
        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            this.callBack = callBack;
            Picker = new TimePicker(context) { Id = ResourceTable.NewId() };
            UpdateTime(hourOfDay, minute);
            CustomView = Picker;
            SetButton(DialogInterface.ButtonPositive, "Set", (s, e) => Fire());
            SetButton(DialogInterface.ButtonNegative, "Cancel", (s, e) => { });
        }
        public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : this(context, (EventHandler<TimeSetEventArgs>)null, hourOfDay, minute, is24HourView) { this.listener = listener; }
        internal override string MessageText => Message ?? Picker.CurrentHour.IntValue().ToString("00") + ":" + Picker.CurrentMinute.IntValue().ToString("00");
        public void UpdateTime(int hourOfDay, int minuteOfHour) { Picker.CurrentHour = new Java.Lang.Integer(hourOfDay); Picker.CurrentMinute = new Java.Lang.Integer(minuteOfHour); }
        void Fire()
        {
            callBack?.Invoke(this, new TimeSetEventArgs(Picker, Picker.CurrentHour.IntValue(), Picker.CurrentMinute.IntValue()));
            listener?.OnTimeSet(Picker, Picker.CurrentHour.IntValue(), Picker.CurrentMinute.IntValue());
        }
    }

    public enum StartCommandResult { StickyCompatibility = 0, Sticky = 1, NotSticky = 2, RedeliverIntent = 3 }
    [Flags] public enum StartCommandFlags { Redelivery = 1, Retry = 2 }

    /// <summary>android.app.Service: created by type when started; OnStartCommand runs on the UI thread.</summary>
    public abstract class Service : ContextWrapper
    {
        protected Service() { }
        protected Service(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual void OnCreate() { }
        public virtual StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
        public virtual void OnDestroy() { }
        public abstract IBinder OnBind(Intent intent);
    }

    /// <summary>android.app.IntentService: each start intent is handled in turn on a worker thread.</summary>
    public abstract class IntentService : Service
    {
        readonly object gate = new object();
        protected IntentService() { }
        /// <summary>
        /// The name is ignored here; Android uses it to name the worker thread.
        /// </summary>
        protected IntentService(string name) { }
        protected IntentService(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        protected abstract void OnHandleIntent(Intent intent);
        public override IBinder OnBind(Intent intent) => null;
        int pending;
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            lock (gate) pending++;
            Phone.Current.Worker(() =>
            {
                lock (gate)
                {
                    try { OnHandleIntent(intent); }
                    finally { if (--pending == 0) Phone.Current.Post(() => Phone.Current.StopService(this)); }
                }
            });
            return StartCommandResult.NotSticky;
        }
    }

    [Flags] public enum PendingIntentFlags { OneShot = 1073741824, NoCreate = 536870912, CancelCurrent = 268435456, UpdateCurrent = 134217728, Immutable = 67108864 }

    /// <summary>android.app.PendingIntent: kept with the notification; Send() fires it.</summary>
    public sealed class PendingIntent : Java.Lang.Object
    {
        PendingIntent(Context c, Intent i, string kind) { context = c; Intent = i; Kind = kind; }
        readonly Context context;
        internal Intent Intent { get; }
        internal string Kind { get; }
        /// <summary>
        /// The request code and flags are ignored and each call makes a new object. Android matches
        /// an existing PendingIntent by intent and request code and applies flags such as
        /// UpdateCurrent, CancelCurrent or NoCreate, which can return null.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, [GeneratedEnum] PendingIntentFlags flags) => new PendingIntent(context, intent, "activity");
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, [GeneratedEnum] PendingIntentFlags flags) => new PendingIntent(context, intent, "broadcast");
        public static PendingIntent GetService(Context context, int requestCode, Intent intent, [GeneratedEnum] PendingIntentFlags flags) => new PendingIntent(context, intent, "service");
        public void Send()
        {
            // The intent is copied only when sent, so changes the app makes to it after creation
            // still take effect; Android keeps a copy taken when the PendingIntent is made.
            var i = new Intent(Intent);
            if (Kind == "activity") Phone.Current.StartActivity(i.AddFlags(ActivityFlags.NewTask), null, -1);
            else if (Kind == "broadcast") Phone.Current.Broadcast(i);
            else Phone.Current.StartService(context, i);
        }
    }

    [Flags] public enum NotificationFlags { ShowLights = 1, OngoingEvent = 2, Insistent = 4, OnlyAlertOnce = 8, AutoCancel = 16, NoClear = 32, ForegroundService = 64, HighPriority = 128 }
    [Flags] public enum NotificationDefaults { Sound = 1, Vibrate = 2, Lights = 4, All = -1 }

    /// <summary>android.app.Notification as built by the app; the device prints it and keeps its PendingIntent.</summary>
    public class Notification : Java.Lang.Object
    {
        public Notification() { }
        public Notification(int icon, string tickerText) { Icon = icon; TickerText = tickerText; }
        public Notification(int icon, string tickerText, long when) : this(icon, tickerText) { When = when; }
        public int Icon { get; set; }
        public string TickerText { get; set; }
        public long When { get; set; }
        public NotificationFlags Flags { get; set; }
        public NotificationDefaults Defaults { get; set; }
        public PendingIntent ContentIntent { get; set; }
        public int Number { get; set; }
        internal string Title, Text, BigText;
        public void SetLatestEventInfo(Context context, string contentTitle, string contentText, PendingIntent contentIntent) { Title = contentTitle; Text = contentText; ContentIntent = contentIntent; }
        public void SetLatestEventInfo(Context context, Java.Lang.ICharSequence contentTitle, Java.Lang.ICharSequence contentText, PendingIntent contentIntent) => SetLatestEventInfo(context, contentTitle?.ToString(), contentText?.ToString(), contentIntent);

        public abstract class Style : Java.Lang.Object { internal string Summary, BigTitle, Big; }
        public class BigTextStyle : Style
        {
            public BigTextStyle() { }
            public BigTextStyle BigText(string cs) { Big = cs; return this; }
            public BigTextStyle SetBigContentTitle(string title) { BigTitle = title; return this; }
            public BigTextStyle SetSummaryText(string cs) { Summary = cs; return this; }
        }

        public class Builder : Java.Lang.Object
        {
            readonly Notification n = new Notification();
            public Builder(Context context) { n.When = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
            public Builder SetContentTitle(string title) { n.Title = title; return this; }
            public Builder SetContentText(string text) { n.Text = text; return this; }
            public Builder SetContentTitle(Java.Lang.ICharSequence title) { n.Title = title?.ToString(); return this; }
            public Builder SetContentText(Java.Lang.ICharSequence text) { n.Text = text?.ToString(); return this; }
            /// <summary>
            /// Subtext, large icon and delete intent are dropped by this builder; Android shows the
            /// first two and fires the delete intent when the user clears the notification.
            /// </summary>
            public Builder SetSubText(string text) => this;
            public Builder SetTicker(string tickerText) { n.TickerText = tickerText; return this; }
            public Builder SetSmallIcon(int icon) { n.Icon = icon; return this; }
            public Builder SetLargeIcon(Bitmap icon) => this;
            public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }
            public Builder SetDeleteIntent(PendingIntent intent) => this;
            /// <summary>
            /// Passing false leaves an AutoCancel or OngoingEvent flag set by an earlier call;
            /// Android's builder clears the flag.
            /// </summary>
            public Builder SetAutoCancel(bool autoCancel) { if (autoCancel) n.Flags |= NotificationFlags.AutoCancel; return this; }
            public Builder SetOngoing(bool ongoing) { if (ongoing) n.Flags |= NotificationFlags.OngoingEvent; return this; }
            public Builder SetDefaults([GeneratedEnum] NotificationDefaults defaults) { n.Defaults = defaults; return this; }
            public Builder SetWhen(long when) { n.When = when; return this; }
            public Builder SetNumber(int number) { n.Number = number; return this; }
            /// <summary>
            /// Priority, sound, vibration pattern and lights are ignored here; Android's builder
            /// stores them on the notification.
            /// </summary>
            public Builder SetPriority(int pri) => this;
            public Builder SetSound(Android.Net.Uri sound) => this;
            public Builder SetVibrate(long[] pattern) => this;
            public Builder SetLights(Color argb, int onMs, int offMs) => this;
            /// <summary>
            /// Only the style's big text is kept; its big title and summary are dropped, unlike
            /// Android, which shows them in the expanded notification.
            /// </summary>
            public Builder SetStyle(Style style) { n.BigText = style?.Big; return this; }
            public Notification Build() => n;
        }
    }

    /// <summary>android.app.NotificationManager: Notify prints the notification and keeps it (with its PendingIntent) on the phone.</summary>
    public class NotificationManager : Java.Lang.Object
    {
        public void Notify(int id, Notification notification) => Phone.Current.Notify(null, id, notification);
    }

}

namespace Android.Support.V4.App
{
    using Android.App;

    public class NotificationCompat : Java.Lang.Object
    {
        public abstract class Style : Java.Lang.Object { internal string Big; }
        public class BigTextStyle : Style
        {
            public BigTextStyle BigText(string cs) { Big = cs; return this; }
            /// <summary>
            /// Title and summary are ignored here, and SetStyle below passes on only the big text.
            /// </summary>
            public BigTextStyle SetBigContentTitle(string title) => this;
            public BigTextStyle SetSummaryText(string cs) => this;
        }
        public class Builder : Java.Lang.Object
        {
            readonly Notification.Builder b;
            public Builder(Context context) { b = new Notification.Builder(context); }
            public Builder SetContentTitle(string title) { b.SetContentTitle(title); return this; }
            public Builder SetContentText(string text) { b.SetContentText(text); return this; }
            public Builder SetContentTitle(Java.Lang.ICharSequence title) { b.SetContentTitle(title); return this; }
            public Builder SetContentText(Java.Lang.ICharSequence text) { b.SetContentText(text); return this; }
            public Builder SetTicker(string tickerText) { b.SetTicker(tickerText); return this; }
            public Builder SetSmallIcon(int icon) { b.SetSmallIcon(icon); return this; }
            public Builder SetLargeIcon(Bitmap icon) => this;
            public Builder SetContentIntent(PendingIntent intent) { b.SetContentIntent(intent); return this; }
            public Builder SetAutoCancel(bool autoCancel) { b.SetAutoCancel(autoCancel); return this; }
            public Builder SetOngoing(bool ongoing) { b.SetOngoing(ongoing); return this; }
            public Builder SetDefaults(int defaults) { b.SetDefaults((NotificationDefaults)defaults); return this; }
            public Builder SetWhen(long when) { b.SetWhen(when); return this; }
            public Builder SetNumber(int number) { b.SetNumber(number); return this; }
            public Builder SetPriority(int pri) => this;
            public Builder SetSound(Android.Net.Uri sound) => this;
            public Builder SetVibrate(long[] pattern) => this;
            public Builder SetStyle(Style style) { b.SetStyle(style == null ? null : new Notification.BigTextStyle().BigText(style.Big)); return this; }
            public Notification Build() => b.Build();
        }
    }

    public class Fragment : Java.Lang.Object
    {
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public View View { get; internal set; }
    }

}
