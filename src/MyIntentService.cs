/*
 * Turns push messages into notifications. RunIntentInService acquires a shared partial wake lock
 * and then starts this IntentService. The service handles only the C2DM RECEIVE action, stores
 * every extra as text under "last_msg", posts a notification built from the "alert" extra, and
 * releases the wake lock in a finally block. A separate receiver launches the splash screen once
 * the device has finished booting.
 */
using System;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Locations;
using System.Data;
using Android.Media;
using Vici.CoolStorage;
using Android.Support.V4.App;

namespace belreria
{
    [Service]
    public class MyIntentService : IntentService
    {
        private static PowerManager.WakeLock sWakeLock;
        private static object LOCK = new object();

        public static void RunIntentInService(Context context, Intent intent)
        {
            // The lock guards only the lazy creation, so exactly one wake lock object is created
            // and shared.
            lock (LOCK)
            {
                if (sWakeLock == null)
                {
                    PowerManager pm = PowerManager.FromContext(context);
                    sWakeLock = pm.NewWakeLock(WakeLockFlags.Partial, "My WakeLock Tag");
                }
            }
            // Each acquire here is paired with the release in OnHandleIntent's finally block,
            // whatever action the intent carries.
            sWakeLock.Acquire();
            intent.SetClass(context, typeof(MyIntentService));
            context.StartService(intent);
        }

        protected override void OnHandleIntent(Intent intent)
        {
            try
            {
                Context context = this.ApplicationContext;
                if (intent.Action.Equals("com.google.android.c2dm.intent.RECEIVE"))
                {
                    HandleMessage(context, intent);
                }
            }
            finally
            {
                lock (LOCK)
                {
                    if (sWakeLock != null)
                        sWakeLock.Release();
                }
            }
        }

        private void HandleMessage(Context context, Intent intent)
        {     
            StringBuilder builder = new StringBuilder();

            if (intent != null && intent.Extras != null)
            {
                foreach (string key in intent.Extras.KeySet())
                {
                    // Each extra becomes one "key=value" line in the stored text.
                    builder.AppendLine(key + "=" + intent.Extras.Get(key).ToString());
                }
            }
       
            ISharedPreferences prefs = GetSharedPreferences(context.PackageName, FileCreationMode.Private);
            ISharedPreferencesEditor editor = prefs.Edit();
            editor.PutString("last_msg", builder.ToString());
            editor.Commit();
            // Convert.ToString turns a missing "alert" extra into an empty string.
            createNotification(this.Resources.GetString(Resource.String.Msg041), Convert.ToString(intent.Extras.Get("alert")));
        }

        private void createNotification(string title, string desc)
        {
            // Get the notification manager service.
            NotificationManager mNotificationManager = GetSystemService(Context.NotificationService) as NotificationManager;
            Intent generalIntent = new Intent(this, typeof(MainActivity));
            
            // Devices older than Honeycomb use the legacy Notification constructor, while newer
            // ones use the builder with big-text style.
            if (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
            {
                Notification notification = new Notification(Resource.Drawable.n, title);
                notification.Flags = NotificationFlags.AutoCancel;
                notification.SetLatestEventInfo(this, title, desc, PendingIntent.GetActivity(this, 0, generalIntent, 0));
                // Casting the ticks to int keeps only the low 32 bits, so successive notifications
                // usually get different ids and do not replace each other.
                mNotificationManager.Notify((int)DateTime.UtcNow.Ticks, notification);

            }
            else
            {
                Notification.Builder builder = new Notification.Builder(this);
                Notification.BigTextStyle bigTextStyle = new Notification.BigTextStyle();
                bigTextStyle.BigText(desc);
                bigTextStyle.SetSummaryText("Agency Tag Line");
                builder.SetDefaults(NotificationDefaults.Vibrate | NotificationDefaults.Sound | NotificationDefaults.Lights);
                Notification notification = builder.SetContentIntent(PendingIntent.GetActivity(this, 0, generalIntent, 0))
                                 .SetSmallIcon(Resource.Drawable.n)
                                 .SetTicker(desc)
                                 .SetAutoCancel(true)
                                 .SetContentTitle(title)
                                 .SetStyle(bigTextStyle)
                                 .Build();
                mNotificationManager.Notify((int)DateTime.UtcNow.Ticks, notification);
            }
        }
    }

    [BroadcastReceiver]
    [IntentFilter(new string[] { "android.intent.action.BOOT_COMPLETED" })]
    class BootCompletedBroadcastMessageReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            Intent start = new Intent(context, typeof(SplashActivity));
            // NewTask is needed because the activity is started from a receiver rather than from
            // an activity.
            start.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
            context.StartActivity(start);
        }
    }
}
