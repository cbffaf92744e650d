/*
 * Shows one entry per visible Industry row, sorted by title, with a count of matching jobs for
 * each. Entries with no matching jobs are left out. For agency 3101 each entry is an image loaded
 * from the app assets instead of a text entry. Tapping either kind stores the IndustryID in
 * Vacancies, sets Vacancies.Bad to true and opens joblist. The list is built in OnCreate, and it
 * is rebuilt in OnResume only after OnStop has run.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.IO;
using MonoDroid.Dialog;

using Vici.CoolStorage;
using datamap;

namespace belreria
{
	[Activity(Label = "")]
	public class IndustrySelection : DialogActivity
	{
		/// <summary>
		/// Set to true after the first build in OnCreate and cleared in OnStop. OnResume therefore
		/// skips the rebuild straight after creation and repeats it only when returning from a
		/// stopped state.
		/// </summary>
		private bool inited;

		private void GetRoot()
		{
			// Empties the elements of the previous tree before a new one replaces it. Removing
			// from the last index down keeps the remaining indices valid while items are removed.
			if (Root != null) {
				foreach (var sect in Root.Sections) {
					for (int i = sect.Elements.Count - 1; i >= 0; i--)
						sect.Elements.RemoveAt (i);
				}
			}

			// The screen title defaults to "Sectors" and is replaced for the listed agency ids.
			string strTitl = "Sectors";

			if(Vacancies.nAgency == 3151)
			{
				strTitl= "Job Role";
			}
			else if(Vacancies.nAgency == 3086)
			{
				strTitl="School Phase";
			}
			else if(Vacancies.nAgency == 3008)
			{
				strTitl="Specialism";
			}
			else if(Vacancies.nAgency == 3101)
			{
				strTitl="Division";
			}
			else if(Vacancies.nAgency == 3095)
			{
				strTitl="Work Place";
			}

			var root = new RootElement(strTitl);

			var main = new Section("") { Hidden = true };

			Industry[] result = CSObject<Industry>.All().Where("Visible = 1").OrderedBy("Title").ToArray();

			for (int industryRow = 0; industryRow < result.Length; industryRow++)
			{
				SelectionElement el = null;
				ImageElement ie = null;

				// The delegate captures this iteration's el. el is assigned further down before
				// the element exists, so a tap reads that row's IndustryID.
				Action Action = delegate {
					Vacancies.IndustryID = el.IndustryID;

					Vacancies.Bad = true;

					Intent intent = new Intent(this, typeof(joblist));
					StartActivity(intent);
				};

				string strDB = Vacancies.nAgency.ToString ();
				// The query returns one row per distinct job.viewed value, with the number of jobs
				// for that value. A job counts if its jobtype bits are all present in the agency's
				// JobtypeSetting and it passes the Vacancies.Salary() fragment. It must also match
				// exactly Vacancies.ats distinct visible attributes of this agency within this
				// industry. The fragment is pasted directly before "jobid in", so it must be empty
				// or end with a joining "and".
				doubleResult[] arrDR = CSDatabase.RunQuery<doubleResult>(string.Format("select job.viewed as view,Count(jobid) as total from job,agency where agency.agencyid ="+strDB+"  and ((agency.JobtypeSetting & job.jobtype ) = job.jobtype) and "
					+ Vacancies.Salary() + " jobid in (select jobid from (SELECT distinct catjobs.jobid,Attribute.AttributeId  FROM catjobs  inner join attribjob on attribjob.jobid = catjobs.jobid inner join AttributeItem on attributeItem.AttributeItemId = attribjob.AttributeItemId  "+
					"inner join Attribute on attribute.AttributeID = AttributeItem.AttributeID  inner join JobCat on jobcat.CatID = catjobs.catId  WHERE attribute.AgencyID ="+strDB+" and jobcat.industryid = {0} and AttributeItem.Visible = 1  ) group by jobid having count(attributeId)={1}) group by viewed",
					result[industryRow].IndustryID,Vacancies.ats ));

				int nnew = 0;
				int ntotal = 0;
				// Every view value of 0, 1 or 2 adds to the total, and only 1 also adds to the new
				// count. For example, rows (0,3) and (1,2) give total 5 and new 2, which displays
				// as "5 entries 2 new entries".
				for (int j = 0; j < arrDR.Length; j++) {
					switch(arrDR[j].view) {
					case 0:
						ntotal +=arrDR[j].total;
						break;
					case 1:
						ntotal+=arrDR[j].total;
						nnew+=arrDR[j].total;
						break;
					case 2:
						ntotal+=arrDR[j].total;
						break;
					}					
				}

				if(ntotal != 0)
				{
					string strPost = ntotal.ToString() + (ntotal == 1 ? " entry " : " entries ") +
							nnew.ToString() + (nnew == 1 ? " new entry" : " new entries");

					if(Vacancies.nAgency == 3101)
					{
						// The count text is replaced by an asset file name made from the title,
						// trimmed, with spaces removed and lowercased. The name is then prefixed
						// with "3101". For example, "Front Office" opens "3101frontoffice.png". A
						// matching asset must exist.
						strPost = result [industryRow].Title.Trim ().Replace (" ", "").ToLower () + ".png";

						if (Vacancies.options == null) {
							Vacancies.options = new BitmapFactory.Options ();
						}
						// The shared options object is created once and reused. InSampleSize 1
						// decodes the bitmap at full size.
						Vacancies.options.InSampleSize = 1;

						Stream inputStream = Assets.Open ("3101"+strPost);

						Bitmap _defaultBitmap =
							BitmapFactory.DecodeStream (inputStream, null, Vacancies.options);
		
						inputStream.Close ();

						ie = new ImageElement (_defaultBitmap);

						ie.IndustryID = result [industryRow].IndustryID;

						// This branch needs its own delegate that reads ie, because el stays null
						// when an image element is used.
						Action Action2 = delegate {
							Vacancies.IndustryID = ie.IndustryID;

							Vacancies.Bad = true;

							Intent intent = new Intent(this, typeof(joblist));
							StartActivity(intent);
						};
						ie.Click = Action2;

						main.Add(ie);
					}
					else
					{
						el = new SelectionElement (result [industryRow].Title, strPost, Action, result [industryRow].IndustryID);

						main.Add(el);
					}
				}
			}

			root.Add(main);

			Root = root;
		}

		protected override void OnCreate(Bundle bundle)
		{
			GetRoot();

			base.OnCreate(bundle);

			inited = true;
		}
		protected override void OnStop ()
		{
			base.OnStop ();
			inited = false;
		}
		protected override void OnResume ()
		{
			base.OnResume ();
			// The tree is rebuilt and ReloadData refreshes the view only after the activity was
			// stopped. This picks up counts that may have changed while it was hidden.
			if (!inited) {

				GetRoot();

				ReloadData ();
			}
		}
	}
}
