/*
 * Builds a settings-style form of extra profile details: a current job title, four address fields,
 * and two single-choice lists for eligibility and sector. Each field is prefilled from a stored
 * value in NSUserDefaults. OnCreate puts the tree of elements in Root and then calls the base
 * activity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using MonoDroid.Dialog;
using datamap;

using Android.Content.Res;
using Android.Graphics;
using Android.Net;
using Android.Provider;
using Android.Webkit;
using Java.IO;
using Java.Net;
using Java.Util;

namespace belreria
{
	[Activity (Label = "", WindowSoftInputMode=SoftInput.AdjustPan)]	
	public class ExtraDetails : DialogActivity
	{
		protected override void OnCreate (Bundle bundle)
		{	
			// Root is assigned before the base call, so the element tree already exists while the
			// base activity is being created.
			InitializeRoot();
			base.OnCreate (bundle);
		}
		/// <summary>
		/// These are static, so each initializer reads its stored value once, when the class is
		/// first used. Later openings of the activity reuse the same element objects and do not
		/// read the settings again.
		/// </summary>
		static EntryElement CurentJobTitle = new EntryElement("Current job title", NSUserDefaults.StandardUserDefaults.StringForKey("CJobTitle"));
		static EntryElement Address1 = new EntryElement("Address One", NSUserDefaults.StandardUserDefaults.StringForKey("Address1"),Resource.Layout.entry );
		static EntryElement Address2 = new EntryElement("Address Two", NSUserDefaults.StandardUserDefaults.StringForKey("Address2"),Resource.Layout.entry );
		static EntryElement Town = new EntryElement("Town", NSUserDefaults.StandardUserDefaults.StringForKey("Town"),Resource.Layout.entry );
		static EntryElement PostCode = new EntryElement("Post Code", NSUserDefaults.StandardUserDefaults.StringForKey("PostCode"),Resource.Layout.entry );
		/// <summary>
		/// The first argument ties the group to the RadioElements created with the same name ("el"
		/// here, "del" for Sector). The stored integer sets which option starts selected. For
		/// example, 2 selects the third option in the list below.
		/// </summary>
		static MonoDroid.Dialog.RadioGroup Eligibility = new MonoDroid.Dialog.RadioGroup("el",NSUserDefaults.StandardUserDefaults.IntForKey("Eligibility"));
		static MonoDroid.Dialog.RadioGroup Sector = new MonoDroid.Dialog.RadioGroup("del",NSUserDefaults.StandardUserDefaults.IntForKey("Sector"));

		void InitializeRoot ()
		{
			// Each RootElement built with a RadioGroup opens as a nested screen. It lists its
			// radio options in the order written, so option indices follow this order.
			Root = new RootElement ("Extra Details") { 
				new Section ("") { 

					CurentJobTitle,
					Address1,
					Address2,
					Town,
					PostCode,
					new RootElement("Eligibility",Eligibility)
					{
						new Section()
						{
							new RadioElement("Right of Abode (UK/EU citizenship","el"),
							new RadioElement("Visa/Working permit with at least 2 years remaining","el"),
						    new RadioElement("None of the above","el")
						},
					},
					new RootElement("Sector",Sector)
					{
						new Section()
						{
							new RadioElement("Hotels","del"),
							new RadioElement("Bar & Club","del"),
							new RadioElement("Contract Catering","del"),
							new RadioElement("Leisure","del"),
							new RadioElement("Pub","del"),
							new RadioElement("Retail","del"),
							new RadioElement("No selection","del")
						},
					},
				} 
			};	
		}
	}
}
