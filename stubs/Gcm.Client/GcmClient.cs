// Stands in for the Gcm.Client library (Google Cloud Messaging client for Xamarin.Android).
// There is no push service here: Register makes the registration id locally (from the app's package,
// an id kept for this install and the sender ids) and broadcasts it as the REGISTRATION intent Google
// would send; the app's GcmBroadcastReceiverBase<TService> starts TService, whose OnHandleIntent (on the
// IntentService's worker thread) calls OnRegistered. A push message is an intent with the action
// com.google.android.c2dm.intent.RECEIVE and its extras, delivered by the phone to the same receiver,
// which ends in OnMessage(context, intent).
using System;
using System.Security.Cryptography;
using System.Text;
using Android.App;
using Android.Content;

namespace Gcm.Client
{
	internal static class Constants
	{
		public const string INTENT_FROM_GCM_REGISTRATION_CALLBACK = "com.google.android.c2dm.intent.REGISTRATION";
		public const string INTENT_FROM_GCM_MESSAGE = "com.google.android.c2dm.intent.RECEIVE";
		public const string EXTRA_REGISTRATION_ID = "registration_id";
		public const string EXTRA_UNREGISTERED = "unregistered";
		public const string EXTRA_ERROR = "error";
		public const string EXTRA_SPECIAL_MESSAGE = "message_type";
		public const string VALUE_DELETED_MESSAGES = "deleted_messages";
		public const string EXTRA_TOTAL_DELETED = "total_deleted";
		public const string ERROR_SERVICE_NOT_AVAILABLE = "SERVICE_NOT_AVAILABLE";
	}

	public static class GcmClient
	{
		const string Prefs = "com.google.android.gcm";

		public static void Register(Context context, params string[] senderIds)
		{
			Context app = context.ApplicationContext ?? context;
			ISharedPreferences prefs = app.GetSharedPreferences(Prefs, FileCreationMode.Private);
			string install = prefs.GetString("installId", null);
			if (install == null)
			{
				install = Guid.NewGuid().ToString("N");
				prefs.Edit().PutString("installId", install).Commit();
			}
			byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(app.PackageName + "|" + install + "|" + string.Join(",", senderIds ?? new string[0])));
			string regId = "APA91b" + Convert.ToBase64String(hash).Replace('+', '-').Replace('/', '_').TrimEnd('=');
			Intent intent = new Intent(Constants.INTENT_FROM_GCM_REGISTRATION_CALLBACK);
			intent.PutExtra(Constants.EXTRA_REGISTRATION_ID, regId);
			Deliver(app, intent);
		}

		/// <summary>
		/// Broadcasts the unregistered answer at once; the Gcm.Client library instead sends an
		/// unregister request to Google's service and waits for its reply.
		/// </summary>
		public static void UnRegister(Context context)
		{
			Context app = context.ApplicationContext ?? context;
			Intent intent = new Intent(Constants.INTENT_FROM_GCM_REGISTRATION_CALLBACK);
			intent.PutExtra(Constants.EXTRA_UNREGISTERED, app.PackageName);
			Deliver(app, intent);
		}

		public static string GetRegistrationId(Context context)
		{
			Context app = context.ApplicationContext ?? context;
			return app.GetSharedPreferences(Prefs, FileCreationMode.Private).GetString("regId", "");
		}

		internal static void SetRegistrationId(Context context, string regId)
		{
			context.GetSharedPreferences(Prefs, FileCreationMode.Private).Edit().PutString("regId", regId).Commit();
		}

		// Google's answer, broadcast to the app's receiver (GcmBroadcastReceiverBase<TService>)
		static void Deliver(Context app, Intent intent)
		{
			intent.AddCategory(app.PackageName);
			app.SendBroadcast(intent);
		}
	}

	public abstract class GcmBroadcastReceiverBase<TService> : BroadcastReceiver where TService : GcmServiceBase
	{
		public override void OnReceive(Context context, Intent intent)
		{
			intent.SetClass(context, typeof(TService));
			context.StartService(intent);
		}
	}

	public abstract class GcmServiceBase : IntentService
	{
		protected readonly string[] SenderIds;

		public GcmServiceBase(params string[] senderIds) : base("GCMIntentService-" + string.Join(",", senderIds ?? new string[0]))
		{
			SenderIds = senderIds;
		}

		protected abstract void OnMessage(Context context, Intent intent);
		protected abstract void OnError(Context context, string errorId);
		protected abstract void OnRegistered(Context context, string registrationId);
		protected abstract void OnUnRegistered(Context context, string registrationId);

		protected virtual void OnDeletedMessages(Context context, int total)
		{
		}

		protected virtual bool OnRecoverableError(Context context, string errorId)
		{
			return true;
		}

		protected override void OnHandleIntent(Intent intent)
		{
			Context context = ApplicationContext ?? this;
			string action = intent.Action;
			if (action == Constants.INTENT_FROM_GCM_REGISTRATION_CALLBACK)
			{
				string regId = intent.GetStringExtra(Constants.EXTRA_REGISTRATION_ID);
				string error = intent.GetStringExtra(Constants.EXTRA_ERROR);
				if (intent.GetStringExtra(Constants.EXTRA_UNREGISTERED) != null)
				{
					string old = GcmClient.GetRegistrationId(context);
					GcmClient.SetRegistrationId(context, "");
					OnUnRegistered(context, old);
				}
				else if (error == Constants.ERROR_SERVICE_NOT_AVAILABLE)
				{
					// The returned value is ignored here, so no retry follows; in Gcm.Client a
					// true result schedules another registration attempt after a back-off delay.
					OnRecoverableError(context, error);
				}
				else if (error != null)
				{
					OnError(context, error);
				}
				else
				{
					GcmClient.SetRegistrationId(context, regId);
					OnRegistered(context, regId);
				}
			}
			else if (action == Constants.INTENT_FROM_GCM_MESSAGE)
			{
				if (intent.GetStringExtra(Constants.EXTRA_SPECIAL_MESSAGE) == Constants.VALUE_DELETED_MESSAGES)
				{
					int total;
					int.TryParse(intent.GetStringExtra(Constants.EXTRA_TOTAL_DELETED), out total);
					OnDeletedMessages(context, total);
				}
				else
				{
					OnMessage(context, intent);
				}
			}
		}
	}
}
