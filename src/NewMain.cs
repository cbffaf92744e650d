/*
 * Builds the app's home screen. OnCreate opens the local pol.db3 database, or downloads it on
 * first run. It then chooses a layout and button images from Vacancies.nLayout, Vacancies.nAgency
 * and the screen code, wires each button to another activity and attaches count badges. Nearly all
 * state lives in static Vacancies fields that other screens also read and change, such as
 * signedin, Synced, the cached images slots and the badge views. OnResume refreshes badges,
 * backgrounds and sign-in-dependent images, and for agency 3246 runs an onboarding flow keyed by
 * the stored "Step" value. Dialogs use Android's managed-dialog pair: OnCreateDialog builds each
 * id once, OnPrepareDialog refreshes some messages, and the show helpers set dialogMessage before
 * calling ShowDialog.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using System;
using Android.Net;
using System.IO;

using Android.Locations;
using System.Collections.Generic;
using System.Threading;
using Android.Content.PM;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using datamap;
using Vici.CoolStorage;
using Android.Graphics.Drawables;
using System.Xml.Linq;
using Android.Telephony;
using Newtonsoft.Json;

namespace belreria
{
        /// <summary>
        /// Portrait is fixed both by this attribute and again in OnCreate through
        /// RequestedOrientation. OnTouch still checks the orientation that OnConfigurationChanged
        /// records, so that field and this setting must be changed together if rotation is ever
        /// allowed.
        /// </summary>
        [Activity (Label = "Home", ScreenOrientation = ScreenOrientation.Portrait)]			
        public class MainActivity : ActivityA,  View.IOnTouchListener
        {
           
            /// <summary>
            /// Holds the last dialog prepared for ids 1, 2, 3 or 9, the only place it is assigned.
            /// dismissDialog closes it before another message dialog opens, so dialogs with other
            /// ids are not tracked or closed through this field.
            /// </summary>
            protected Dialog currentDialog;
	        /// <summary>
	        /// Text passed from the show helpers and from the push-message code to the dialogs.
	        /// OnPrepareDialog reads it for ids 1, 2, 3 and 9 on every showing, while id 5 reads it
	        /// only once, when that dialog is first built.
	        /// </summary>
	        private string dialogMessage;
             protected const int MESSAGE_DIALOG = 2;
           
              /// <summary>
              /// Web address cut out of a saved push message at the end of OnCreate. Dialog 5's Yes
              /// handler reads the field at click time, not when the dialog is built, so the most
              /// recently extracted link is the one opened.
              /// </summary>
              private string strLink;
          
            /// <summary>
            /// Starts as Portrait and is replaced only by OnConfigurationChanged; OnTouch is its
            /// only reader.
            /// </summary>
            private Android.Content.Res.Orientation orientation = Android.Content.Res.Orientation.Portrait;
              /// <summary>
              /// Scroll container that takes the background image. It stays null until OnCreate
              /// finds Resource.Id.scroller, which is why OnResume checks it before setting a
              /// drawable.
              /// </summary>
              private ScrollView sv;
	         	
		    /// <summary>
		    /// Passes the result straight to the base class; no request code is handled here.
		    /// </summary>
		    public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) 
		    {
		        base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
		    }
           
	        /// <summary>
	        /// Android calls this once per dialog id and then keeps reusing that instance, so any
	        /// text set here stays fixed unless OnPrepareDialog changes it. Ids 1, 2, 3 and 9 get
	        /// their real message there. Ids 4 and 6 carry fixed text, and id 5 takes dialogMessage
	        /// only when it is first built. Unknown ids fall through to the base class.
	        /// </summary>
	        protected override Dialog OnCreateDialog(int id)
	        {
	            switch (id)
	            {
	                   // Login prompt used by every handler that needs a signed-in user. OK opens
	                   // Profile so the user can sign in from there.
	                   case 9:
                        AlertDialog.Builder builder9 = new AlertDialog.Builder(this);
                        // This text is overwritten with dialogMessage by OnPrepareDialog before
                        // each showing, as are the matching lines for ids 1, 2 and 3.
                        builder9.SetMessage("                                 ");    
                        builder9.SetPositiveButton(Resource.String.button_ok, (a, b) =>
                        {
                            Intent i = new Intent(this, typeof(Profile));
                            // SingleTop stops a second copy being stacked when the target is
                            // already on top. NewTask is set on nearly every navigation intent in
                            // this activity, and a maintainer adding a target should keep the same
                            // pair for consistent back-stack behaviour.
                            i.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                            StartActivity(i);
                        });
                        return builder9.Create();
                    // Plain message dialog opened by showCustomDialog(text). Its OK handler is
                    // empty, so pressing it only closes the dialog.
                    case 1:
                    AlertDialog.Builder builder1 = new AlertDialog.Builder(this);
                    builder1.SetMessage("                                 ");    
                    builder1.SetPositiveButton(Resource.String.button_ok, (a, b) =>
                    {
                     });
                    return builder1.Create();
                      // Exit dialog opened by showexit. OnCreate uses it when the database file is
                      // missing and no network is available. OK kills the app's own process,
                      // because the home screen has no data to work with.
                      case 2:
                        AlertDialog.Builder builder2 = new AlertDialog.Builder(this);
                        builder2.SetMessage("                                 ");    
                        builder2.SetPositiveButton(Resource.String.button_ok, (a, b) =>
			        {
			            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
	                 });
                    return builder2.Create();
                    // Call dialog opened by shownumber. Yes dials the current agency's first
                    // office, and No only closes it.
                    case 3:
                        AlertDialog.Builder builder3 = new AlertDialog.Builder(this);
                        builder3.SetMessage("                                 ");    
                        builder3.SetPositiveButton(Resource.String.Yes, (a, b) =>
			            {
                              // The agency row is read again when the button is pressed and
                              // Offices[0] is used, so the stored agency must have at least one
                              // office with a telephone number.
                              var agency = CSObject<Agency, int>.ReadSafe(Vacancies.nAgency);
                                       // ActionCall places the call straight away rather than
                                       // opening the dialer; on Android that requires the
                                       // CALL_PHONE permission to be granted.
                                       Intent intent = new Intent(Intent.ActionCall);
                                     intent.SetData(Android.Net.Uri.Parse("tel:" + agency.Offices[0].Telephone));
                               StartActivity(intent);

                        });
                        builder3.SetNegativeButton(Resource.String.No, (a, b) =>
                        {
                        });
                    return builder3.Create();
                    // Discard prompt that OnResume shows while Vacancies.bSend is set. The Yes and
                    // No handlers decide whether the pending hour changes are thrown away or
                    // resumed.
                    case 4:
                        AlertDialog.Builder builder4 = new AlertDialog.Builder(this);
                        builder4.SetMessage("Unsent Changed will be lost. Are you sure you want to discard your changes?");
                        builder4.SetPositiveButton(Resource.String.Yes, (a, b) =>
                        {
                      
                            // Yes copies m_Hoursy back over m_Hoursx, saves through Update, then
                            // clears bSend, which stops OnResume from showing this prompt again.
                            Vacancies.m_Hoursx = Vacancies.m_Hoursy;
                            Vacancies.Update();
                            Vacancies.bSend = false;

                        });
                        builder4.SetNegativeButton(Resource.String.No, (a, b) =>
                        {

                            // No sends the user back to the availability screen to carry on
                            // editing; bSend stays set, so the prompt returns on the next resume.
                            Intent intent3 = new Intent(this, typeof(availability));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                        });
                        return builder4.Create();
                    // Link dialog for push messages that contain a web address. Yes opens strLink
                    // in the browser. Because OnPrepareDialog has no case for 5, the message shown
                    // is whatever dialogMessage held when the dialog was first created.
                    case 5:
                        AlertDialog.Builder builder5 = new AlertDialog.Builder(this);
                        builder5.SetMessage(dialogMessage);    
                        builder5.SetPositiveButton(Resource.String.Yes, (a, b) =>
			        {
                           Intent browserIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(strLink));
                           StartActivity(browserIntent);
	                 });
                        builder5.SetNegativeButton(Resource.String.No, (a, b) =>
                        {
                        });
                    return builder5.Create();

                    // Shown by OnResume while Vacancies.Synced is false. The message and button
                    // labels switch to Welsh when Vacancies.nIRet is 1.
                    case 6:
                        AlertDialog.Builder builder6 = new AlertDialog.Builder(this);
                        builder6.SetMessage(Vacancies.nIRet == 1 ? "Nid yw eich newidiadau wedi'u synced?" : "Your changes have not been synced?");
                        builder6.SetPositiveButton(Vacancies.nIRet == 1 ? Resource.String.TryAgain : Resource.String.TryAgainEng, (a, b) =>
                        {
                            // here try again
                            if (Vacancies.bookings == null)
                            {
                                // With no bookings in memory, the copy saved under "NewAvail" is
                                // deserialized. bEnteredNoSync records that this session's data
                                // came from local storage rather than the server.
                                string strAvail = NSUserDefaults.StandardUserDefaults.StringForKey("NewAvail");
                                Vacancies.bEnteredNoSync = true;
                                Vacancies.bookings = JsonConvert.DeserializeObject<connex.Availability>(strAvail);
                            }

                            // SyncAvail receives the event list by ref, so it may replace the
                            // list. If it returns false, the whole availability is saved locally
                            // again with the current events and a centred toast explains this. If
                            // it returns true, both edit flags are cleared.
                            if (Vacancies.SyncAvail(ref Vacancies.bookings.Events) == false)
                            {
                                // The stored object repeats the candidate GUID, the fixed account
                                // fields and the agency GUID, so a later retry can send it without
                                // rebuilding anything.
                                Vacancies.StoreAvail(JsonConvert.SerializeObject(new connex.Availability { candidate_guid = Vacancies.strGUID, username = "<username>", password = "<password>", agency_guid = Vacancies.agency_guid, Events = Vacancies.bookings.Events }));
                                Toast toast = Toast.MakeText(this, "Unable to connect.  Your changes are saved locally on this device but not yet sent.  Press Sync again when you have a stable internet connection.",
                                                     ToastLength.Long);
                                toast.SetGravity(GravityFlags.Center, 0, 0);
                                toast.Show();

                            }
                            else
                            {
                                // Clearing both flags marks the edit session as finished. Synced
                                // itself is not changed here.
                                Vacancies.bEnteredNoSync = false;
                                Vacancies.bInEdit = false;
                            }
                        });
                        // Discard restores the downloaded copy through ReplaceStore. Synced goes
                        // back to true only when the session did not start from a locally saved
                        // copy, that is when bEnteredNoSync is false. Otherwise OnResume keeps
                        // showing this dialog.
                        builder6.SetNegativeButton(Vacancies.nIRet == 1 ? Resource.String.Discard : Resource.String.DiscardEng, (a, b) =>
                        {
                            // here replace the local store with the original downloaded copy
                            Vacancies.ReplaceStore();
                            if (Vacancies.bEnteredNoSync == false) Vacancies.Synced = true;
                            Vacancies.bInEdit = false;

                        });
                        return builder6.Create();


	                // Every id not listed above is built by the base Activity.
	                default:
	                    return base.OnCreateDialog(id);
	            }
	        }
            /// <summary>
            /// Runs before each showing of a managed dialog. For ids 1, 2, 3 and 9 it copies the
            /// current dialogMessage into the reused AlertDialog and records it in currentDialog.
            /// Other ids are passed to the base class unchanged.
            /// </summary>
            protected override void OnPrepareDialog(int id, Dialog dialog, Bundle args)
	        {
	            switch (id)
	            {
                    case 2:
                    case 9:
	                case 1:
                    case 3:
			            ((AlertDialog)dialog).SetMessage(dialogMessage);

			            // Storing the dialog here is what lets dismissDialog close it before the
			            // next message is shown.
			            currentDialog = dialog;
			            break;
	                default:
	                    base.OnPrepareDialog(id, dialog, args);
	                    break;
	            }
	        }
	        /// <summary>
	        /// The order matters. Any open message dialog is closed first, then the text is stored,
	        /// and only then is the dialog shown, because OnPrepareDialog reads dialogMessage
	        /// during ShowDialog. Example: showCustomDialog("Please Login to see your Diary.", 9)
	        /// shows the login dialog, whose OK opens Profile.
	        /// </summary>
	        protected void showCustomDialog(string text, int i) 
	        {
	            dismissDialog();
	            dialogMessage = text;
	            ShowDialog(i);

	        }
           /// <summary>
           /// Same three steps with id 1, a message whose only button just closes it.
           /// </summary>
           protected void showCustomDialog(string text)
	        {
	            dismissDialog();
	            dialogMessage = text;
	            ShowDialog(1);

	        }
             /// <summary>
             /// Same three steps with id 2, whose OK ends the process.
             /// </summary>
             protected void showexit(string text)
	        {
	            dismissDialog();
	            dialogMessage = text;
	            ShowDialog(2);

	        }
        /// <summary>
        /// Same three steps with id 3, whose Yes dials the agency's first office.
        /// </summary>
        protected void shownumber(string text)
        {
            dismissDialog();
            dialogMessage = text;
            ShowDialog(3);

        }
                /// <summary>
                /// Closes only the dialog recorded by OnPrepareDialog, and only while it is on
                /// screen; a null or hidden dialog is left alone.
                /// </summary>
                protected void dismissDialog()
	        {
		        if (currentDialog != null && currentDialog.IsShowing) {
			        currentDialog.Dismiss();
		        }
	        }
            /// <summary>
            /// Vacancies.Menus fills the menu. Returning true tells Android to display it.
            /// </summary>
            public override bool OnCreateOptionsMenu(IMenu menu)
            {
                 Vacancies.Menus(menu);
	                  
                 return true;
            }

            /// <summary>
            /// Refreshes state that other screens may have changed while this one was hidden: the
            /// onboarding step for agency 3246, the pending sync and send prompts, the background,
            /// the badge counts and the button images that depend on sign-in.
            /// </summary>
            protected override void OnResume()
            {
                base.OnResume();
                // Holds the formatted badge text. A count below 10 is padded with one space on
                // each side, so 7 becomes " 7 " while 12 stays "12".
                var badge = "";

                // Agency 3246 runs a stored step machine instead of the normal refresh and returns
                // inside this block, so nothing further down OnResume runs for it.
                if (Vacancies.nAgency == 3246)
                {
                    // Signed-out users are routed by step: "One" and "Two1" open SelectLang, "Two"
                    // opens SocialLogo, and any other value opens nothing.
                    if (!Vacancies.signedin)
                    {
                        // do step 1
                        String sStep = NSUserDefaults.StandardUserDefaults.StringForKey("Step");
                        // On first use the step is saved as "One", but the local sStep still holds
                        // the empty value, so no screen opens on this pass. The next resume then
                        // reads "One".
                        if (string.IsNullOrEmpty(sStep)) NSUserDefaults.StandardUserDefaults.SetString("One","Step");
                        if (sStep == "One")
                        {
                            Intent intent3 = new Intent(this, typeof(SelectLang));
                            intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                            StartActivity(intent3);
                        }
                        else if (sStep == "Two1")
                        {
                            Intent intent3 = new Intent(this, typeof(SelectLang));
                            intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                            StartActivity(intent3);
                        }
                        else if (sStep == "Two")
                        {
                            // Step "Two" while signed out goes to SocialLogo.
                            Intent intent3 = new Intent(this, typeof(SocialLogo));
                            intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                            StartActivity(intent3);
                        }
                        return;
                    }
                    else
                    {
                        // Signed-in users are routed by step: "Two" opens catfilterlist, "Last"
                        // translates the four language labels and advances to "End", and "End"
                        // resets the cycle to "One".
                        String sStep = NSUserDefaults.StandardUserDefaults.StringForKey("Step");
                        if (sStep == "Two")
                        {
                            Intent intent3 = new Intent(this, typeof(catfilterlist));
                            intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                            StartActivity(intent3);
                        }
                        else if (sStep == "Last")
                        {
                            // Each label's current text is passed through Vacancies.Find with 0,
                            // and the result is written back into the same label.
                            FindViewById<TextView>(Resource.Id.selLang1).Text = Vacancies.Find(FindViewById<TextView>(Resource.Id.selLang1).Text, 0);
                            FindViewById<TextView>(Resource.Id.selLang2).Text = Vacancies.Find(FindViewById<TextView>(Resource.Id.selLang2).Text, 0);
                            FindViewById<TextView>(Resource.Id.selLang3).Text = Vacancies.Find(FindViewById<TextView>(Resource.Id.selLang3).Text, 0);
                            FindViewById<TextView>(Resource.Id.selLang4).Text = Vacancies.Find(FindViewById<TextView>(Resource.Id.selLang4).Text, 0);
                            // Moving to "End" means the next signed-in resume resets the step to
                            // "One" instead of translating again.
                            NSUserDefaults.StandardUserDefaults.SetString("End", "Step");

                        }
                        else if (sStep == "End")
                        {

                            NSUserDefaults.StandardUserDefaults.SetString("One", "Step");

                        }
                        return;
                    }
                }

                // Both prompts can be requested in one resume, with id 6 requested before id 4.
                if (Vacancies.Synced == false) this.ShowDialog(6);

                if (Vacancies.bSend) this.ShowDialog(4);

                if (sv != null)
                {
                    // The old drawable is cleared before the new one is set. Agency 3009 uses
                    // background2, and every other agency uses the shared background built in
                    // OnCreate.
                    sv.SetBackgroundDrawable(null);
                    if (Vacancies.nAgency == 3009)
                        sv.SetBackgroundDrawable(Vacancies.background2);
                    else
                        sv.SetBackgroundDrawable(Vacancies.background);
                }
           
                // bv exists only after OnCreate has built badges, which happens only when the
                // database was present at start. On the first run after a download there is no
                // badge to update.
                if (Vacancies.bv != null)
                {
                    Console.WriteLine("Here");
                    // GetBadge refreshes the counts read next: nBadge drives the main badge, and
                    // oBadge the extra badge that only agency 3188 has.
                    Vacancies.GetBadge();
                    badge = Vacancies.nBadge.ToString();
                    if (Vacancies.nBadge < 10) badge = " " + badge + " ";
                    Vacancies.bv.Text = badge;
                    // A zero count hides the badge and any other count shows it, so a count that
                    // drops to zero after a visit to another screen disappears here.
                    if (Vacancies.nBadge == 0) Vacancies.bv.hide(); else Vacancies.bv.show();
                }
                if (Vacancies.nAgency == 3188)
                {
                    if (Vacancies.ov != null)
                    {
                        Console.WriteLine("Here");
                        Vacancies.GetBadge();
                        badge = Vacancies.oBadge.ToString();
                        if (Vacancies.oBadge < 10) badge = " " + badge + " ";
                        Vacancies.ov.Text = badge;
                        if (Vacancies.oBadge == 0) Vacancies.ov.hide(); else Vacancies.ov.show();
                    }
                }
                // Layout 2 is the one layout for which OnCreate builds no news badge nv, so it is
                // skipped here as well.
                if (Vacancies.nLayout != 2)
                {
                    if (Vacancies.nv != null)
                    {
                        // GetNewBadge refreshes newBadge before it is formatted with the same
                        // padding rule as the main badge.
                        Vacancies.GetNewBadge();
                        badge = Vacancies.newBadge.ToString();
                        if (Vacancies.newBadge < 10) badge = " " + badge + " ";
                        Vacancies.nv.Text = badge;
                        if (Vacancies.newBadge != 0) Vacancies.nv.show(); else Vacancies.nv.hide();

                    }
                }
                // Agencies 3121 and 3155 free the cached bitmaps in slots 13 to 16 before their
                // buttons are laid out again further down with the same slot numbers. The null
                // check on slot 13 stands in for the whole group.
                if ((Vacancies.nAgency == 3121) || (Vacancies.nAgency == 3155))
                {
                    if (Vacancies.images[13] != null)
                    {
                        Vacancies.images[13].Recycle();
                        Vacancies.images[13] = null;
                        Vacancies.images[14].Recycle();
                        Vacancies.images[14] = null;
                        Vacancies.images[15].Recycle();
                        Vacancies.images[15] = null;
                        Vacancies.images[16].Recycle();
                        Vacancies.images[16] = null;
                    }
                }
                // Agency 3088 does the same for slots 12 to 16 before its five buttons are laid
                // out again with or without the s suffix.
                if (Vacancies.nAgency == 3088 && Vacancies.images[12] != null)
                {
                    Vacancies.images[12].Recycle();
                    Vacancies.images[12] = null;
                    Vacancies.images[13].Recycle();
                    Vacancies.images[13] = null;
                    Vacancies.images[14].Recycle();
                    Vacancies.images[14] = null;
                    Vacancies.images[15].Recycle();
                    Vacancies.images[15] = null;
                    Vacancies.images[16].Recycle();
                    Vacancies.images[16] = null;
                }


                // Agency 3082 changes only the second button. Slot 13 is freed first, and the
                // s-suffixed image is used when the user is signed in.
                if (Vacancies.nAgency == 3082)
                {
                    if (Vacancies.images[13] != null)
                    {
                        Vacancies.images[13].Recycle();
                        Vacancies.images[13] = null;
                    }
                    if (Vacancies.signedin)
                    {
                        helper.LayoutView3(this, Resource.Id.btnMain2, "btnMain2s.png", 13, .35f);
                    }
                    else
                    {
                        helper.LayoutView3(this, Resource.Id.btnMain2, "btnMain2.png", 13, .35f);
                    }
                }

                // Signed-in users of agency 3088 get the s-suffixed images on buttons 1 to 5.
                // Slots 12 to 16 match the ones freed above.
                if (Vacancies.nAgency == 3088)
                {
                    if (Vacancies.signedin)
                    {
                        
                        helper.LayoutView(this, Resource.Id.btnMain1, "btnMain1s.png", 12);
                        helper.LayoutView(this, Resource.Id.btnMain2, "btnMain2s.png", 13);
                        helper.LayoutView(this, Resource.Id.btnMain3, "btnMain3s.png", 14);
                        helper.LayoutView(this, Resource.Id.btnMain4, "btnMain4s.png", 15);
                        helper.LayoutView(this, Resource.Id.btnMain5, "btnMain5s.png", 16);
                    }
                    else
                    {
                        helper.LayoutView(this, Resource.Id.btnMain1, "btnMain1.png", 12);
                        helper.LayoutView(this, Resource.Id.btnMain2, "btnMain2.png", 13);
                        helper.LayoutView(this, Resource.Id.btnMain3, "btnMain3.png", 14);
                        helper.LayoutView(this, Resource.Id.btnMain4, "btnMain4.png", 15);
                        helper.LayoutView(this, Resource.Id.btnMain5, "btnMain5.png", 16);
                    }
                }
             
                // Agency 3121 chooses the s images from Vacancies.ballowed rather than from
                // sign-in. OnCreate reads ballowed from the "Allowed" setting.
                if (Vacancies.nAgency == 3121)
                {
                    if (Vacancies.ballowed)
                    {
                        helper.LayoutView(this, Resource.Id.btnMain2, "btnMain2s.png", 13);
                        helper.LayoutView(this, Resource.Id.btnMain3, "btnMain3s.png", 14);
                        helper.LayoutView(this, Resource.Id.btnMain4, "btnMain4s.png", 15);
                        helper.LayoutView(this, Resource.Id.btnMain5, "btnMain5s.png", 16);
                    }
                    else
                    {
                        helper.LayoutView(this, Resource.Id.btnMain2, "btnMain2.png", 13);
                        helper.LayoutView(this, Resource.Id.btnMain3, "btnMain3.png", 14);
                        helper.LayoutView(this, Resource.Id.btnMain4, "btnMain4.png", 15);
                        helper.LayoutView(this, Resource.Id.btnMain5, "btnMain5.png", 16);
                    }
                }

                // Agency 3172 lays out only the fourth image button (slot 14) again, choosing its
                // file by sign-in state.
                if (Vacancies.nAgency == 3172)
                {
                    Vacancies.images[14].Recycle();
                    Vacancies.images[14] = null;
                    
                    if (Vacancies.signedin)
                    {
                        helper.LayoutView3(this, Resource.Id.btnMain3, "btnMain3s.png", 14, .35f);
                    }
                    else
                    {
                        helper.LayoutView3(this, Resource.Id.btnMain3, "btnMain3.png", 14, .35f);
                    }
                }
           

                // For agency 3155, a signed-in user sees button 2's s image only when ballowed is
                // set. The news badge nv is hidden while that version is shown, because that
                // button then opens documents instead of news (see layout 3). Button 3 takes the s
                // image whenever the user is signed in.
                if (Vacancies.nAgency == 3155)
                {
                    if (Vacancies.signedin)
                    {
                        if (Vacancies.ballowed)
                        {
                            helper.LayoutView3(this, Resource.Id.btnMain2, "btnMain2s.png", 13, .35f);
                            Vacancies.nv.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            helper.LayoutView3(this, Resource.Id.btnMain2, "btnMain2.png", 13, .35f);
                            Vacancies.nv.Visibility = ViewStates.Visible;
                           
                        }
                        helper.LayoutView3(this, Resource.Id.btnMain1, "btnMain1.png", 12, .35f);
                        helper.LayoutView3(this, Resource.Id.btnMain3, "btnMain3s.png", 14, .35f);
                        helper.LayoutView3(this, Resource.Id.btnMain4, "btnMain4.png", 15, .35f);
                        helper.LayoutView3(this, Resource.Id.btnMain5, "btnMain5.png", 16, .35f);

                    }
                    else
                    {
                        helper.LayoutView3(this, Resource.Id.btnMain1, "btnMain1.png", 12, .35f);
                        helper.LayoutView3(this, Resource.Id.btnMain2, "btnMain2.png", 13, .35f);
                        helper.LayoutView3(this, Resource.Id.btnMain3, "btnMain3.png", 14, .35f);
                        helper.LayoutView3(this, Resource.Id.btnMain4, "btnMain4.png", 15, .35f);
                        helper.LayoutView3(this, Resource.Id.btnMain5, "btnMain5.png", 16, .35f);

                    }
                }

            }

            /// <summary>
            /// Returning true consumes the touch. It is passed on, by returning false, only in
            /// landscape on screens taller than 320 pixels. Example: in landscape, a display height
            /// of 480 pixels returns false, while any portrait touch returns true.
            /// </summary>
            public bool OnTouch(View v, MotionEvent e) 
		    {
			    if (orientation == Android.Content.Res.Orientation.Landscape && Resources.DisplayMetrics.HeightPixels > 320) return false;
			    return true;
		    }
            /// <summary>
            /// Every item is handed to Vacancies.DoMenu with this activity and 0, and true marks
            /// the item as handled.
            /// </summary>
            public override bool OnOptionsItemSelected(IMenuItem item)
            {
                var id = item.ItemId;
                Vacancies.DoMenu(this, id, 0);

                return true;
            }
            /// <summary>
            /// Records the new orientation for OnTouch after letting the base class apply the
            /// change.
            /// </summary>
            public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
            {
                base.OnConfigurationChanged(newConfig);
                this.orientation = newConfig.Orientation;
            }
            /// <summary>
            /// Shows a centred long toast on every start, in Welsh when nIRet is 1. It points the
            /// user to the top image, whose click handler in OnCreate refreshes the data.
            /// </summary>
            protected override void OnStart()
            {
              base.OnStart();
 
                    Toast toast = Toast.MakeText(this, Vacancies.nIRet == 1 ? "Gwasgwch ein logo am y newyddion diweddaraf." : "Press our logo for updates.", ToastLength.Long);
                     toast.SetGravity(GravityFlags.Center, 0, 0);
                     toast.Show();

            }
            /// <summary>
            /// Sets up the screen in a fixed order: the database, then the layout and images, the
            /// background, the button handlers, the badges and finally any saved push message.
            /// Later steps read fields filled by earlier ones, such as sv, Vacancies.ib and
            /// Vacancies.nb.
            /// </summary>
            protected override void OnCreate(Bundle bundle)
            {
             
                // Before API 11 the title bar is removed. This must happen before any content view
                // is set.
                if ((int)Android.OS.Build.VERSION.SdkInt < 11) 
		        RequestWindowFeature(WindowFeatures.NoTitle);

                // Vacancies.Main is pointed at this activity and Caption is cleared before
                // base.OnCreate runs.
                Vacancies.Main = this;
                Caption = "";
                base.OnCreate(bundle);

			    // Get the databases
	            var sPath = System.Environment.GetFolderPath (System.Environment.SpecialFolder.MyDocuments);
	            // The database file sits in the app's personal documents folder, and whether it
	            // exists decides whether this is a first run.
	            var dbPath = System.IO.Path.Combine (sPath, "pol.db3");
		       Console.WriteLine(sPath);
			    // bDb keeps the state from before any download, so the badge block near the end
			    // runs only when the file already existed.
			    bool bDb = System.IO.File.Exists(dbPath);
			    if (!System.IO.File.Exists(dbPath)) 
			    {

                    // With no database, a connected network lets helper.download fetch it and
                    // resets sign-in to false. With no connection, the exit dialog is shown, and
                    // its OK ends the app.
                    ConnectivityManager cm = (ConnectivityManager)GetSystemService("connectivity");
	                NetworkInfo activeNetwork = cm.ActiveNetworkInfo;
		            if (activeNetwork != null && activeNetwork.IsConnected) {
			            helper.download(this, dbPath);
			            Vacancies.signedin = false;
		            } else {
			            // tell our customer that they need internet to download the Opportunity
			            showexit("The App needs an Initial Connection to the Internet.");
		            }
			    } 
			    else 
			    {
                
	                // The existing database is registered with CoolStorage before any read. The
	                // Agency row for nAgency supplies the Twitter value used by the follow buttons
	                // and the attribute count.
	                CSConfig.SetDB(dbPath);
                    Agency ag = CSObject<Agency, int>.ReadSafe(Vacancies.nAgency);
                    Vacancies.Twitter = ag.Twitter;
                    Vacancies.ats = ag.Attributes.CountFast;
                    
                    // User row 1 holds the stored session. When it exists, its sign-in flag, GUID
                    // and citizenship are copied into the shared static fields. When it is
                    // missing, those fields keep their earlier values.
                    User u = CSObject<User, int>.ReadSafe(1);
                    if (u != null)
                    {
                    Vacancies.signedin = u.SignedIn;
                    Vacancies.strGUID = u.GUID;
                        vx.strCit = u.Citizenship; 
                }

			    }

                // Portrait is requested again here, and Dither is added to the window flags.
                RequestedOrientation = ScreenOrientation.Portrait;
                Window.AddFlags(WindowManagerFlags.Dither);
                // The screen code chooses image file names. A non-zero code such as 2 keeps the
                // prefix "B" and the code "2", giving "B2mainBg.png". Code 0 empties both, giving
                // "mainBg.png".
                var screen = (Vacancies.screen).ToString();

                string strPrefix = "B";
                if (screen == "0")
                {
                    screen = "";
                    strPrefix = "";
                }
                // ballowed is read from the "Allowed" setting. It later selects images and targets
                // for agencies 3121 and 3155.
                Vacancies.ballowed = NSUserDefaults.StandardUserDefaults.BoolForKey("Allowed");
                // Agency 3009 sets the shared default badge colour to its tint colour before any
                // BadgeView is created below.
                if (Vacancies.nAgency == 3049)
		        {
                    BadgeView.DEFAULT_BADGE_COLOR = Vacancies.TintColor; 
		        }

                // First switch: nLayout picks the layout resource and loads the top image into
                // slot 10 and the button images into slots 11 to 16. The helper variant and the
                // trailing numeric argument differ from layout to layout.
                switch (Vacancies.nLayout)
                {
                    // Layout 3 uses the x-prefixed image set for agencies 3118, 3141 and 3140 when
                    // the "Switch" setting is true. Their cached slots 11 to 16 are freed first so
                    // that the chosen set is the one loaded.
                    case 3:
                        string sSwitch = "";
                        SetContentView(Resource.Layout.main5B);
                        if ((Vacancies.nAgency == 3118) || (Vacancies.nAgency == 3141) || (Vacancies.nAgency == 3140))
                        {
                            if (NSUserDefaults.StandardUserDefaults.BoolForKey("Switch")) sSwitch = "x";
                            if (Vacancies.images[11] != null)
                            {
                                Vacancies.images[11].Recycle();
                                Vacancies.images[11] = null;
                                Vacancies.images[12].Recycle();
                                Vacancies.images[12] = null;
                                Vacancies.images[13].Recycle();
                                Vacancies.images[13] = null;
                                Vacancies.images[14].Recycle();
                                Vacancies.images[14] = null;
                                Vacancies.images[15].Recycle();
                                Vacancies.images[15] = null;
                                Vacancies.images[16].Recycle();
                                Vacancies.images[16] = null;

                            }

                        }

                        helper.LayoutView(this, Resource.Id.mainTable, "mainTop.png", 10);

                        helper.LayoutView3(this, Resource.Id.btnMain0, sSwitch + "btnMain0.png", 11, .35f);
                        helper.LayoutView3(this, Resource.Id.btnMain1, sSwitch + "btnMain1.png", 12, .35f);
                        helper.LayoutView3(this, Resource.Id.btnMain2, sSwitch + "btnMain2.png", 13, .35f);
                        helper.LayoutView3(this, Resource.Id.btnMain3, sSwitch + "btnMain3.png", 14, .35f);
                        helper.LayoutView3(this, Resource.Id.btnMain4, sSwitch + "btnMain4.png", 15, .35f);
                        helper.LayoutView3(this, Resource.Id.btnMain5, sSwitch + "btnMain5.png", 16, .35f);

                        break;
                    case 6:
                        // Layout 6 shares main5B with layout 3 but always uses the plain file
                        // names, with .4f instead of .35f.
                        SetContentView(Resource.Layout.main5B);
                        helper.LayoutView(this, Resource.Id.mainTable, "mainTop.png", 10);
                       
                        helper.LayoutView3(this, Resource.Id.btnMain0, "btnMain0.png", 11, .4f);
                        helper.LayoutView3(this, Resource.Id.btnMain1, "btnMain1.png", 12, .4f);
                        helper.LayoutView3(this, Resource.Id.btnMain2, "btnMain2.png", 13, .4f);
                        helper.LayoutView3(this, Resource.Id.btnMain3, "btnMain3.png", 14, .4f);
                        helper.LayoutView3(this, Resource.Id.btnMain4, "btnMain4.png", 15, .4f);
                        helper.LayoutView3(this, Resource.Id.btnMain5, "btnMain5.png", 16, .4f);

                        break;
                    // sSwitch was declared in case 3, but all sections of a C# switch share one
                    // scope, so it has to be assigned here before it is read.
                    case 11:
                        SetContentView(Resource.Layout.main5G);
                        sSwitch = "";
                        helper.LayoutView(this, Resource.Id.mainTable, "mainTop.png", 10);

                        helper.LayoutView3(this, Resource.Id.btnMain0, sSwitch + "btnMain0.png", 11, .35f);
                        helper.LayoutView3(this, Resource.Id.btnMain1, sSwitch + "btnMain1.png", 12, .35f);
                        helper.LayoutView3(this, Resource.Id.btnMain2, sSwitch + "btnMain2.png", 13, .35f);
                        helper.LayoutView3(this, Resource.Id.btnMain3, sSwitch + "btnMain3.png", 14, .35f);
                        helper.LayoutView3(this, Resource.Id.btnMain4, sSwitch + "btnMain4.png", 15, .35f);
                        helper.LayoutView3(this, Resource.Id.btnMain5, sSwitch + "btnMain5.png", 16, .35f);

                        break;
                    // Layout 5 adds strPrefix to buttons 0 to 4 but not to button 5, which always
                    // uses the plain name. Its top image and buttons use the LayoutView4 and
                    // LayoutView6 helpers.
                    case 5:
                        SetContentView(Resource.Layout.main5D);

                        helper.LayoutView4(this, Resource.Id.mainTable, "mainTop.png", 10);

                        helper.LayoutView6(this, Resource.Id.btnMain0, strPrefix + "btnMain0.png", 11, 0.6f);
                        helper.LayoutView6(this, Resource.Id.btnMain1, strPrefix + "btnMain1.png", 12, 0.6f);
                        helper.LayoutView6(this, Resource.Id.btnMain2, strPrefix + "btnMain2.png", 13, 0.6f);
                        helper.LayoutView6(this, Resource.Id.btnMain3, strPrefix + "btnMain3.png", 14, 0.6f);
                        helper.LayoutView6(this, Resource.Id.btnMain4, strPrefix + "btnMain4.png", 15, 0.6f);
                        helper.LayoutView6(this, Resource.Id.btnMain5, "btnMain5.png", 16, 0.6f);
                        break;
                    // Layout 7 uses main5A with five image buttons in slots 11 to 15.
                    case 7:
                        SetContentView(Resource.Layout.main5A);

                        helper.LayoutView(this, Resource.Id.mainTable, "mainTop.png", 10);

                        helper.LayoutView(this, Resource.Id.btnMain0, "btnMain0.png", 11);
                        helper.LayoutView(this, Resource.Id.btnMain1, "btnMain1.png", 12);
                        helper.LayoutView(this, Resource.Id.btnMain2, "btnMain2.png", 13);
                        helper.LayoutView(this, Resource.Id.btnMain3, "btnMain3.png", 14);
                        helper.LayoutView(this, Resource.Id.btnMain4, "btnMain4.png", 15);
                        break;
                    // Layouts 2 and 8 share main5, with four buttons laid out by LayoutView2.
                    case 2:
                    case 8:
                        SetContentView(Resource.Layout.main5);

                        helper.LayoutView(this, Resource.Id.mainTable, "mainTop.png", 10);

                        helper.LayoutView2(this, Resource.Id.btnMain0, "btnMain0.png", 11);
                        helper.LayoutView2(this, Resource.Id.btnMain1, "btnMain1.png", 12);
                        helper.LayoutView2(this, Resource.Id.btnMain2, "btnMain2.png", 13);
                        helper.LayoutView2(this, Resource.Id.btnMain3, "btnMain3.png", 14);

                        break;
                    // Layout 10 uses text buttons with fixed English labels instead of images. The
                    // spaces around some labels are part of the displayed text.
                    case 10:
                        SetContentView(Resource.Layout.main5E);


                        helper.LayoutView(this, Resource.Id.mainTable, "mainTop.png", 10);

                        helper.LayoutTextButton(this, Resource.Id.txtBtn0, "       Current Vacancies       ");
                        helper.LayoutTextButton(this, Resource.Id.txtBtn1, "Job Applications");
                        helper.LayoutTextButton(this, Resource.Id.txtBtn2, "      News      ");
                        helper.LayoutTextButton(this, Resource.Id.txtBtn3, "Profile & Settings");
                        helper.LayoutTextButton(this, Resource.Id.txtBtn4, "About & Contacts");

                        break;

                    // Layout 12 also passes the four language labels through Vacancies.Find, as
                    // OnResume does at step "Last".
                    case 12:
                        SetContentView(Resource.Layout.main5C);
                        helper.LayoutView(this, Resource.Id.mainTable, "mainTop.png", 10);
                        helper.LayoutView2(this, Resource.Id.btnMain0, "btnMain0.png", 11);
                        helper.LayoutView2(this, Resource.Id.btnMain1, "btnMain1.png", 12);
                        helper.LayoutView2(this, Resource.Id.btnMain2, "btnMain2.png", 13);
                        helper.LayoutView2(this, Resource.Id.btnMain3, "btnMain3.png", 14);

                        FindViewById<TextView>(Resource.Id.selLang1).Text = Vacancies.Find(FindViewById<TextView>(Resource.Id.selLang1).Text, 0);
                        FindViewById<TextView>(Resource.Id.selLang2).Text = Vacancies.Find(FindViewById<TextView>(Resource.Id.selLang2).Text, 0);
                        FindViewById<TextView>(Resource.Id.selLang3).Text = Vacancies.Find(FindViewById<TextView>(Resource.Id.selLang3).Text, 0);
                        FindViewById<TextView>(Resource.Id.selLang4).Text = Vacancies.Find(FindViewById<TextView>(Resource.Id.selLang4).Text, 0);

                        break;
                    // Layout 9 frees slots 12 to 16 for agency 3088 when slot 13 is filled, then
                    // loads the s-suffixed images if the user is signed in. Every other case gets
                    // the plain set.
                    case 9:
                        SetContentView(Resource.Layout.main5F);


                        helper.LayoutView(this, Resource.Id.mainTable, "mainTop.png", 10);

                        helper.LayoutView(this, Resource.Id.btnMain0, "btnMain0.png", 11);
                   
                        if ((Vacancies.nAgency == 3088) && Vacancies.images[13] != null)
                        {
                            Vacancies.images[12].Recycle();
                            Vacancies.images[12] = null;
                            Vacancies.images[13].Recycle();
                            Vacancies.images[13] = null;
                            Vacancies.images[14].Recycle();
                            Vacancies.images[14] = null;
                            Vacancies.images[15].Recycle();
                            Vacancies.images[15] = null;
                            Vacancies.images[16].Recycle();
                            Vacancies.images[16] = null;
                        }


                        if ((Vacancies.nAgency == 3088) && Vacancies.signedin)
                        {
                            helper.LayoutView(this, Resource.Id.btnMain1, "btnMain1s.png", 12);
                            helper.LayoutView(this, Resource.Id.btnMain2, "btnMain2s.png", 13);
                            helper.LayoutView(this, Resource.Id.btnMain3, "btnMain3s.png", 14);
                            helper.LayoutView(this, Resource.Id.btnMain4, "btnMain4s.png", 15);
                            helper.LayoutView(this, Resource.Id.btnMain5, "btnMain5s.png", 16);
                        }
                        else
                        {
                            helper.LayoutView(this, Resource.Id.btnMain1, "btnMain1.png", 12);
                            helper.LayoutView(this, Resource.Id.btnMain2, "btnMain2.png", 13);
                            helper.LayoutView(this, Resource.Id.btnMain3, "btnMain3.png", 14);
                            helper.LayoutView(this, Resource.Id.btnMain4, "btnMain4.png", 15);
                            helper.LayoutView(this, Resource.Id.btnMain5, "btnMain5.png", 16);
                        }

                        break;
                    // Layout 4 sets no content view and loads no images in this switch.
                    case 4:
                        break;
                    case 1:
                    case 99:
                        if (((Vacancies.nAgency != 3023) && (Vacancies.nAgency != 3079)) || (Vacancies.nAgency != 3061))
                        {
                            // main5A is used here. The top image goes into slot 10 for every
                            // agency except 3023, which loads its own screen-specific top image
                            // further down.
                            SetContentView(Resource.Layout.main5A);
                            if (Vacancies.nAgency != 3023)
                                helper.LayoutView(this, Resource.Id.mainTable, "mainTop.png", 10);
                        }
                        else
                        {
                            SetContentView(Resource.Layout.main5Tab);
                            ImageView imgView = FindViewById<ImageView>(Resource.Id.mainTable);

                            double dRatio = (double)Resources.DisplayMetrics.WidthPixels / 640.0;
                            if (!helper.HasMenuButton(this)) dRatio = dRatio * 0.88;
                            if (Vacancies.nAgency == 3023) 
                                imgView.LayoutParameters.Height = (int)(260.0 * dRatio);
                            else
                                imgView.LayoutParameters.Height = (int)(213.0 * dRatio);

                        }

                        // Agencies 3061 and 3023 use screen-specific images named "B" plus the
                        // screen code; for example, screen 1 gives "B1btnMain0.png". When slot 11
                        // is filled, slots 11 to 15 are freed first so those names are loaded.
                        string sFileAppend = "";
                        if (Vacancies.nAgency == 3061 || Vacancies.nAgency == 3023)
                        {
                            sFileAppend = "B" + Vacancies.screen;
                            if (Vacancies.images[11] != null)
                            {
                                Vacancies.images[11].Recycle();
                                Vacancies.images[11] = null;
                                Vacancies.images[12].Recycle();
                                Vacancies.images[12] = null;
                                Vacancies.images[13].Recycle();
                                Vacancies.images[13] = null;
                                Vacancies.images[14].Recycle();
                                Vacancies.images[14] = null;
                                Vacancies.images[15].Recycle();
                                Vacancies.images[15] = null;


                            }

                        }

                        // Agency 3023 replaces the top image in slot 10 with its screen-specific
                        // file, freeing the old bitmap first.
                        if (Vacancies.nAgency == 3023)
                        {
                            if (Vacancies.images[10] != null)
                            {
                                Vacancies.images[10].Recycle();
                                Vacancies.images[10] = null;
                            }
                            helper.LayoutView(this, Resource.Id.mainTable, "B" + Vacancies.screen + "mainTop.png", 10);
                        }

                        helper.LayoutView(this, Resource.Id.btnMain0, sFileAppend + "btnMain0.png", 11);
                        helper.LayoutView(this, Resource.Id.btnMain1, sFileAppend + "btnMain1.png", 12);
                        // Agency 3242 shows only the first two image buttons. Layout 99 also gets
                        // a sixth button in slot 16.
                        if (Vacancies.nAgency != 3242)
                        {
                            helper.LayoutView(this, Resource.Id.btnMain2, sFileAppend + "btnMain2.png", 13);
                            helper.LayoutView(this, Resource.Id.btnMain3, sFileAppend + "btnMain3.png", 14);
                            helper.LayoutView(this, Resource.Id.btnMain4, sFileAppend + "btnMain4.png", 15);
                        }

                        if (Vacancies.nLayout == 99)
                        {
                            helper.LayoutView(this, Resource.Id.btnMain5, sFileAppend + "btnMain5.png", 16);

                        }
                        break;
                }

                // sv is needed both below and in OnResume, so it is looked up once the layout is
                // set.
                sv = FindViewById<ScrollView>(Resource.Id.scroller);


                // When the screen code differs from the one saved last time, the shared background
                // bitmap is recycled, a collection is forced and the drawable is dropped, so that
                // it is rebuilt below for the new size.
                if (Vacancies.screen != Vacancies.nLastScreen)
                {
                    if (null != Vacancies.background) Vacancies.background.Bitmap.Recycle();
                    System.GC.Collect();
                    Vacancies.background = null; 
                }
                // background2 is built only once for agency 3009 and stays in Vacancies across
                // activity instances.
                if ((Vacancies.nAgency == 3009) && (Vacancies.background2 == null))
                {
                    Vacancies.background2 = new BitmapDrawable(helper.LayoutImage(this, "wmainBg.png"));

                }
                // A missing background is rebuilt here. Agency 3023 always uses "BmainBg.png", and
                // every other agency uses the prefix plus screen code traced above.
                if (Vacancies.background == null)
                {
                    if (Vacancies.nAgency == 3023)
                    {
                        Vacancies.background = new BitmapDrawable(helper.LayoutImage(this, "BmainBg.png"));
                    }
                    else
                    {
                        Vacancies.background = new BitmapDrawable(helper.LayoutImage(this, strPrefix + screen + "mainBg.png"));
                    }
                }
                // Agency 3009 is the only one that draws background2; every other agency draws the
                // shared background.
                if (Vacancies.nAgency != 3009)
                    sv.SetBackgroundDrawable(Vacancies.background);
                else
                    sv.SetBackgroundDrawable(Vacancies.background2);
                // Saving the code here is what the comparison above checks on the next OnCreate.
                Vacancies.nLastScreen = Vacancies.screen;
                // The device id check and phone detection run on every creation, and bPhone is
                // kept in Vacancies.
                Vacancies.CheckDeviceId(this);
                Vacancies.bPhone = Vacancies.IsPhone(this);


                // Clicking the top image re-checks the allowed state, refreshes data through
                // helper.updatedata and, when signed in, also calls Vacancies.Testing.
                ImageView img0 = FindViewById<ImageView>(Resource.Id.mainTable);
                img0.Click += (a, b) =>
                {
                    Vacancies.CheckAllowed();
                    helper.updatedata(this);
                    if (Vacancies.signedin)
                        Vacancies.Testing();

                };
                // b1 to b5 hold the buttons found for the chosen layout. Besides attaching
                // handlers, each case below picks which view carries the main badge
                // (Vacancies.ib), the news badge (nb) and, in layout 11, the extra badge (ob).
                ImageButton b1 = null;
                ImageButton b2 = null;
                ImageButton b3 = null;
                ImageButton b4 = null;
                ImageButton b5 = null;

                // Second switch: nLayout decides which buttons exist and what each one opens. Some
                // nAgency checks choose which handler is attached during set-up. Others sit inside
                // the handlers and are read when the button is pressed.
                switch (Vacancies.nLayout)
                {
                     // In layout 12 with no saved step, onboarding starts at "One" and SelectLang
                     // opens. OnCreate returns at once, so no badges are built and no push message
                     // is handled in that pass.
                     case 12:
                                
                                    String sStep = NSUserDefaults.StandardUserDefaults.StringForKey("Step");
                                    if (String.IsNullOrEmpty(sStep))
                                    {
                                        NSUserDefaults.StandardUserDefaults.SetString("One", "Step");
                                        Intent intent3 = new Intent(this, typeof(SelectLang));
                                        intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                        StartActivity(intent3);
                                        return;
                                    }
                                    else
                                    {

                                        b1 = FindViewById<ImageButton>(Resource.Id.btnMain0);
                                        Vacancies.ib = b1;
                                        // Search opens only for signed-in users. For anyone else
                                        // the press does nothing.
                                        b1.Click += (a, b) =>
                                        {
                                            if (Vacancies.signedin == true)
                                            {
                                                Intent intent3 = new Intent(this, typeof(search));
                                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                                StartActivity(intent3);
                                            }

                                        };


                                        b2 = FindViewById<ImageButton>(Resource.Id.btnMain1);

                                        b2.Click += (a, b) =>
                                        {
                                            Intent intent3 = null;
                                            intent3 = new Intent(this, typeof(Profile));
                                            intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                            StartActivity(intent3);
                                        };

                                        b3 = FindViewById<ImageButton>(Resource.Id.btnMain2);

                                        b3.Click += (a, b) =>
                                        {
                                            // The "Job" setting is set to "No" before ContactUs
                                            // opens.
                                            NSUserDefaults.StandardUserDefaults.SetString("No", "Job");
 
                                            Intent intent3 = new Intent(this, typeof(ContactUs));
                                            intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                            StartActivity(intent3);
                                        };

                                    }
                            break;
                       // Layout 11 covers opportunities, diary, messages, profile, contact and a
                       // web page. Button 0 is stored in Vacancies.ob, the anchor used for agency
                       // 3188's extra badge.
                       case 11:
                        b1 = FindViewById<ImageButton>(Resource.Id.btnMain0);
                        Vacancies.ob = b1;
                        b1.Click += (a, b) =>
                        {
                            // Signed-out users get the login dialog 9 instead of the opportunities
                            // screen.
                            if (Vacancies.signedin == true)
                            {
                             
                                Intent intent3 = new Intent(this, typeof(OpportunityActivity));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
                            }
                            else
                                showCustomDialog("Please Login to see your Opportunities.",9);


                        };


                        b2 = FindViewById<ImageButton>(Resource.Id.btnMain1);
                        // Button 1 carries the main badge in this layout.
                        Vacancies.ib = b2;

                        b2.Click += (a, b) =>
                        {
                            
                            // The progress dialog is shown on the UI thread before the work is
                            // queued, and it is closed from the worker thread.
                            ProgressDialog progress = ProgressDialog.Show(this, "My Diary", "Checking and Fetching, please wait.");
                            
                            // Loading availability runs on a thread-pool thread because SendJson
                            // waits on the network, with a timeout argument of 30000.
                            ThreadPool.QueueUserWorkItem(_ =>
                            {
                               if (Vacancies.signedin)
                                {
                                    string strAvail = "";
                            
                                    // When Synced is true, the server copy is requested with
                                    // command "all", the candidate GUID, the fixed account fields
                                    // and the agency GUID. A non-empty reply is saved with
                                    // StoreAvail. An empty reply sets Synced and falls back to the
                                    // "NewAvail" copy, and the work stops when there is no copy
                                    // either.
                                    if (Vacancies.Synced)
                                    {
                                        var Availability = new connex.Availability();
                                        Availability.command = "all";
                                        Availability.candidate_guid = Vacancies.strGUID;
                                        Availability.username = "<username>";
                                        Availability.password = "<password>";
                                        Availability.agency_guid = Vacancies.agency_guid;
                                        strAvail = Vacancies.SendJson(Vacancies.strBookings + "json.aspx", JsonConvert.SerializeObject(Availability), 30000);
                                        // The progress dialog closes as soon as the request
                                        // returns, before the fallback and parsing steps.
                                        progress.Dismiss();
                                        if (string.IsNullOrEmpty(strAvail))
                                        {
                                            Vacancies.Synced = true;
                                            strAvail = NSUserDefaults.StandardUserDefaults.StringForKey("NewAvail");
                                            if (string.IsNullOrEmpty(strAvail))
                                            {
                                                return;
                                            }

                                        }
                                        else Vacancies.StoreAvail(strAvail);
                                    }
                                    else
                                    {
                                        // When Synced is false, the stored "NewAvail" copy is used
                                        // instead of asking the server, and bEnteredNoSync is set
                                        // so that dialog 6 and its discard path know where the
                                        // data came from. With nothing stored, the progress dialog
                                        // is closed and the work stops.
                                        strAvail = NSUserDefaults.StandardUserDefaults.StringForKey("NewAvail");
                                        Vacancies.bEnteredNoSync = true;
                                        if (string.IsNullOrEmpty(strAvail))
                                        {
                                            progress.Dismiss();
                                            return;
                                        }
                                    }

                                    // strAvail is good - store it - and update local availability



                                    Vacancies.bookings = JsonConvert.DeserializeObject<connex.Availability>(strAvail);

                                    // The parsed Availability is placed in Vacancies.bookings,
                                    // which dialog 6 also reads and syncs, and then
                                    // NewAvailability opens.
                                    Intent intent3 = new Intent(this, typeof(NewAvailability));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);

                                    StartActivity(intent3);
                                }
                                else
                                {
                                    // tell the candidate that they need to sign in 
                                    RunOnUiThread(() =>
                                    {
                                        // Dialogs have to be shown on the UI thread, so the
                                        // signed-out message is posted through RunOnUiThread from
                                        // the worker.
                                        showCustomDialog("Please Login to see your Diary.",9);
                                       
                                    });
                                }


                                // Closes the progress dialog for every path that reaches the end,
                                // including the signed-out one.
                                progress.Dismiss();

                            });


                            

                        };

                        b3 = FindViewById<ImageButton>(Resource.Id.btnMain2);
                        // Button 2 carries the news badge in this layout. Its handler opens
                        // messages only for signed-in users.
                        Vacancies.nb = b3;
                        b3.Click += (a, b) =>
                        {
                            if (Vacancies.signedin == true)
                            {
                                Intent intent3 = new Intent(this, typeof(MessageActivity));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
          
                                StartActivity(intent3);
                             }
                            else
                                showCustomDialog("Please Login to see your messages.",9);
                        };


                        b4 = FindViewById<ImageButton>(Resource.Id.btnMain3);


                        b4.Click += (a, b) =>
                        {
                            Intent intent3 = null;
                            intent3 = new Intent(this, typeof(Profile));
                            intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                            StartActivity(intent3);
                        };

                        b5 = FindViewById<ImageButton>(Resource.Id.btnMain4);
                        b5.Click += (a, b) =>
                        {
                            // Looks for the contact whose Title is exactly "Contact Us". If none
                            // is stored, the press does nothing.
                            Contact c = CSObject<Contact>.All().Where("Title ='Contact Us'").FirstItem;
                            if (c != null)
                            {
                                Vacancies.ContactID = c.ContactID;
                                Intent intent3 = new Intent(this, typeof(ContactItem));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
                            }

                        };

                        // b5 is reused for button 5, and the handler already attached to button 4
                        // stays in place.
                        b5 = FindViewById<ImageButton>(Resource.Id.btnMain5);


                        b5.Click += (a, b) =>
                        {
	                        // This local strLink hides the field of the same name, so dialog 5's
	                        // link is left unchanged. The press opens a fixed web page in the
	                        // browser.
	                        string strLink;
			                strLink = "https://staffportal.example/Live/Password.aspx?ds=19"; 
							Intent browserIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(strLink));
							StartActivity(browserIntent);
					  };

                        break;

                    // Layout 6 has six buttons. Agencies 3002 and 3064 get news and profile on
                    // buttons 2 and 3 and a follow action on button 5. Other agencies get profile
                    // or Social, a referral contact, and news on button 5.
                    case 6:
                        b1 = FindViewById<ImageButton>(Resource.Id.btnMain0);
                        // Button 0 carries the main badge and always opens joblist in this layout.
                        Vacancies.ib = b1;
                        b1.Click += (a, b) =>
                        {
                            Intent intent3 = new Intent(this, typeof(joblist));
                            intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                            StartActivity(intent3);
                        };


                        b2 = FindViewById<ImageButton>(Resource.Id.btnMain1);
  
		                b2.Click += (a, b) =>
                        {
                             // Agency 3064 opens job applications from button 1, and the rest open
                             // availability.
                             if (Vacancies.nAgency == 3064)
                            {
                               Intent intent3 = new Intent(this, typeof( jobapps ));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);  
                            }
                     

                            else
                            {
				                Intent intent3 = new Intent(this, typeof( availability ));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
                            }
                        };

                        b3 = FindViewById<ImageButton>(Resource.Id.btnMain2);
			
                        b3.Click += (a, b) =>
                        {
                            Intent intent3 = null;
                            if ((Vacancies.nAgency == 3002 ) || (Vacancies.nAgency == 3064))
                            {
                                // News routing rule used throughout: more than one NewCat category
                                // opens newslist. Exactly one category stores its CatID in
                                // NewsCatID and opens storylist directly. No categories means the
                                // press does nothing.
                                if (CSObject<NewCat>.All().CountFast > 1)
                                {
                                    intent3 = new Intent(this, typeof(newslist));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);

                                }
                                else
                                    if (CSObject<NewCat>.All().CountFast > 0)
				                    {
					                    Vacancies.NewsCatID = CSObject<NewCat>.ReadFirst("").CatID;
					                    intent3 = new Intent(this, typeof(storylist));
                                        intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
					                    StartActivity(intent3);
				                    }

                            }
                            else
                            {

                                // Profile settings need a signed-in user, and everyone else is
                                // sent to Social.
                                if (Vacancies.signedin)
                                {
                                    intent3 = new Intent(this, typeof(profilesettings));    
                                }
                                else
                                {
                                    intent3 = new Intent(this, typeof(Social));                                    
                                }

                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
                            }

                        };

                        b4 = FindViewById<ImageButton>(Resource.Id.btnMain3);

                        b4.Click += (a, b) =>
                        {
                            Intent intent3 = null;
                            if ((Vacancies.nAgency == 3002) || (Vacancies.nAgency == 3064))
                            {
                                if (Vacancies.signedin)
                                {
                                    intent3 = new Intent(this, typeof(profilesettings));
                                }
                                else
                                {
                                    intent3 = new Intent(this, typeof(Social));

                                }
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
                            }
                            else
                            {
                                // Opens the "Refer a Candidate" contact page when it exists. This
                                // StartActivity(Type) overload carries no SingleTop or NewTask
                                // flags, unlike the Intent calls around it.
                                Contact c = CSObject<Contact>.All().Where("Title ='Refer a Candidate'").FirstItem;
                                if (c != null)
                                {
                                    Vacancies.ContactID = c.ContactID;
                                    StartActivity(typeof(ContactItem));
                                }
                            }
                        };


                        b5 = FindViewById<ImageButton>(Resource.Id.btnMain4);
                     
                        b5.Click += (a, b) =>
                        {
			                Intent intent3 = new Intent(this, typeof( ContactCatlist ));
                            intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                            StartActivity(intent3);
                        };


                        b5 = FindViewById<ImageButton>(Resource.Id.btnMain5);

                        // The news badge sits on button 2 for agencies 3002 and 3064 and on button
                        // 5 for the others, matching where each version puts its news action.
                        if ((Vacancies.nAgency == 3002) || (Vacancies.nAgency == 3064))
                            Vacancies.nb = b3;
                        else
                            Vacancies.nb = b5;
                        b5.Click += (a, b) =>
                        {
                            if ((Vacancies.nAgency == 3002) || (Vacancies.nAgency == 3064))
                            {
                                // Follow Us opens a stored contact page if one exists and then
                                // returns. Otherwise the Twitter page for Vacancies.Twitter opens
                                // after any "from:" text is removed; for example, "from:name"
                                // becomes the handle "name".
                                Contact c = CSObject<Contact>.All().Where("Title ='Follow Us'").FirstItem;
                                 if (c != null)
                                {
                                    Vacancies.ContactID = c.ContactID;
                                StartActivity(typeof(ContactItem));
                                return;
                                }
                                string url = "https://twitter.com/"+Vacancies.Twitter.Replace("from:","");
                                Intent browserIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                                StartActivity(browserIntent);
                            }
                            else
                            {
                                if (CSObject<NewCat>.All().CountFast > 1)
                                {
                                    Intent intent3 = new Intent(this, typeof(newslist));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);

                                }
                                else
                                    if (CSObject<NewCat>.All().CountFast > 0)
					                {
						                Vacancies.NewsCatID = CSObject<NewCat>.ReadFirst("").CatID;

						                Intent intent3 = new Intent(this, typeof(storylist));
                                        intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);	
					                    StartActivity(intent3);
                                 }

                            }

                        };
                        break;
                // Layouts 1, 5, 7, 9 and 99 share these handlers. Agency 3079 puts the news badge
                // on button 0 and the main badge on button 1. Other agencies put the main badge on
                // button 0, and agency 3088 clears the main badge anchor.
                case 1:
                case 5:
                case 7:
                case 9:
                case 99:
                
                        b1 = FindViewById<ImageButton>(Resource.Id.btnMain0);
                        b2 = FindViewById<ImageButton>(Resource.Id.btnMain1);
                 

                        if (Vacancies.nAgency == 3079)
                        {
                            Vacancies.nb = b1;
                            Vacancies.ib = b2;


                         }
                        else
                            Vacancies.ib = b1;
                        if (Vacancies.nAgency == 3088)
                        {
                            Vacancies.ib = null;

                        }
                        // Button 0 checks targets in this order. Agency 3032 shows jobs only to
                        // signed-in users. Agency 3079 opens the news list, 3083 and 3242 open
                        // search, and the listed group opens IndustrySelection. Everyone else gets
                        // joblist when more than one JobCat exists, and search otherwise.
                        b1.Click += (a, b) =>
                        {
                            if (Vacancies.nAgency == 3032)
                            {
                                if (Vacancies.signedin)
                                {
                                   
                                    // More than one job category opens the category list; with one
                                    // or none the user goes straight to search.
                                    if (CSObject<JobCat>.All().CountFast > 1)
                                  {
                                        Intent intent3 = new Intent(this, typeof(joblist));
                                        intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                        StartActivity(intent3);
                                    }
 
                                    else                                
                                   {
                                        Intent intent3 = new Intent(this, typeof(search));
                                        intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                        StartActivity(intent3);
                                    }
                                }
                                else
                                    showCustomDialog("Please Register or Login to see jobs.",9);
                                    
                            }
                            else if (Vacancies.nAgency == 3079)
                            {
                                    Intent intent3 = new Intent(this, typeof(newslist));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                            }
                            else if ( (Vacancies.nAgency == 3083) || (Vacancies.nAgency == 3242 ))
                            {
                                Intent intent3 = new Intent(this, typeof(search));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
                            }
                            else  if ((Vacancies.nAgency == 3151) || (Vacancies.nAgency == 3004) || (Vacancies.nAgency == 3108) || (Vacancies.nAgency == 3101) || (Vacancies.nAgency == 3054) || (Vacancies.nAgency == 3095))
                            {
                                Intent intent3 = new Intent(this, typeof(IndustrySelection));
                       
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);	
                            }
                            else
                                if (CSObject<JobCat>.All().CountFast > 1)
                                    {
                                Intent intent3 = new Intent(this, typeof(joblist));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);	
                            }
                                        else
                                        {
                                            Intent intent3 = new Intent(this, typeof(search));
                                            intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                            StartActivity(intent3);
                                        }
                        };

                        // Button 1 is the most agency-specific. Agency 3139 opens Daltetra, 3101,
                        // 3157 and 3240 load availability, 3151 and 3242 open profile, and 3122
                        // opens a photo upload. Further branches follow, and the final fallback
                        // opens jobapps.
                        b2.Click += (a, b) =>
                        {
                            if (Vacancies.nAgency == 3139)
                            {
                                StartActivity(typeof(Daltetra));
                            }
                            else  if ((Vacancies.nAgency == 3101) || (Vacancies.nAgency == 3157) || (Vacancies.nAgency == 3240))
                            {
                                if (Vacancies.signedin)
                                {
                                    // Same fetch and fallback as the layout 11 diary button, but
                                    // with no progress dialog. Signed-out users go to Social
                                    // instead.
                                    ThreadPool.QueueUserWorkItem(_ =>
                                    {
                                    string strAvail = "";
                                   
                                    if (Vacancies.Synced)
                                    {
                                        var Availability = new connex.Availability();
                                        Availability.command = "all";
                                        Availability.candidate_guid = Vacancies.strGUID;
                                        Availability.username = "<username>";
                                        Availability.password = "<password>";
                                        Availability.agency_guid = Vacancies.agency_guid;
                                        strAvail = Vacancies.SendJson(Vacancies.strBookings + "json.aspx", JsonConvert.SerializeObject(Availability), 30000);
                                      
                                    if (string.IsNullOrEmpty(strAvail))
                                         {
                                            Vacancies.Synced = true; 
                                            strAvail = NSUserDefaults.StandardUserDefaults.StringForKey("NewAvail");
                                            if (string.IsNullOrEmpty(strAvail)) return;
                                            
                                        }
                                        else Vacancies.StoreAvail(strAvail);
                                    }
                                    else
                                    {
                                       strAvail =  NSUserDefaults.StandardUserDefaults.StringForKey("NewAvail");
                                        Vacancies.bEnteredNoSync = true;
                                        if (string.IsNullOrEmpty(strAvail)) return;


                                    }

                                    // strAvail is good - store it - and update local availability

                                   

                                    Vacancies.bookings = JsonConvert.DeserializeObject<connex.Availability>(strAvail);
                                
                                    Intent intent3 = new Intent(this, typeof(NewAvailability));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);

                                    StartActivity(intent3);
                                    });
                                }
                                else
                                {
                                    Intent intent3 = new Intent(this, typeof(Social));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                                }

                            }
                            else if ((Vacancies.nAgency == 3151) || (Vacancies.nAgency == 3242))
                            {

                                Intent intent3 = null;
                                if (Vacancies.signedin)
                                {
                                    intent3 = new Intent(this, typeof(profilesettings));
                                }
                                else
                                {
                                    intent3 = new Intent(this, typeof(Social));
                                }

                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
                            }
                            else if (Vacancies.nAgency == 3122)
                            {
                                if ( Vacancies.signedin)
                                {
                                    // The "Take" setting is set to 0 before takepic opens.
                                    // Signed-out users get the login dialog.
                                    NSUserDefaults.StandardUserDefaults.SetInt(0,"Take");
                                    Intent intent3 = new Intent(this, typeof(takepic));
                                    StartActivity(intent3);
                                }
                                else
                                { 
                                    showCustomDialog("Please Login to send a picture.",9);

                                }
                            }
                            else if ((Vacancies.nAgency == 3095) || (Vacancies.nAgency == 3101) || (Vacancies.nAgency == 3110))
                            {
                                Intent intent3 = new Intent(this, typeof(availability));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
 
                            }
                            else if (Vacancies.nAgency == 3075)
                            {
                                // Agency 3075 uses button 1 for news, following the usual category
                                // count rule.
                                if (CSObject<NewCat>.All().CountFast > 1)
                                {
                                    Intent intent3 = new Intent(this, typeof(newslist));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);

                                }
                                else
                                    if (CSObject<NewCat>.All().CountFast > 0)
				                    {
					                    Vacancies.NewsCatID = CSObject<NewCat>.ReadFirst("").CatID;
					                    Intent intent3 = new Intent(this, typeof(storylist));
                                        intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
					                    StartActivity(intent3);
				                    }
							
                            }
                            else if (Vacancies.nAgency == 3079)
                            {
                                    Intent intent3 = new Intent(this, typeof(search));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                            }
                            else
                            {
 				                Intent intent3 = new Intent(this, typeof(jobapps));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
			
                            }

                        };

                        b3 = FindViewById<ImageButton>(Resource.Id.btnMain2);

                        // Button 2 carries the news badge except for the listed agencies. Agency
                        // 3075 puts the badge on button 1 instead.
                        if ((Vacancies.nAgency != 3240) && (Vacancies.nAgency != 3242) && (Vacancies.nAgency != 3105) && (Vacancies.nAgency != 3018) && (Vacancies.nAgency != 3075) && (Vacancies.nAgency != 3079) && (Vacancies.nAgency != 3054) && (Vacancies.nAgency != 2989) && (Vacancies.nAgency != 3121))
                        {
                            Vacancies.nb = b3;
                        }
                        if (Vacancies.nAgency == 3075)
                        {
                            Vacancies.nb = b2;
                        }
                        // Button 2 opens documents for 3240, contacts for 3139 and a referral page
                        // for 3151. The listed group gets profile or Social, 2989 gets a category
                        // list and 3105 a fixed news site. The rest follow the news routing rule.
                        b3.Click += (a, b) =>
                        {
                            if (Vacancies.nAgency == 3240)
                            {
                                if (Vacancies.signedin)
                                {
                                    Intent intent3 = new Intent(this, typeof(MyDocuments));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                                }
                                else
                                {
                                    Intent intent3 = new Intent(this, typeof(Social));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                                }

                            }
                            else if (Vacancies.nAgency == 3139)
                            {
                                Intent intent3 = new Intent(this, typeof(ContactCatlist));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);

                            }
                            else
                            {
                                if (Vacancies.nAgency == 3151)
                                {
                                    Contact c = CSObject<Contact>.All().Where("Title ='Refer a Candidate'").FirstItem;
                                    if (c != null)
                                    {
                                        Vacancies.ContactID = c.ContactID;
                                        StartActivity(typeof(ContactItem));
                                    }
                                }
                                else
                                {
                                    if ((Vacancies.nAgency == 3018) || (Vacancies.nAgency == 3075) || (Vacancies.nAgency == 3054) || (Vacancies.nAgency == 3079) || (Vacancies.nAgency == 3121))
                                    {
                                        Intent intent3 = null;
                                        if (Vacancies.signedin)
                                        {
                                            intent3 = new Intent(this, typeof(profilesettings));
                                        }
                                        else
                                        {
                                            intent3 = new Intent(this, typeof(Social));
                                        }

                                        intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                        StartActivity(intent3);
                                    }
                                    else  if (Vacancies.nAgency == 2989)
                                        {
				                            Intent intent3 = new Intent(this, typeof(catfilterlist));
                                            intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                            StartActivity(intent3);
                                    }
                                    else 
                                    if (Vacancies.nAgency == 3105) 
                                    {
                                        // Agency 3105 opens a fixed external site in the browser
                                        // instead of the in-app news list.
                                        string weburl = "http://www.newsportal.example/";
                                        Intent intent3 = new Intent(Intent.ActionView, Android.Net.Uri.Parse(weburl));
                                        StartActivity(intent3);
                                    }
                                    else
                                
                                    
                                    if (CSObject<NewCat>.All().CountFast > 1)
                                        {
					                        Intent intent3 = new Intent(this, typeof(newslist));
                                            intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
					                        StartActivity(intent3);
				                        } else
					                        if (CSObject<NewCat>.All().CountFast > 0)
					                        {
						                        Vacancies.NewsCatID = CSObject<NewCat>.ReadFirst("").CatID;
						                        Intent intent3 = new Intent(this, typeof( storylist ));
                                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
						                        StartActivity(intent3);	
					                        }
                                    
                                }
                            }

                        };

                        // Agency 3139 moves the news badge to button 3, overriding the button
                        // chosen above.
                        b4 = FindViewById<ImageButton>(Resource.Id.btnMain3);
                        if (Vacancies.nAgency == 3139)
                        {
                            Vacancies.nb = b4;
                        }
                        // Button 3 follows news routing for 3139 and a pricing contact for 3151.
                        // Agencies 3088 and 3032 open Profile, 3079 job applications, and 3018,
                        // 3054 and 3075 contacts. Everyone else gets profile or Social depending
                        // on sign-in.
                        b4.Click += (a, b) =>
                        {
                            if (Vacancies.nAgency == 3139)
                            {
                                if (CSObject<NewCat>.All().CountFast > 1)
                                {
                                    Intent intent3 = new Intent(this, typeof(newslist));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);

                                }
                                else
                                {
                                    if (CSObject<NewCat>.All().CountFast > 0)
                                    {
                                        Vacancies.NewsCatID = CSObject<NewCat>.ReadFirst("").CatID;
                                        Intent intent3 = new Intent(this, typeof(storylist));
                                        intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                        StartActivity(intent3);
                                    }

                                }
                            }
                            else
                            {
                                if (Vacancies.nAgency == 3151)
                                {

                                    Contact c = CSObject<Contact>.All().Where("Title ='Pricing'").FirstItem;
                                    if (c != null)
                                    {
                                        Vacancies.ContactID = c.ContactID;
                                        StartActivity(typeof(ContactItem));
                                    }
                                }
                                else
                                    if (Vacancies.nAgency == 3088)
                                    {

                                    Intent intent3 = new Intent(this, typeof(Profile));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                                }
                                else
                                    if (Vacancies.nAgency == 3032)
                                    {

                                    Intent intent3 = new Intent(this, typeof(Profile));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                                }
                                else
                                    if (Vacancies.nAgency == 3079)
                                    {

                                    Intent intent3 = new Intent(this, typeof(jobapps));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                                }
                                else
                                
                                    if ((Vacancies.nAgency == 3018) || (Vacancies.nAgency == 3054) ||  (Vacancies.nAgency == 3075))
                                    {

                                    Intent intent3 = new Intent(this, typeof(ContactCatlist));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                                }
                                else
                                {
                                    Intent intent3 = null;
                                    if (Vacancies.signedin)
                                    {
                                        intent3 = new Intent(this, typeof(profilesettings));
                                    }
                                    else
                                    {
                                        intent3 = new Intent(this, typeof(Social));
                                    }
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);

                                    StartActivity(intent3);
                                }

                            }
                        };

                        b5 = FindViewById<ImageButton>(Resource.Id.btnMain4);

                        // Button 4 opens profile or Social for 3139 and a referral contact for
                        // 3121 only when ballowed is set. Agencies 3018, 3054 and 3075 get Follow
                        // Us or Twitter, and the rest get ContactCatlist.
                        b5.Click += (a, b) =>
                        {
                            if (Vacancies.nAgency == 3139)
                            {
                                Intent intent3 = null;
                                if (Vacancies.signedin)
                                {
                                    intent3 = new Intent(this, typeof(profilesettings));
                                }
                                else
                                {
                                    intent3 = new Intent(this, typeof(Social));
                                }

                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
                            }
                            else
                            {
                                if ((Vacancies.nAgency == 3121) && (Vacancies.ballowed == true))
                                {
                                    Contact c = CSObject<Contact>.All().Where("Title ='Refer a Friend'").FirstItem;
                                    if (c != null)
                                    {
                                        Vacancies.ContactID = c.ContactID;
                                        StartActivity(typeof(ContactItem));
                                    }
                                }
                                else
                                    
                                    if ((Vacancies.nAgency == 3018) || (Vacancies.nAgency == 3054) || (Vacancies.nAgency == 3075))
                                    {
                                        Contact c = CSObject<Contact>.All().Where("Title ='Follow Us'").FirstItem;
                                        if (c != null)
                                        {
                                            Vacancies.ContactID = c.ContactID;
                                            StartActivity(typeof(ContactItem));
                                            return;
                                        }
                                        string url = "https://twitter.com/" + Vacancies.Twitter.Replace("from:", "");
                                        Intent browserIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                                        StartActivity(browserIntent);
                                    }
                                    else
                                    {


                                        Intent intent3 = new Intent(this, typeof( ContactCatlist ));
                                        intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                        StartActivity(intent3);
                                    }
                            }

                        };

                       
			            // Button 5 gets a handler only for the agencies in this chain: a timesheet
			            // web page for 3101, an image-set toggle for 3009, Follow Us for a listed
			            // group, and documents for 3157.
			            if (Vacancies.nAgency == 3101)
                        {
				            b5 = FindViewById<ImageButton>(Resource.Id.btnMain5);

                            b5.Click += (a, b) =>
                            {
				                String weburl = "https://agency.timesheets.example/mobile";
			                
                                Intent intent3 = new Intent(Intent.ActionView, Android.Net.Uri.Parse(weburl));
                                StartActivity(intent3);
                            }; 
                        }
                        else if (Vacancies.nAgency == 3009)
                        {
				            b5 = FindViewById<ImageButton>(Resource.Id.btnMain5);

                            b5.Click += (a, b) =>
                            {
                                // strPrefix is captured by this lambda, so the toggle carries over
                                // from one press to the next. With a starting prefix of "B", the
                                // first press gives "W", the next "", then "W" again. Slots 11 to
                                // 16 are freed, and buttons 0 to 4 are laid out again with
                                // LayoutView4.
                                if (strPrefix == "W") strPrefix = ""; else strPrefix = "W";
				                for (int i = 11; i < 17; i++) 
                                {
						            if (Vacancies.images[i] != null) {
							        Vacancies.images[i].Recycle();
							        Vacancies.images[i] = null; 
						            }
                                }
				                helper.LayoutView4(this, Resource.Id.btnMain0, strPrefix + "btnMain0.png", 11);
                                helper.LayoutView4(this, Resource.Id.btnMain1, strPrefix + "btnMain1.png", 12);
                                helper.LayoutView4(this, Resource.Id.btnMain2, strPrefix + "btnMain2.png", 13);

                                helper.LayoutView4(this, Resource.Id.btnMain3, strPrefix + "btnMain3.png", 14);
                                helper.LayoutView4(this, Resource.Id.btnMain4, strPrefix + "btnMain4.png", 15);

                            }; 
                        }
                        else if ((Vacancies.nAgency == 3122) || (Vacancies.nAgency == 3085) || (Vacancies.nAgency == 3117) || (Vacancies.nAgency == 3101) || (Vacancies.nAgency == 3075) || (Vacancies.nAgency == 3100) ||  (Vacancies.nAgency == 3105) || (Vacancies.nAgency == 3104) || (Vacancies.nAgency == 3102) || (Vacancies.nAgency == 3063) || (Vacancies.nAgency == 3094) || (Vacancies.nAgency == 3121))
                        {
                                b5 = FindViewById<ImageButton>(Resource.Id.btnMain5);

                                b5.Click += (a, b) =>
                                {

                                    // The listed agencies use button 5 only for a stored Follow Us
                                    // page. Without one, the press does nothing.
                                    Contact c = CSObject<Contact>.All().Where("Title ='Follow Us'").FirstItem;
                                    if (c != null)
                                    {
                                        Vacancies.ContactID = c.ContactID;
                                        StartActivity(typeof(ContactItem));
                                    }
                                };
                         }
                        else if (Vacancies.nAgency == 3157)
                        {
                            b5 = FindViewById<ImageButton>(Resource.Id.btnMain5);

                                b5.Click += (a, b) =>
                                {
                                    if (Vacancies.signedin)
                                    {
                                        Intent intent3 = new Intent(this, typeof(MyDocuments));
                                        intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                        StartActivity(intent3);
                                    }
                                    else
                                    {
                                        Intent intent3 = new Intent(this, typeof(Social));
                                        intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                        StartActivity(intent3);
                                    }

                                };


                        }
                        


                        break;
                    // Layout 10 wires the text buttons. t0 carries the main badge and t2 the news
                    // badge, so Vacancies.ib and nb may hold TextViews as well as ImageButtons.
                    case 10:
                        TextView t0 = FindViewById<TextView>(Resource.Id.txtBtn0);
                        Vacancies.ib = t0;
                        t0.Click += (a, b) =>
                        {
                            Intent intent3 = new Intent(this, typeof(joblist));
                            intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                            StartActivity(intent3);
                        };

                        TextView t1 = FindViewById<TextView>(Resource.Id.txtBtn1);

                        t1.Click += (a, b) =>
                        {
                            Intent intent3 = new Intent(this, typeof( jobapps ));
                            intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                            StartActivity(intent3);
                        };

                        TextView t2 = FindViewById<TextView>(Resource.Id.txtBtn2);
                        Vacancies.nb = t2;
                        t2.Click += (a, b) =>
                        {
                            if (CSObject<NewCat>.All().CountFast > 1)
                            {
                                Intent intent3 = new Intent(this, typeof(newslist));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);

                            }
                            else
                                if (CSObject<NewCat>.All().CountFast > 0)
					            {
						            Vacancies.NewsCatID = CSObject<NewCat>.ReadFirst("").CatID;
						            Intent intent3 = new Intent(this, typeof(storylist));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
						            StartActivity(intent3);	
					            }
                        };



                        TextView t3 = FindViewById<TextView>(Resource.Id.txtBtn3);

                        // t3 opens profile settings for signed-in users and Social otherwise.
                        t3.Click += (a, b) =>
                        {
                            Intent intent3 = null;
                            if (Vacancies.signedin)
                            {
                                intent3 = new Intent(this, typeof(profilesettings));
                            }
                            else
                            {
                                intent3 = new Intent(this, typeof(Social));
                            }
                            intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                            StartActivity(intent3);

                        };
                        TextView t4 = FindViewById<TextView>(Resource.Id.txtBtn4);

                        t4.Click += (a, b) =>
                        {
			                Intent intent3 = new Intent(this, typeof( ContactCatlist ));
                            intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                            StartActivity(intent3);
                        };
                        break;
                     // Layouts 2 and 8 offer jobs, applications, contacts and profile. Agency 3065
                     // swaps these for payecalculator, a "Coming Soon." message, news and
                     // Expenses. Agency 3022 swaps buttons 1 and 2 for availability and
                     // applications.
                     case 2:
                        case 8:
                        b1 = FindViewById<ImageButton>(Resource.Id.btnMain0);
                        Vacancies.ib = b1;
                        b1.Click += (a, b) =>
                        {
                            if (Vacancies.nAgency == 3065)
                            {
                                Intent intent3 = new Intent(this, typeof(payecalculator));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
                            }
                            else
                            {
                                Intent intent3 = new Intent(this, typeof(joblist));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
                            }

                        };


                        b2 = FindViewById<ImageButton>(Resource.Id.btnMain1);

                        b2.Click += (a, b) =>
                        {
                            if (Vacancies.nAgency == 3065)
                            {
                                showCustomDialog("Coming Soon.");
                            }
						    else if (Vacancies.nAgency == 3022) 
                            {
				                Intent intent3 = new Intent(this, typeof(availability));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
                            }
                            else
                            {
				                Intent intent3 = new Intent(this, typeof( jobapps ));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
			                }

                        };




                        b3 = FindViewById<ImageButton>(Resource.Id.btnMain2);

                        b3.Click += (a, b) =>
                        {
                            if (Vacancies.nAgency == 3065)
                            {
				                Intent intent3 = new Intent(this, typeof(newslist));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
                            }
                            else if (Vacancies.nAgency == 3022)
                            {
                                Intent intent3 = new Intent(this, typeof(jobapps));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
                            }
                            else
                            {
                                Intent intent3 = new Intent(this, typeof(ContactCatlist));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
                            }

                        };

                        b4 = FindViewById<ImageButton>(Resource.Id.btnMain3);

                        b4.Click += (a, b) =>
                        {
                            if (Vacancies.nAgency == 3065)
                            {
                                Intent expenses = new Intent(this, typeof(Expenses));
                                expenses.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(expenses);
                                // Returning after Expenses opens stops the profile routing below
                                // from also running for agency 3065.
                                return;
                            }
			
                            Intent intent3 = null;
                            if (Vacancies.signedin)
                            {
                                intent3 = new Intent(this, typeof(profilesettings));
                            }
                            else
                            {
                                intent3 = new Intent(this, typeof(Social));
          
                            }
                            intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                            StartActivity(intent3);
                        };
                        break;
                     // Layout 3 wires up to six buttons and has the widest spread of agencies.
                     // Button 0 is normally the main badge anchor, and agency 3132 moves that
                     // anchor to button 1.
                     case 3:
                        b1 = FindViewById<ImageButton>(Resource.Id.btnMain0);
                        Vacancies.ib = b1;
                        b1.Click += (a, b) =>
                        {
 				            Intent intent3 = null;
                            if (Vacancies.nAgency == 3132)
                            {
                                if (Vacancies.signedin)
                                {
                                    // Agency 3132 uses button 0 for the availability fetch, with
                                    // the same steps as the layout 11 diary, while signed in.
                                    // Signed-out users are sent to Social.
                                    ThreadPool.QueueUserWorkItem(_ =>
                                    {
                                   string sAvail = "";
                                    if (Vacancies.Synced)
                                    {
                                        var Availability = new connex.Availability();
                                        Availability.command = "all";
                                        Availability.candidate_guid = Vacancies.strGUID;
                                        Availability.username = "<username>";
                                        Availability.password = "<password>";
                                        Availability.agency_guid = Vacancies.agency_guid;
                                        sAvail = Vacancies.SendJson(Vacancies.strBookings + "json.aspx", JsonConvert.SerializeObject(Availability), 30000);
                                        if (string.IsNullOrEmpty(sAvail))
                                        {
                                            Vacancies.Synced = true;
                                            sAvail = NSUserDefaults.StandardUserDefaults.StringForKey("NewAvail");
                                            if (string.IsNullOrEmpty(sAvail))
                                            {
                                                return;
                                            }

                                        }
                                        else Vacancies.StoreAvail(sAvail);
                                    }
                                    else
                                    {
                                        sAvail = NSUserDefaults.StandardUserDefaults.StringForKey("NewAvail");
                                        Vacancies.bEnteredNoSync = true;
                                        if (string.IsNullOrEmpty(sAvail))
                                        {
                                            return;
                                        }
                                    }
                                    Vacancies.bookings = JsonConvert.DeserializeObject<connex.Availability>(sAvail);

                                    intent3 = new Intent(this, typeof(NewAvailability));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                                    });
                                }
                                else
                                {
                                    intent3 = new Intent(this, typeof(Social));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                                }
                            }
                            else if (Vacancies.nAgency == 3082)
                            {
                                intent3 = new Intent(this, typeof(search));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
                                
                            }
                            else if ((Vacancies.nAgency == 3004) || (Vacancies.nAgency == 3108) || (Vacancies.nAgency == 3086) || (Vacancies.nAgency == 3090) || (Vacancies.nAgency == 3008))
                            {
                                // The listed agencies go to IndustrySelection. Everyone else uses
                                // the job category count rule from button 0 of the shared layouts.
                                intent3 = new Intent(this, typeof(IndustrySelection));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
                            }
                            else
                            {
                                if (CSObject<JobCat>.All().CountFast > 1)
                                {
                                    intent3 = new Intent(this, typeof(joblist));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                                }
                                else
                                {
                                    intent3 = new Intent(this, typeof(search));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                                }
                            }

                        };


                        if (Vacancies.nAgency == 3132)
                        {
                            // For agency 3132 the main badge anchor moves to button 1. The second
                            // FindViewById below looks up the same view.
                            b2 = FindViewById<ImageButton>(Resource.Id.btnMain1); 
                            Vacancies.ib = b2;
                        }
                        b2 = FindViewById<ImageButton>(Resource.Id.btnMain1);

                        b2.Click += (a, b) =>
                        {
                            if (Vacancies.nAgency == 3050)
                            {
                                if (Vacancies.signedin == true)
                                {
                                    Intent intent3 = new Intent(this, typeof(MessageActivity));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
  
                                    StartActivity(intent3);
                                }
                                else
                                    showCustomDialog("Please Login to see your messages.",9);
                            }
                            else
                                if (Vacancies.nAgency == 3172)
                                {
                                    // The title is placed into the Where text by concatenation, so
                                    // it has to match a stored Title exactly.
                                    string sc = "Online Training Courses";
                                    Contact c = CSObject<Contact>.All().Where("Title ='" + sc + "'").FirstItem;
                                    if (c != null)
                                    {
                                        Vacancies.ContactID = c.ContactID;
                                        StartActivity(typeof(ContactItem));
                                    }
                                }
                                else if ( Vacancies.nAgency == 3132)
                                { 
                                    Vacancies.ib = b2; 
                                    if (CSObject<JobCat>.All().CountFast > 1)
                                    {
                                    Intent intent3 = new Intent(this, typeof(joblist));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);

                                    StartActivity(intent3); 
                                    }
 
                                    else                                
                                   {
                                        Intent intent3 = new Intent(this, typeof(search));
                                        intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                        StartActivity(intent3);
                                    }

                                }
                                else
                                if (Vacancies.nAgency == 3142)
                                {
                                    if (Vacancies.signedin)
                                    {
                                        Intent intent3 = new Intent(this, typeof(MyDocuments));
                                        intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                       
                                        StartActivity(intent3);
                                    }
                                    else
                                    {
                                        Intent intent3 = new Intent(this, typeof(Social));
                                        intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);


                                        StartActivity(intent3);
                                    }

                                }
                                else if (  (Vacancies.bAvailable) || (Vacancies.nAgency == 3240) || (Vacancies.nAgency == 3198) || (Vacancies.nAgency == 3155) || (Vacancies.nAgency == 3059) || (Vacancies.nAgency == 3168) || (Vacancies.nAgency == 3144)|| (Vacancies.nAgency == 3097) || (Vacancies.nAgency == 3118) || (Vacancies.nAgency == 3141)|| (Vacancies.nAgency == 3140)|| (Vacancies.nAgency == 3196))
                            {
                                if (Vacancies.signedin)
                                {
                                    ThreadPool.QueueUserWorkItem(_ =>
                                    {
                                   string sAvail = "";
                                    if (Vacancies.Synced)
                                    {
                                        var Availability = new connex.Availability();
                                        Availability.command = "all";
                                        Availability.candidate_guid = Vacancies.strGUID;
                                        Availability.username = "<username>";
                                        Availability.password = "<password>";
                                        Availability.agency_guid = Vacancies.agency_guid;
                                        sAvail = Vacancies.SendJson(Vacancies.strBookings + "json.aspx", JsonConvert.SerializeObject(Availability), 30000);
                                        if (string.IsNullOrEmpty(sAvail))
                                        {
                                            Vacancies.Synced = true;
                                            sAvail = NSUserDefaults.StandardUserDefaults.StringForKey("NewAvail");
                                            if (string.IsNullOrEmpty(sAvail))
                                            {
                                                return;
                                            }

                                        }
                                        else Vacancies.StoreAvail(sAvail);
                                    }
                                    else
                                    {
                                        sAvail = NSUserDefaults.StandardUserDefaults.StringForKey("NewAvail");
                                        Vacancies.bEnteredNoSync = true;
                                        if (string.IsNullOrEmpty(sAvail))
                                        {
                                            return;
                                        }
                                    }
                                    Vacancies.bookings = JsonConvert.DeserializeObject<connex.Availability>(sAvail);

                                    Intent intent3 = new Intent(this, typeof(NewAvailability));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
  
                                    StartActivity(intent3);
                                    });
                                }
                                else
                                {

                                    Intent intent3 = null;
                                    if ((Vacancies.nAgency == 3251) || (Vacancies.nAgency == 3252) )
                                    {
                                        intent3 = new Intent(this, typeof(Profile));
                                    }
                                    else
                                    {
                                        intent3 = new Intent(this, typeof(Social));
                                    }
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                                }
                            }
                            else if (Vacancies.nAgency == 3092)
                            {
                                if (CSObject<NewCat>.All().CountFast > 1)
                                {
                                    Intent intent3 = new Intent(this, typeof(newslist));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                                }
                                else
                                    if (CSObject<NewCat>.All().CountFast > 0)
                                {
 
                                    Vacancies.NewsCatID = CSObject<NewCat>.ReadFirst("").CatID;
                                    Intent intent3 = new Intent(this, typeof(storylist));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                                }
                            }
                            else if ((Vacancies.nAgency == 3144) || (Vacancies.nAgency == 3148) || (Vacancies.nAgency == 3090) || (Vacancies.nAgency == 3062))
                            {
                                Intent intent3 = new Intent(this, typeof(availability));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
                            }
                            else
                            {
 				                Intent intent3 = new Intent(this, typeof(jobapps));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
			
                            }

                        };

                        b3 = FindViewById<ImageButton>(Resource.Id.btnMain2);
                        b4 = FindViewById<ImageButton>(Resource.Id.btnMain3);

                        // Agency 3092 puts the news badge on button 1, since that button runs its
                        // news routing.
                        if (Vacancies.nAgency == 3092 )
                        {
                            Vacancies.nb = b2;

                        }
                        // Buttons 2 and 3 depend on the agency group, and each branch also decides
                        // which button holds the news badge.
                        if ((Vacancies.nAgency == 3008) || (Vacancies.nAgency == 3038) || (Vacancies.nAgency == 3035) )
                        {
                            b4.Click += (a, b) =>
                            {
				                Intent intent3 = new Intent(this, typeof(newslist));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
				                StartActivity(intent3);
			                };
                            Vacancies.nb = b4;


                            b3.Click += (a, b) =>
                            {
                               
                                Intent intent3 = null;
                                if (Vacancies.signedin)
                                {
                                    intent3 = new Intent(this, typeof(profilesettings));
                                }
                                else
                                {
                                    intent3 = new Intent(this, typeof(Social));
                                }
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
                            };
                        }
                        else if (Vacancies.nAgency == 3168)
                        {
                               
                            b3.Click += (a, b) =>
                            {
 				                Intent intent3 = null;
                                if (Vacancies.signedin)
                                {
                                    intent3 = new Intent(this, typeof(MyDocuments));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);

                                    StartActivity(intent3);
                                }
                                else
                                {
                                    intent3 = new Intent(this, typeof(Social));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);

                                    StartActivity(intent3);
                                }
                            };

                            b4.Click += (a, b) =>
                            {
                                if (CSObject<NewCat>.All().CountFast > 1)
                                {
				                    Intent intent3 = new Intent(this, typeof(newslist));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                                }
                                else
                                    if (CSObject<NewCat>.All().CountFast > 0)
                                {
                                    Vacancies.NewsCatID = CSObject<NewCat>.ReadFirst("").CatID;
                                    Intent intent3 = new Intent(this, typeof(storylist));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                                }
			                };
                            Vacancies.nb = b4;

                        }
                        else if ((Vacancies.nAgency == 3240) || (Vacancies.nAgency == 3198) || (Vacancies.nAgency == 3118) || (Vacancies.nAgency == 3141) || (Vacancies.nAgency == 3140)|| (Vacancies.nAgency == 3196))
                        {
                            
                            // For this group, button 2 opens documents and button 3 opens profile
                            // settings, each requiring sign-in and falling back to Social.
                            b3.Click += (a, b) =>
                            {
                                Intent intent3 = null;
                                if (Vacancies.signedin)
                                {
                                    intent3 = new Intent(this, typeof(MyDocuments));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                                }
                                else
                                {
                                    intent3 = new Intent(this, typeof(Social));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                                }

                            };

                            b4.Click += (a, b) =>
                            {
 								Intent intent3 = null;
                                if (Vacancies.signedin)
                                {
                                    intent3 = new Intent(this, typeof(profilesettings));
                                }
                                else
                                {
                                    intent3 = new Intent(this, typeof(Social));
                                }
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
                            };

                        }
                        else if ((Vacancies.nAgency == 3091) || (Vacancies.nAgency == 3092) )
                        {
                            // Agencies 3091 and 3092 open availability from button 2. Button 3
                            // opens a referral contact for 3092 and profile or Social for 3091.
                            b3.Click += (a, b) =>
                            {
                                Intent intent3 = new Intent(this, typeof(availability));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
                            };
                            

                            if (Vacancies.nAgency == 3092)
                            {
                                b4.Click += (a, b) =>
                                {
                                    Contact c = CSObject<Contact>.All().Where("Title ='Refer a Colleague'").FirstItem;
                                    if (c != null)
                                    {
                                        Vacancies.ContactID = c.ContactID;
                                        StartActivity(typeof(ContactItem));
                                    }
                                };

                            }
                            else
                            {
                                b4.Click += (a, b) =>
                                {
                                    Intent intent3 = null;
                                    if (Vacancies.signedin)
                                    {
                                        intent3 = new Intent(this, typeof(profilesettings));
                                    }
                                    else
                                    {
                                        intent3 = new Intent(this, typeof(Social));
                                    }
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                                };

                            }
                           
                        }
                        else
                        {
                            if (Vacancies.nAgency == 3098)
                            {
                                b3.Click += (a, b) =>
                                {
                       				Intent intent3 = new Intent(this, typeof(NewsViews));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                                };
                            }
                            else  if (Vacancies.nAgency == 3155)
                            {
                                b3.Click += (a, b) =>
                                {
                                      // For agency 3155, button 2 opens documents when ballowed is
                                      // set and news otherwise. This matches OnResume, which hides
                                      // the news badge while the allowed image is shown.
                                      if (Vacancies.ballowed)
                                    {
                                        Intent intent3 = new Intent(this, typeof(MyDocuments));
                                        intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                        StartActivity(intent3);
                                    }
                                    else
                                    {

                                        if (CSObject<NewCat>.All().CountFast > 1)
                                        {
                                            Intent intent3 = new Intent(this, typeof(newslist));
                                            intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                            StartActivity(intent3);
                                        }
                                        else
                                            if (CSObject<NewCat>.All().CountFast > 0)
                                        {
 
                                            Vacancies.NewsCatID = CSObject<NewCat>.ReadFirst("").CatID;
                                            Intent intent3 = new Intent(this, typeof(storylist));
                                            intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                            StartActivity(intent3);
                                        }

                                    }
                                    };

                                Vacancies.nb = b3;
 

                            }
                            else if (Vacancies.nAgency == 3251 || Vacancies.nAgency == 3252)
                            {
                                b3.Click += (a, b) =>
                                {

                                    Contact c = CSObject<Contact>.All().Where("Title ='Follow Us'").FirstItem;
                                    if (c != null)
                                    {
                                        Vacancies.ContactID = c.ContactID;
                                        StartActivity(typeof(ContactItem));
                                    }
                                };
                            }
                            else if (Vacancies.nAgency == 3082)
                            {
                                b3.Click += (a, b) =>
                                {

                                    if (Vacancies.signedin)
                                    {
                                        Intent intent3 = new Intent(this, typeof(MyDocuments));
                                        intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                        StartActivity(intent3);
                                    }
                                    else
                                    {

                                        if (CSObject<NewCat>.All().CountFast > 1)
                                        {
                                            Intent intent3 = new Intent(this, typeof(newslist));
                                            intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                            StartActivity(intent3);
                                        }
                                        else
                                            if (CSObject<NewCat>.All().CountFast > 0)
                                        {

                                            Vacancies.NewsCatID = CSObject<NewCat>.ReadFirst("").CatID;
                                            Intent intent3 = new Intent(this, typeof(storylist));
                                            intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                            StartActivity(intent3);
                                        }

                                    }
                                };
                                // For 3082 the news badge goes on button 2 only when the user is
                                // signed out, the case in which that button shows news.
                                if (Vacancies.signedin ==false) Vacancies.nb = b3;
                            }
                            else
                            {



                                b3.Click += (a, b) =>
                                {

    
                                    if (CSObject<NewCat>.All().CountFast > 1)
                                    {
                                        Intent intent3 = new Intent(this, typeof(newslist));
                                        intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                        StartActivity(intent3);

                                    }
                                    else
                                        if (CSObject<NewCat>.All().CountFast > 0)
                                    {
 

                                        Vacancies.NewsCatID = CSObject<NewCat>.ReadFirst("").CatID;
                                        Intent intent3 = new Intent(this, typeof(storylist));
                                        intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                        StartActivity(intent3);
                                    }


                                    
                                };

                                Vacancies.nb = b3;
                            }

                            // Agency 3090 uses button 3 for a referral contact. The others get
                            // profile settings when signed in, Profile for signed-out 3251 and
                            // 3252, and Social otherwise.
                            if (Vacancies.nAgency == 3090)
                            {
                                b4.Click += (a, b) =>
                                {
                                    Contact c = CSObject<Contact>.All().Where("Title ='Refer a Colleague'").FirstItem;
                                    if (c != null)
                                    {
                                        Vacancies.ContactID = c.ContactID;
                                        StartActivity(typeof(ContactItem));
                                    }
                                };

                            }
                            else
                            {
                                b4.Click += (a, b) =>
                                {
                                    Intent intent3 = null;
                                    if (Vacancies.signedin)
                                    {
                                        intent3 = new Intent(this, typeof(profilesettings));
                                    }
                                    else if ((Vacancies.nAgency == 3251) || (Vacancies.nAgency == 3252))
                                    {
                                        intent3 = new Intent(this, typeof(Profile));
                                    }
                                    else
                                    {
                                        intent3 = new Intent(this, typeof(Social));
                                    }
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                    StartActivity(intent3);
                                };
                            }
                        }

                        // Button 4's target is chosen when it is pressed. Agency 3198 also moves
                        // the news badge to this button.
                        b5 = FindViewById<ImageButton>(Resource.Id.btnMain4);
                        if (Vacancies.nAgency == 3198) Vacancies.nb = b5;
                        b5.Click += (a, b) =>
                        {
                            if (Vacancies.nAgency == 3008)
                            {
                                Intent intent3 = null;

                                if (Vacancies.signedin)
                                {
                                    intent3 = new Intent(this, typeof(MyDocuments));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);

                                    StartActivity(intent3);
                                }
                                else
                                {
                                    intent3 = new Intent(this, typeof(Social));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);

                                    StartActivity(intent3);
                                }
                            }
                            else if (Vacancies.nAgency == 3198)
                            {
                                    if (CSObject<NewCat>.All().CountFast > 1)
                                    {
                                    Intent intent3 = new Intent(this, typeof(newslist));
                                    intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);


                                    StartActivity(intent3);
                                    }
                                    else
                                        if (CSObject<NewCat>.All().CountFast > 0)
                                    {
 

                                        Vacancies.NewsCatID = CSObject<NewCat>.ReadFirst("").CatID;
                                        Intent intent3 = new Intent(this, typeof(storylist));
                                        intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                        StartActivity(intent3);
                                    }
                            }
                            else
                                if (Vacancies.nAgency == 3142)
                                {
                                    if (Vacancies.signedin)
                                    {
                                        ThreadPool.QueueUserWorkItem(_ =>
                                        {
                                        string sAvail = "";
                                        if (Vacancies.Synced)
                                        {
                                            var Availability = new connex.Availability();
                                            Availability.command = "all";
                                            Availability.candidate_guid = Vacancies.strGUID;
                                            Availability.username = "<username>";
                                            Availability.password = "<password>";
                                            Availability.agency_guid = Vacancies.agency_guid;
                                            sAvail = Vacancies.SendJson(Vacancies.strBookings + "json.aspx", JsonConvert.SerializeObject(Availability), 30000);
                                            if (string.IsNullOrEmpty(sAvail))
                                            {
                                                Vacancies.Synced = true;
                                                sAvail = NSUserDefaults.StandardUserDefaults.StringForKey("NewAvail");
                                                if (string.IsNullOrEmpty(sAvail))
                                                {
                                                    return;
                                                }

                                            }
                                            else Vacancies.StoreAvail(sAvail);
                                        }
                                        else
                                        {
                                            sAvail = NSUserDefaults.StandardUserDefaults.StringForKey("NewAvail");
                                            Vacancies.bEnteredNoSync = true;
                                            if (string.IsNullOrEmpty(sAvail))
                                            {
                                                return;
                                            }
                                        }
                                        Vacancies.bookings = JsonConvert.DeserializeObject<connex.Availability>(sAvail);

                                        Intent intent3 = new Intent(this, typeof(NewAvailability));
                                        intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
 
                                        StartActivity(intent3);
                                        });
                                    }
                                    else
                                    {

                                        Intent intent3 = new Intent(this, typeof(Social));
                                        intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                        StartActivity(intent3);
                                    }
                                }
                                else
                                if (Vacancies.nAgency == 3086)
                                {
                                    if (Vacancies.signedin)
                                    {
                                        NSUserDefaults.StandardUserDefaults.SetInt(0, "Take");
                                        Intent intent3 = new Intent(this, typeof(takepic));
                                        StartActivity(intent3);
                                    }
                                    else
                                        showCustomDialog("Please Login to send a picture.",9);
 
                                }
                            else
                            {
 
 
 				            Intent intent3 = new Intent(this, typeof( ContactCatlist ));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
				            StartActivity(intent3);
			                }

                        };


                        b5 = FindViewById<ImageButton>(Resource.Id.btnMain5);
                        b5.Click += (a, b) =>
                        {
                            // Agency 3008 opens CallBackInfo when signed in. A signed-out user
                            // gets a new intent for Social, built without the SingleTop and
                            // NewTask flags.
                            if (Vacancies.nAgency == 3008)
                            {
								Intent intent3 = new Intent(this, typeof( CallBackInfo ));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                if ( (Vacancies.signedin == false))
                                intent3 = new Intent(this, typeof(Social));
                          
                                StartActivity(intent3);
                            }
                            else if (Vacancies.nAgency == 3198)
                            {
                                Intent intent3 = new Intent(this, typeof(ContactCatlist));
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);
                                StartActivity(intent3);
                            }
                          else
                                  if (Vacancies.nAgency == 3168)
                            {
                                Intent intent3 = null;
                                if (Vacancies.signedin)
                                {
                                    intent3 = new Intent(this, typeof(profilesettings));
                                }
                                else
                                {
                                    intent3 = new Intent(this, typeof(Social));
                                }
                                intent3.SetFlags(ActivityFlags.SingleTop | ActivityFlags.NewTask);

                                StartActivity(intent3);
                            }
                            else
                                  if (Vacancies.nAgency == 3090)
                            {
                                if (Vacancies.signedin)
                                {
                                    NSUserDefaults.StandardUserDefaults.SetInt(0,"Take");
                                    Intent intent3 = new Intent(this, typeof(takepic));
                                    StartActivity(intent3);
                                }
                                else
                                {
                                    showCustomDialog("Please Login to send a picture.",9);
                                }

 				      
                            }
                            else if (Vacancies.V1 || (Vacancies.nAgency == 3004) || (Vacancies.nAgency == 3240))
                            {
                                Contact c = CSObject<Contact>.All().Where("Title ='Follow Us'").FirstItem;
                                if (c != null)
                                {
                                    Vacancies.ContactID = c.ContactID;
                                    StartActivity(typeof(ContactItem));
                                    return;
                                }
                                string url = "https://twitter.com/" + Vacancies.Twitter.Replace("from:", "");
                                Intent browserIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                                StartActivity(browserIntent);
                            }
                            else if (Vacancies.nAgency == 3091)

                            {

                                Contact c = CSObject<Contact>.All().Where("Title ='Refer a Candidate'").FirstItem;
                                if (c != null)
                                {
                                    Vacancies.ContactID = c.ContactID;
                                    StartActivity(typeof(ContactItem));
                                    return;
                                }


                            }
                            else if ((Vacancies.nAgency == 3251) || (Vacancies.nAgency == 3252) || (Vacancies.nAgency == 3038) || (Vacancies.nAgency == 3196) || (Vacancies.nAgency == 3050))
                            {
                                // Agencies in this group call their first office. A device that
                                // IsPhone reports as not a phone gets the number as text in dialog
                                // 1. A phone gets dialog 3, whose Yes dials it.
                                var agency = CSObject<Agency, int>.ReadSafe(Vacancies.nAgency);
                                            if (!Vacancies.IsPhone(this))
                                            {
                                                showCustomDialog("Please Ring " + agency.Offices[0].Telephone);
                                                return;
                                            }
                                            shownumber("Call " + agency.Offices[0].Telephone);

                            }
                            else if (Vacancies.nAgency == 3172)
                            {

                                String s = "Contact Us";
                                Contact c = CSObject<Contact>.All().Where("Title ='" + s + "'").FirstItem;
                                if (c != null)
                                {
                                    Vacancies.ContactID = c.ContactID;
                                    StartActivity(typeof(ContactItem));
                                    return;
                                }

                            }
                            else
                                if (Vacancies.bSocial)
                            {
                                // When bSocial is set, a stored Follow Us page opens, and nothing
                                // opens if there is none. When bSocial is not set, the Twitter
                                // page opens directly.
                                Contact c = CSObject<Contact>.All().Where("Title ='Follow Us'").FirstItem;
                                if (c != null)
                                {
                                    Vacancies.ContactID = c.ContactID;
                                    StartActivity(typeof(ContactItem));
                                    return;
                                }
                            }
                            else
                            {
                                string url = "https://twitter.com/" + Vacancies.Twitter.Replace("from:", "");
                                Intent browserIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                                StartActivity(browserIntent);
                            }

                        };


                     break;
                    case 4:
                        break;

                }


                // Badges are built only when the database existed before this OnCreate, as
                // recorded earlier in bDb.
                if (bDb) 
                {
                // When bSwitch is set, SelectVert runs and Bad is set before the counts are read.
                if (Vacancies.bSwitch)
                {
                    Vacancies.SelectVert();
                    Vacancies.Bad = true;
                }
                Vacancies.GetBadge();
                var badge = "";
                // The main badge attaches to whichever view the second switch stored in
                // Vacancies.ib and shows nBadge with the usual padding. show is called only for a
                // non-zero count.
                Vacancies.bv = new BadgeView(this, Vacancies.ib, BadgeView.DEFAULT_BADGE_COLOR);

                badge = Vacancies.nBadge.ToString();
                if (Vacancies.nBadge < 10) badge = " " + badge + " ";
                Vacancies.bv.Text = badge;
                if (Vacancies.nBadge != 0) Vacancies.bv.show();
               
                    // Every layout except 2 gets the news badge on Vacancies.nb, including layout
                    // 8, which shares layout 2's handlers.
                    if (Vacancies.nLayout != 2)
                    {
                        Vacancies.nv = new BadgeView(this, Vacancies.nb , BadgeView.DEFAULT_BADGE_COLOR);

                        badge = Vacancies.newBadge.ToString();
                        if (Vacancies.newBadge < 10) badge = " " + badge + " ";
                        Vacancies.nv.Text = badge;
                        if (Vacancies.newBadge != 0) Vacancies.nv.show();
                        
                        
                    }
                    // Agency 3188 adds a third badge for oBadge on Vacancies.ob, which only layout
                    // 11 assigns.
                    if (Vacancies.nAgency == 3188)
                {
                   Vacancies.ov = new BadgeView(this,Vacancies.ob , BadgeView.DEFAULT_BADGE_COLOR);

                    badge = Vacancies.oBadge.ToString();
                    if (Vacancies.oBadge < 10) badge = " " + badge + " ";
                    Vacancies.ov.Text = badge;
                    if (Vacancies.oBadge != 0) Vacancies.ov.show();
                }
                }
		        // A collection is forced once the image and badge work is done.
		        System.GC.Collect();
                // A push message saved under "last_msg" in the package-named private preferences
                // is handled only once. The key is removed and committed before any dialog opens,
                // so the next creation does not show it again.
                ISharedPreferences settings = GetSharedPreferences(PackageName, FileCreationMode.Private);
                string sNotification = settings.GetString("last_msg", "");


			    if (!string.IsNullOrEmpty(sNotification))
			    {
				    // Remove key
				    ISharedPreferencesEditor editor = settings.Edit();
				    editor.Remove("last_msg");
				    editor.Commit();
                    String upURL = sNotification.ToUpper();
				    // check for a URL
				    int nPos = upURL.IndexOf("HTTP://");
				    if (nPos == -1) nPos = upURL.IndexOf("HTTPS://");
				    // A message with no link goes to the plain OK dialog, and OnCreate ends there.
				    if ( nPos == -1)
                    {
						showCustomDialog(sNotification);
					    return;
                    }
				    // extract the URL
				    strLink = sNotification.Substring(nPos);
				    int nEnd = strLink.IndexOf(" ");
				    if ( nEnd != -1)
				    {
					    strLink = strLink.Substring(0, nEnd);
				    }
                    // Dialog 5 shows the full message, and its Yes button opens the extracted
                    // strLink.
                    dialogMessage = sNotification;
				    ShowDialog(5);
			    }

		}

        }
}
