// Stand-in for Xamarin.Android's Android.Views and Android.Views.InputMethods, as the app calls them; views keep their state for the device's screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Device;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0, Left = 3, Right = 5, Top = 48, Bottom = 80, CenterVertical = 16, CenterHorizontal = 1, Center = 17,
        FillVertical = 112, FillHorizontal = 7, Fill = 119, Start = 8388611, End = 8388613, ClipHorizontal = 8, ClipVertical = 128
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0, StateUnchanged = 1, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, StateAlwaysVisible = 5,
        AdjustUnspecified = 0, AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48
    }

    public enum WindowFeatures { OptionsPanel = 0, NoTitle = 1, Progress = 2, LeftIcon = 3, RightIcon = 4, IndeterminateProgress = 5, ContextMenu = 6, CustomTitle = 7, ActionBar = 8, ActionBarOverlay = 9, ActionModeOverlay = 10 }

    [Flags]
    public enum WindowManagerFlags
    {
        AllowLockWhileScreenOn = 1, DimBehind = 2, BlurBehind = 4, NotFocusable = 8, NotTouchable = 16, NotTouchModal = 32, KeepScreenOn = 128,
        LayoutInScreen = 256, LayoutNoLimits = 512, Fullscreen = 1024, ForceNotFullscreen = 2048, Secure = 8192, ShowWhenLocked = 524288,
        Dither = 4096, TurnScreenOn = 2097152, DismissKeyguard = 4194304, TranslucentStatus = 67108864, TranslucentNavigation = 134217728
    }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4, PointerDown = 5, PointerUp = 6, Mask = 255 }
    public enum KeyEventActions { Down = 0, Up = 1, Multiple = 2 }
    public enum Keycode { Unknown = 0, Home = 3, Back = 4, Call = 5, Num0 = 7, Num1 = 8, DpadUp = 19, DpadDown = 20, DpadCenter = 23, VolumeUp = 24, VolumeDown = 25, Tab = 61, Space = 62, Enter = 66, Del = 67, Menu = 82, Search = 84 }
    public enum ShowAsAction { Never = 0, IfRoom = 1, Always = 2, WithText = 4, CollapseActionView = 8 }
    public enum MeasureSpecMode { Unspecified = 0, Exactly = 1073741824, AtMost = -2147483648 }
    public enum DescendantFocusability { BeforeDescendants = 131072, AfterDescendants = 262144, BlockDescendants = 393216 }
    public enum LayerType { None = 0, Software = 1, Hardware = 2 }
    public enum FocusSearchDirection { Up = 33, Down = 130, Left = 17, Right = 66, Forward = 2, Backward = 1 }
    public enum ScrollbarStyles { InsideOverlay = 0, InsideInset = 16777216, OutsideOverlay = 33554432, OutsideInset = 50331648 }

    public static class MeasureSpec
    {
        public static int GetSize(int measureSpec) => measureSpec & 0x3fffffff;
    }

    /// <summary>A phone with no hardware menu key (as a Nexus on KitKat).</summary>
    public class ViewConfiguration : Java.Lang.Object
    {
        public static ViewConfiguration Get(Context context) => new ViewConfiguration();
        /// <summary>
        /// HasPermanentMenuKey is fixed at false in this stub, whatever the context, unlike
        /// Android, which reports whether the device really has a hardware menu key.
        /// </summary>
        public bool HasPermanentMenuKey => false;
    }

    public interface IViewParent : IJavaObject { IViewParent Parent { get; } void RequestLayout(); }

    public class ContextThemeWrapper : ContextWrapper
    {
    }

    /// <summary>android.view.MotionEvent, made by the device or by Obtain.</summary>
    public sealed class MotionEvent : Java.Lang.Object
    {
        float x, y; MotionEventActions action; long downTime, eventTime;
        readonly List<(float x, float y)> history = new List<(float, float)>();
        /// <summary>
        /// Obtain ignores metaState in this stub, unlike Android, which records it on the event.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
            => new MotionEvent { downTime = downTime, eventTime = eventTime, action = action, x = x, y = y };
        public MotionEventActions Action { get => action; set => action = value; }
        public float GetX() => x;
        public float GetY() => y;
        public float X => x;
        public float Y => y;
        /// <summary>
        /// HistorySize is always 0 in this stub because the history list is never filled, unlike
        /// Android, where a move event can carry batched historical points.
        /// </summary>
        public int HistorySize => history.Count;
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        int GroupId { get; }
        int Order { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
        Drawable Icon { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        bool IsChecked { get; }
        bool IsCheckable { get; }
        Intent Intent { get; }
        ISubMenu SubMenu { get; }
        bool HasSubMenu { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetTitle(int title);
        IMenuItem SetTitle(Java.Lang.ICharSequence title);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetIcon(Drawable icon);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetCheckable(bool checkable);
        IMenuItem SetChecked(bool @checked);
        IMenuItem SetIntent(Intent intent);
        IMenuItem SetShowAsActionFlags(ShowAsAction actionEnum);
        void SetShowAsAction(ShowAsAction actionEnum);
        IMenuItem SetActionView(View view);
        IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener menuItemClickListener);
    }

    public interface IMenuItemOnMenuItemClickListener : IJavaObject { bool OnMenuItemClick(IMenuItem item); }

    public interface IMenu : IJavaObject
    {
        IMenuItem Add(string title);
        IMenuItem Add(Java.Lang.ICharSequence title);
        IMenuItem Add(int titleRes);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem Add(int groupId, int itemId, int order, Java.Lang.ICharSequence title);
        IMenuItem Add(int groupId, int itemId, int order, int titleRes);
        ISubMenu AddSubMenu(string title);
        ISubMenu AddSubMenu(int groupId, int itemId, int order, string title);
        void Clear();
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
        bool HasVisibleItems { get; }
        void RemoveItem(int id);
        void RemoveGroup(int groupId);
        void SetGroupVisible(int group, bool visible);
        void SetGroupEnabled(int group, bool enabled);
        void Close();
        int Size();
    }

    public interface ISubMenu : IMenu { IMenuItem Item { get; } ISubMenu SetHeaderTitle(string title); ISubMenu SetIcon(int iconRes); }
    public interface IContextMenu : IMenu { }

    /// <summary>The options menu as the device keeps it.</summary>
    internal class MenuImpl : Java.Lang.Object, IMenu
    {
        internal readonly List<MenuItemImpl> Items = new List<MenuItemImpl>();
        public IMenuItem Add(string title) => Add(0, 0, 0, title);
        public IMenuItem Add(Java.Lang.ICharSequence title) => Add(0, 0, 0, title?.ToString());
        public IMenuItem Add(int titleRes) => Add(0, 0, 0, Phone.Current.Resources.GetString(titleRes));
        public IMenuItem Add(int groupId, int itemId, int order, Java.Lang.ICharSequence title) => Add(groupId, itemId, order, title?.ToString());
        public IMenuItem Add(int groupId, int itemId, int order, int titleRes) => Add(groupId, itemId, order, Phone.Current.Resources.GetString(titleRes));
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var it = new MenuItemImpl { ItemId = itemId, GroupId = groupId, Order = order, Title = title ?? "" };
            var at = Items.FindIndex(i => i.Order > order);
            if (at < 0) Items.Add(it); else Items.Insert(at, it);
            return it;
        }
        public ISubMenu AddSubMenu(string title) => AddSubMenu(0, 0, 0, title);
        public ISubMenu AddSubMenu(int groupId, int itemId, int order, string title)
        {
            var it = (MenuItemImpl)Add(groupId, itemId, order, title);
            var sub = new SubMenuImpl(it);
            it.Sub = sub;
            return sub;
        }
        public void Clear() => Items.Clear();
        public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id) ?? Items.Where(i => i.Sub != null).Select(i => i.Sub.FindItem(id)).FirstOrDefault(i => i != null);
        public IMenuItem GetItem(int index) => Items[index];
        public bool HasVisibleItems => Items.Any(i => i.IsVisible);
        public void RemoveItem(int id) => Items.RemoveAll(i => i.ItemId == id);
        public void RemoveGroup(int groupId) => Items.RemoveAll(i => i.GroupId == groupId);
        public void SetGroupVisible(int group, bool visible) { foreach (var i in Items.Where(i => i.GroupId == group)) i.SetVisible(visible); }
        public void SetGroupEnabled(int group, bool enabled) { foreach (var i in Items.Where(i => i.GroupId == group)) i.SetEnabled(enabled); }
        /// <summary>
        /// Close does nothing in this stub, unlike Android, which closes the menu if it is open.
        /// </summary>
        public void Close() { }
        public int Size() => Items.Count;
    }

    internal sealed class SubMenuImpl : MenuImpl, ISubMenu
    {
        public SubMenuImpl(IMenuItem item) { Item = item; }
        public IMenuItem Item { get; }
        /// <summary>
        /// SetHeaderTitle ignores the title in this stub, unlike Android, which shows it as the
        /// submenu's header.
        /// </summary>
        public ISubMenu SetHeaderTitle(string title) => this;
        public ISubMenu SetIcon(int iconRes) { Item.SetIcon(iconRes); return this; }
    }

    internal sealed class MenuItemImpl : Java.Lang.Object, IMenuItem
    {
        public int ItemId { get; set; }
        public int GroupId { get; set; }
        public int Order { get; set; }
        public string Title { get; set; }
        public Java.Lang.ICharSequence TitleFormatted => new Java.Lang.String(Title);
        public Drawable Icon { get; private set; }
        public bool IsVisible { get; private set; } = true;
        public bool IsEnabled { get; private set; } = true;
        public bool IsChecked { get; private set; }
        public bool IsCheckable { get; private set; }
        public Intent Intent { get; private set; }
        public ISubMenu SubMenu => Sub;
        internal SubMenuImpl Sub;
        public bool HasSubMenu => Sub != null;
        internal IMenuItemOnMenuItemClickListener Listener;
        public IMenuItem SetTitle(string title) { Title = title ?? ""; return this; }
        public IMenuItem SetTitle(int title) { Title = Phone.Current.Resources.GetString(title); return this; }
        public IMenuItem SetTitle(Java.Lang.ICharSequence title) { Title = title?.ToString() ?? ""; return this; }
        public IMenuItem SetIcon(int iconRes) { Icon = BitmapDrawable.Blank(iconRes); return this; }
        public IMenuItem SetIcon(Drawable icon) { Icon = icon; return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetCheckable(bool checkable) { IsCheckable = checkable; return this; }
        public IMenuItem SetChecked(bool @checked) { IsChecked = @checked; return this; }
        public IMenuItem SetIntent(Intent intent) { Intent = intent; return this; }
        /// <summary>
        /// SetShowAsActionFlags, SetShowAsAction and SetActionView ignore their arguments in this
        /// stub, unlike Android, which keeps them and uses them to place the item or show its
        /// action view in the action bar.
        /// </summary>
        public IMenuItem SetShowAsActionFlags(ShowAsAction actionEnum) => this;
        public void SetShowAsAction(ShowAsAction actionEnum) { }
        public IMenuItem SetActionView(View view) => this;
        public IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener l) { Listener = l; return this; }
        public override string ToString() => Title;
    }


    public interface IWindowManager : IJavaObject { Display DefaultDisplay { get; } }

    internal sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
    {
        internal static readonly WindowManagerImpl Instance = new WindowManagerImpl();
        public Display DefaultDisplay { get; } = new Display();
    }

    public class Display : Java.Lang.Object
    {
        public int Width => DisplayMetrics.Phone.WidthPixels;
        public int Height => DisplayMetrics.Phone.HeightPixels;
        public void GetSize(Android.Graphics.Point outSize) { outSize.X = Width; outSize.Y = Height; }
    }

    public enum SurfaceOrientation { Rotation0 = 0, Rotation90 = 1, Rotation180 = 2, Rotation270 = 3 }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        public WindowManagerFlags Flags { get; set; }
        public float Alpha { get; set; } = 1f;
        public GravityFlags Gravity { get; set; }
    }

    /// <summary>android.view.Window: holds the activity's content; FindViewById searches it.</summary>
    public class Window : Java.Lang.Object
    {
        internal Window(Context context) { Context = context; Decor = new FrameLayout_(context); }
        public Context Context { get; }
        internal readonly ViewGroup Decor;
        public View DecorView => Decor;
        public View PeekDecorView() => Decor;
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        public View FindViewById(int id) => Decor.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)Decor.FindViewById(id);
        public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);
        public void SetGravity(GravityFlags gravity) => Attributes.Gravity = gravity;
        /// <summary>
        /// SetTitle ignores the title in this stub, unlike Android, which sets the window's title.
        /// </summary>
        public void SetTitle(Java.Lang.ICharSequence title) { }
        public void SetContentView(View view) { Decor.RemoveAllViews(); if (view != null) Decor.AddView(view); }
        public void SetContentView(int layoutResID) => SetContentView(LayoutInflater.From(Context).Inflate(layoutResID, null));

        sealed class FrameLayout_ : ViewGroup { public FrameLayout_(Context c) : base(c) { } }
    }

    /// <summary>android.view.View: the state the screen shows and the events the user's fingers fire.</summary>
    public class View : Java.Lang.Object, Android.Graphics.Drawables.Drawable.ICallback
    {
        public const int NoId = -1;
        public View(Context context) { Context = context; }
        /// <summary>
        /// These constructors ignore attrs and the style arguments in this stub, unlike Android's
        /// View, which reads attributes such as padding, background and visibility from them; here
        /// LayoutInflater.Apply sets a few of them after construction.
        /// </summary>
        public View(Context context, IAttributeSet attrs) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyle) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) { }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) { }

        public Context Context { get; internal set; }
        public Android.Content.Res.Resources Resources => Phone.Current.Resources;
        public virtual int Id { get; set; } = NoId;
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public virtual Java.Lang.Object Tag { get; set; }
        readonly Dictionary<int, Java.Lang.Object> tags = new Dictionary<int, Java.Lang.Object>();
        public bool Clickable { get; set; }
        public string ContentDescription { get; set; }
        public float Alpha { get; set; } = 1f;
        public IViewParent Parent { get; internal set; }
        public View RootView { get { View v = this; while (v.Parent is View p) v = p; return v; } }
        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }
        public Drawable Background { get; set; }
        internal Color? BackgroundColor;
        public void SetBackgroundColor(Color color) { BackgroundColor = color; Background = new ColorDrawable(color); }
        public void SetBackgroundResource(int resid) { Background = resid == 0 ? null : Phone.Current.Resources.GetDrawable(resid); }
        public void SetBackgroundDrawable(Drawable d) => Background = d;
        public virtual void SetBackground(Drawable d) => Background = d;
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public virtual void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
        public void SetLayerType(LayerType layerType, Paint paint) { }
        /// <summary>
        /// IsShown checks only Visibility up the parent chain in this stub, so a visible view that
        /// is not attached to a window gives true, unlike Android, which also requires the view to
        /// be attached.
        /// </summary>
        public bool IsShown { get { for (View v = this; v != null; v = v.Parent as View) if (v.Visibility != ViewStates.Visible) return false; return true; } }
        public bool IsFocused { get; private set; }
        /// <summary>
        /// RequestFocus always sets IsFocused and returns true in this stub, without checking
        /// focusability or clearing focus elsewhere, unlike Android, which can refuse and moves
        /// focus away from the view that held it.
        /// </summary>
        public bool RequestFocus() { IsFocused = true; return true; }
        /// <summary>
        /// Every view returns the same shared token in this stub, even when detached, unlike
        /// Android, where WindowToken is null for a view not attached to a window.
        /// </summary>
        public IBinder WindowToken => Binder.Token;

        // geometry: a stand-in lays nothing out; sizes come from the layout params or what the view measured
        internal int width, height;
        public int Width => width;
        public int Height => height;
        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right => Left + width;
        public int Bottom => Top + height;
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) { width = measuredWidth; height = measuredHeight; }
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) => SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }
        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }
        /// <summary>
        /// Left and Top are never set in this stub, so both locations come out as zero, unlike
        /// Android, which adds the offsets of all parents and of the window.
        /// </summary>
        public void GetLocationOnScreen(int[] location) { location[0] = Left; location[1] = Top; }
        public void GetLocationInWindow(int[] location) { location[0] = Left; location[1] = Top; }
        /// <summary>
        /// RequestLayout does nothing in this stub, unlike Android, which schedules a new measure
        /// and layout pass.
        /// </summary>
        public virtual void RequestLayout() { }
        public void InvalidateDrawable(Drawable who) { }
        public void ScheduleDrawable(Drawable who, Java.Lang.IRunnable what, long when) { }
        public void UnscheduleDrawable(Drawable who, Java.Lang.IRunnable what) { }
        public virtual void Draw(Canvas canvas) { OnDraw(canvas); DispatchDraw(canvas); }
        protected virtual void OnDraw(Canvas canvas) { }
        protected virtual void DispatchDraw(Canvas canvas) { }
        protected virtual void OnAttachedToWindow() { }
        protected virtual void OnDetachedFromWindow() { }
        protected virtual void OnFinishInflate() { }
        internal void FinishInflate() => OnFinishInflate();
        public Bitmap DrawingCache => Bitmap.CreateBitmap(Math.Max(1, width), Math.Max(1, height), Bitmap.Config.Argb8888);

        public bool Post(Action action) { Phone.Current.Post(action); return true; }
        public bool PostDelayed(Action action, long delayMillis) { Phone.Current.PostDelayed(action, delayMillis); return true; }

        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);

        public View FindViewById(int id) => Find(v => v.Id == id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        public View FindViewWithTag(Java.Lang.Object tag) => Find(v => Equals(v.Tag, tag));
        internal virtual View Find(Func<View, bool> match) => match(this) ? this : null;

        // events and listeners
        public interface IOnClickListener : IJavaObject { void OnClick(View v); }
        public interface IOnLongClickListener : IJavaObject { bool OnLongClick(View v); }
        public interface IOnTouchListener : IJavaObject { bool OnTouch(View v, MotionEvent e); }
        public interface IOnKeyListener : IJavaObject { bool OnKey(View v, Keycode keyCode, KeyEvent e); }
        public interface IOnFocusChangeListener : IJavaObject { void OnFocusChange(View v, bool hasFocus); }

        public class LongClickEventArgs : EventArgs { public LongClickEventArgs(bool handled) { Handled = handled; } public bool Handled { get; set; } }
        public class TouchEventArgs : EventArgs { public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; } public bool Handled { get; set; } public MotionEvent Event { get; } }
        public class KeyEventArgs : EventArgs { public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; } public bool Handled { get; set; } public Keycode KeyCode { get; } public KeyEvent Event { get; } }
        public class FocusChangeEventArgs : EventArgs { public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; } public bool HasFocus { get; } }

        EventHandler click;
        public event EventHandler Click { add { click += value; Clickable = true; } remove { click -= value; } }
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<KeyEventArgs> KeyPress;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        IOnClickListener clickListener; IOnLongClickListener longClickListener; IOnTouchListener touchListener;
        public void SetOnClickListener(IOnClickListener l) { clickListener = l; Clickable = true; }
        internal virtual bool HasClickHandler => click != null || clickListener != null;
        internal bool HasTouch => Touch != null || touchListener != null;

        public virtual bool PerformClick()
        {
            if (!HasClickHandler) return false;
            click?.Invoke(this, EventArgs.Empty);
            clickListener?.OnClick(this);
            return true;
        }
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (Touch != null) { var a = new TouchEventArgs(true, e); Touch(this, a); if (a.Handled) return true; }
            if (touchListener != null && touchListener.OnTouch(this, e)) return true;
            return OnTouchEvent(e);
        }
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            // A click fires on any Up for a clickable view in this stub, with no check for an
            // earlier Down or that the finger is still inside the view, unlike Android, which
            // checks both.
            if (e.Action == MotionEventActions.Up && (Clickable || HasClickHandler)) { PerformClick(); return true; }
            return Clickable;
        }
        internal bool FireKey(Keycode code, KeyEvent e) { if (KeyPress == null) return false; var a = new KeyEventArgs(true, code, e); KeyPress(this, a); return a.Handled; }
        internal void FireFocus(bool has) { IsFocused = has; FocusChange?.Invoke(this, new FocusChangeEventArgs(has)); }
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;

        /// <summary>What the screen prints for this view, after its class (text, hint, state).</summary>
        internal virtual string Describe() => null;
        /// <summary>The views the screen prints under this one.</summary>
        internal virtual IEnumerable<View> ScreenChildren => Enumerable.Empty<View>();
        internal virtual void OnShownOnScreen() { }
    }

    /// <summary>android.view.ViewGroup: children in order.</summary>
    public class ViewGroup : View, IViewParent
    {
        internal readonly List<View> children = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        IViewParent IViewParent.Parent => Parent;

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public int IndexOfChild(View child) => children.IndexOf(child);
        public virtual void AddView(View child) => AddView(child, -1);
        public virtual void AddView(View child, int index) => AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams());
        public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);
        public virtual void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));
        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child == null) throw new Java.Lang.IllegalArgumentException("Cannot add a null child view to a ViewGroup");
            if (child.Parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters = @params;
            child.Parent = this;
            if (index < 0 || index > children.Count) children.Add(child); else children.Insert(index, child);
        }
        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        public virtual void RemoveView(View view) { if (children.Remove(view)) view.Parent = null; }
        public virtual void RemoveViewAt(int index) { var v = children[index]; children.RemoveAt(index); v.Parent = null; }
        public virtual void RemoveViews(int start, int count) { for (int i = 0; i < count; i++) RemoveViewAt(start); }
        public virtual void RemoveAllViews() { foreach (var c in children) c.Parent = null; children.Clear(); }
        internal override View Find(Func<View, bool> match)
        {
            if (match(this)) return this;
            foreach (var c in FindChildren) { var r = c.Find(match); if (r != null) return r; }
            return null;
        }
        internal virtual IEnumerable<View> FindChildren => children.ToList();
        internal override IEnumerable<View> ScreenChildren => children.ToList();
        /// <summary>
        /// Touches go only to this group itself in this stub, never to a child under the finger,
        /// unlike Android's ViewGroup, which dispatches to the child that contains the touch point.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent e) => OnInterceptTouchEvent(e) ? OnTouchEvent(e) : base.DispatchTouchEvent(e);
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        public class LayoutParams : Java.Lang.Object
        {
            public const int FillParent = -1, MatchParent = -1, WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) { Width = source.Width; Height = source.Height; }
            /// <summary>
            /// This constructor ignores attrs and always gives WrapContent for both sizes in this
            /// stub, unlike Android, which reads layout_width and layout_height and throws if
            /// either is missing.
            /// </summary>
            public LayoutParams(Context c, IAttributeSet attrs) { Width = WrapContent; Height = WrapContent; }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source) { }
            public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }
    }

    /// <summary>android.view.LayoutInflater: builds views from Resources/layout/NAME.xml beside the app.</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        protected LayoutInflater(Context context) { Context = context; }
        public Context Context { get; }
        public static LayoutInflater From(Context context) => new Impl(context);
        sealed class Impl : LayoutInflater { public Impl(Context c) : base(c) { } }
        const string AndroidNs = "http://schemas.android.com/apk/res/android";

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var table = Phone.Current.Resources.Table;
            var name = table.Name(resource, "Layout");
            var file = System.IO.Path.Combine(table.ResourcesFolder, "layout", name + ".xml");
            if (!File.Exists(file)) throw new InflateException("Binary XML file: layout/" + name + ".xml not found (" + file + ")");
            var doc = XDocument.Load(file);
            var top = doc.Root;
            if (top.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot) throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                foreach (var c in top.Elements()) AddTo(root, c);
                return root;
            }
            var view = Build(top);
            // With a null root the top element keeps the layout params set by Apply in this stub,
            // unlike Android, which drops the top element's layout_ attributes when no root is
            // given.
            if (root != null)
            {
                view.LayoutParameters = view.LayoutParameters ?? new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                if (attachToRoot) { root.AddView(view, view.LayoutParameters); return root; }
            }
            return view;
        }

        void AddTo(ViewGroup parent, XElement e)
        {
            if (e.Name.LocalName == "include")
            {
                // An include in this stub copies only the id and visibility onto the included
                // view, unlike Android, which also applies the include's layout_ attributes when
                // both width and height are given.
                var layout = (string)e.Attribute("layout");
                var id = Phone.Current.Resources.Table.Id("layout", layout.Substring(layout.IndexOf('/') + 1));
                var v = Inflate(id, parent, false);
                var idAttr = e.Attribute(XName.Get("id", AndroidNs));
                if (idAttr != null) v.Id = IdOf(idAttr.Value);
                var vis = (string)e.Attribute(XName.Get("visibility", AndroidNs));
                if (vis != null) v.Visibility = vis == "gone" ? ViewStates.Gone : vis == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
                parent.AddView(v);
                return;
            }
            // A requestFocus element is skipped in this stub, unlike Android, which requests focus
            // on the enclosing view.
            if (e.Name.LocalName == "requestFocus") return;
            var child = Build(e);
            parent.AddView(child, child.LayoutParameters);
        }

        static readonly string[] prefixes = { "Android.Widget.", "Android.Views.", "Android.Webkit." };
        internal static Type ViewType(string name)
        {
            Type t = null;
            if (!name.Contains('.'))
                t = prefixes.Select(p => typeof(View).Assembly.GetType(p + name)).FirstOrDefault(x => x != null);
            if (t == null)
            {
                var candidates = new[] { name, string.Join(".", name.Split('.').Select(s => s.Length > 0 ? char.ToUpperInvariant(s[0]) + s.Substring(1) : s)) };
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                    foreach (var c in candidates) { t = asm.GetType(c); if (t != null) break; }
                    // keep looking
            }
            if (t == null)
            {
                var simple = name.Split('.').Last();
                t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException ex) { return ex.Types.Where(x => x != null); } })
                    .FirstOrDefault(x => typeof(View).IsAssignableFrom(x) && string.Equals(x.FullName, name, StringComparison.OrdinalIgnoreCase));
                if (t == null && name.StartsWith("android.")) t = prefixes.Select(p => typeof(View).Assembly.GetType(p + simple)).FirstOrDefault(x => x != null);
            }
            return t;
        }

        internal static int IdOf(string value)
        {
            if (value.StartsWith("@android:id/")) return Android.Resource.Id.ByName(value.Substring(12));
            var n = value.Substring(value.IndexOf('/') + 1);
            return Phone.Current.Resources.Table.IdOrNew(n);
        }

        View Build(XElement e)
        {
            var name = e.Name.LocalName == "view" ? (string)e.Attribute("class") : e.Name.LocalName;
            // A fragment element becomes an empty FrameLayout in this stub, unlike Android, which
            // creates and attaches the named fragment.
            if (e.Name.LocalName == "fragment") name = "FrameLayout";
            var type = ViewType(name) ?? throw new InflateException("Binary XML file: Error inflating class " + name);
            var attrs = new XmlAttributeSet(e);
            View view;
            var ctor2 = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context), typeof(IAttributeSet) }, null);
            try
            {
                if (ctor2 != null) view = (View)ctor2.Invoke(new object[] { Context, attrs });
                else
                {
                    var ctor1 = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context) }, null)
                        ?? throw new InflateException("Binary XML file: Error inflating class " + name + ": no constructor (Context, IAttributeSet) or (Context)");
                    view = (View)ctor1.Invoke(new object[] { Context });
                }
            }
            catch (TargetInvocationException ex) { throw new InflateException("Binary XML file: Error inflating class " + name, ex.InnerException); }
            Apply(view, e);
            if (view is ViewGroup g)
                foreach (var c in e.Elements()) AddTo(g, c);
            else if (e.HasElements && !(view is ViewGroup))
                foreach (var c in e.Elements().Where(c => c.Name.LocalName != "requestFocus")) throw new InflateException(name + " is not a ViewGroup and cannot hold <" + c.Name.LocalName + ">");
            view.FinishInflate();
            return view;
        }

        static int Dim(string v)
        {
            if (v == null) return ViewGroup.LayoutParams.WrapContent;
            if (v == "match_parent" || v == "fill_parent") return ViewGroup.LayoutParams.MatchParent;
            if (v == "wrap_content") return ViewGroup.LayoutParams.WrapContent;
            try { return (int)(v.StartsWith("@dimen/") ? Phone.Current.Resources.GetDimension(Phone.Current.Resources.Table.Id("dimen", v.Substring(7))) : TypedValue.ParseDimension(v)); }
            catch (Exception) { return ViewGroup.LayoutParams.WrapContent; }
        }

        internal static string Text(string v)
        {
            if (v == null) return null;
            var res = Phone.Current.Resources;
            if (v.StartsWith("@string/")) return res.GetString(res.Table.Id("string", v.Substring(8)));
            if (v.StartsWith("@android:string/")) return Android.Resource.String.Text(v.Substring(16));
            return ResourceTable.Unescape(v);
        }

        void Apply(View view, XElement e)
        {
            string A(string n) => (string)e.Attribute(XName.Get(n, AndroidNs));
            var id = A("id");
            if (id != null) view.Id = IdOf(id);
            var lp = new ViewGroup.MarginLayoutParams(Dim(A("layout_width")), Dim(A("layout_height")));
            view.LayoutParameters = lp;
            var vis = A("visibility");
            if (vis != null) view.Visibility = vis == "gone" ? ViewStates.Gone : vis == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (A("enabled") == "false") view.Enabled = false;
            if (A("clickable") == "true") view.Clickable = true;
            if (A("tag") != null) view.Tag = new Java.Lang.String(Text(A("tag")));
            if (A("contentDescription") != null) view.ContentDescription = Text(A("contentDescription"));
            var bg = A("background");
            // Only a handful of attributes are applied in this stub, and a background only when it
            // is a color starting with #, unlike Android, which also resolves drawable references
            // and many more attributes such as padding, gravity and text size.
            if (bg != null && bg.StartsWith("#")) { try { view.SetBackgroundColor(Color.ParseColor(bg)); } catch (Exception) { } }
            if (view is Android.Widget.TextView tv)
            {
                if (A("text") != null) tv.Text = Text(A("text"));
                if (A("hint") != null) tv.Hint = Text(A("hint"));
                var input = A("inputType") ?? "";
                if (input.Contains("Password") || A("password") == "true") tv.InputType |= Android.Text.InputTypes.TextVariationPassword;
                if (input.Contains("number")) tv.InputType |= Android.Text.InputTypes.ClassNumber;
                if (view is Android.Widget.CompoundButton cb && A("checked") == "true") cb.Checked = true;
            }
            if (view is Android.Widget.LinearLayout ll && A("orientation") == "vertical") ll.Orientation = Android.Widget.Orientation.Vertical;
        }
    }

    public class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message) { }
        public InflateException(string message, Exception inner) : base(message + ": " + inner?.Message) { InnerCause = inner; }
        public Exception InnerCause { get; }
    }

    /// <summary>The attributes of one layout element, as an IAttributeSet.</summary>
    internal sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        readonly List<XAttribute> attrs;
        public XmlAttributeSet(XElement e) { attrs = e.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList(); }
        public int AttributeCount => attrs.Count;
        public string GetAttributeName(int index) => attrs[index].Name.LocalName;
        public string GetAttributeValue(int index) => attrs[index].Value;
        public string GetAttributeValue(string namespaceURI, string name) => attrs.FirstOrDefault(a => a.Name.LocalName == name && (namespaceURI == null || a.Name.NamespaceName == namespaceURI))?.Value;
        public int GetAttributeIntValue(string ns, string attribute, int defaultValue) => int.TryParse(GetAttributeValue(ns, attribute), out var v) ? v : defaultValue;
        public bool GetAttributeBooleanValue(string ns, string attribute, bool defaultValue) => bool.TryParse(GetAttributeValue(ns, attribute), out var v) ? v : defaultValue;
        public int GetAttributeResourceValue(string ns, string attribute, int defaultValue)
        {
            var v = GetAttributeValue(ns, attribute);
            if (v == null || !v.StartsWith("@")) return defaultValue;
            var slash = v.IndexOf('/');
            return Phone.Current.Resources.Table.Id(v.Substring(1, slash - 1).TrimStart('+'), v.Substring(slash + 1));
        }
        public string IdAttribute => GetAttributeValue(null, "id");
    }

    public interface IBinder : IJavaObject { }
    internal sealed class Binder : Java.Lang.Object, IBinder { internal static readonly Binder Token = new Binder(); }
}

namespace Android.Views.Animations
{
}

namespace Android.Views.InputMethods
{
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }
    [Flags] public enum ShowFlags { Implicit = 1, Forced = 2 }
    [Flags] public enum ShowSoftInputFlags { None = 0, Implicit = 1, Forced = 2 }
    public enum ImeAction { ImeNull = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7 }

    /// <summary>The keyboard: the stand-in has none to show or hide.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => true;
    }
}
