using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using AgencyServer;
using SignaturePad;
using Xunit;

namespace belreria.Tests
{
	// My documents (MyDocuments, MyDocumentElement), adding one (takepic, the Dropbox chooser), a photo from home and signing (Activity1).
	// Sam's seed documents: "Terms of Engagement" (type 4 Contracts, waiting for a signature); his group has the types 1-4.
	public class DocumentTests
	{
		static AppRun SignedIn()
		{
			var run = AppRun.Home();
			run.Run("start Profile", "type email sam.taylor@example.com", "type password letmein", "tap signInButton");
			run.Until("Sign Out");
			run.Run("back");
			return run;
		}

		static User Sam(AppRun run)
		{
			return run.Server.State.FindUser("sam.taylor@example.com");
		}

		// a tap on a document not on the phone asks, then getdocument fetches it into Documents/<agency>
		static string Download(AppRun run, string title)
		{
			run.Run("tap " + title, "dialog Yes");
			// Path: external storage, then Documents, then the agency name, then the file name
			// from the server's record.
			string file = Path.Combine(run.Phone.ExternalStorage, "Documents", run.Server.State.Agency.Name, Sam(run).Documents.Single(d => d.name == title).filename);
			// Both idle and "Downloading" gone. The screen can be idle before the progress text is
			// removed.
			run.Until(() => run.Phone.WaitIdle() && !run.Phone.Screen().Contains("Downloading"));
			return file;
		}

		// the list's rows: titles, and @sign where a document asks for a signature
		static string Rows(AppRun run)
		{
			string s = run.Phone.Screen();
			// IndexOf gives -1 when no list is shown, and Substring then throws.
			s = s.Substring(s.IndexOf("[android:list]"));
			// A quoted text gives its content, and a bare @sign gives "@sign". Example:
			// "Contracts" @sign "Terms" becomes Contracts|@sign|Terms.
			return string.Join("|", Regex.Matches(s, "\"([^\"]*)\"|@sign").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value));
		}

		// a document is opened (getdocument, then the viewer) and deleted (deletedoc)
		[Fact]
		public void OpenAndDeleteADocument()
		{
			using (var run = SignedIn())
			{
				run.Run("start MyDocuments");
				string file = Download(run, "Terms of Engagement");
				Assert.StartsWith("Terms of Engagement", File.ReadAllText(file));
				Assert.Contains("intent: android.intent.action.VIEW", run.Run("tap Terms of Engagement"));
				run.Run("tap @delete36", "dialog Yes");
				run.Until(() => !run.Phone.Screen().Contains("Terms of Engagement"));
				Assert.Empty(Sam(run).Documents);
				// The type headers stay after the only document is deleted.
				Assert.Equal("Passport / ID|Right to Work|Qualifications|Contracts", Rows(run));
			}
		}

		// a type's header adds a photo (camera, SendImage with the type) and a Dropbox file (dropfile with the type); the list shows both
		[Fact]
		public void AddDocumentsByCameraAndFromDropbox()
		{
			using (var run = SignedIn())
			{
				run.Run("start MyDocuments", "tap Passport / ID", "dialog Camera/Picker", "dialog Take Photo", "dialog Yes");
				run.Until("Image has been sent.");
				run.Run("dialog OK");
				// The photo's name is made when it is sent, so it is read back from the server.
				string photo = Sam(run).Documents.Single(d => d.type == 1).name;
				string pdf = Path.Combine(run.Phone.DataFolder, "cert.pdf");
				File.WriteAllText(pdf, "Certificate");
				run.Run("tap Qualifications", "dialog DropBox", "pick " + pdf);
				Assert.Equal("Certificate", Encoding.UTF8.GetString(Sam(run).Documents.Single(d => d.type == 3).Bytes()));
				// Each header is followed by its documents. @sign comes just before a waiting
				// document's title.
				Assert.Equal("Passport / ID|" + photo + "|Right to Work|Qualifications|cert.pdf|Contracts|@sign|Terms of Engagement", Rows(run));
				Download(run, photo);
				run.Run("tap " + photo);
				Assert.Contains("[imageView1] ImageView picture 640x480", run.Phone.Screen());
			}
		}

		// agency 3086's home tile opens takepic; a picked picture goes up with SendImage
		[Fact]
		public void PhotoFromTheHomeTile()
		{
			using (var run = SignedIn())
			{
				// The agency is 3086 only for the tap, and back to 3500 before the picture is
				// sent.
				Vacancies.nAgency = 3086;
				run.Run("tap btnMain4");
				Vacancies.nAgency = 3500;
				string png = Path.Combine(run.Phone.DataFolder, "badge.png");
				File.WriteAllBytes(png, new byte[] { 137, 80, 78, 71 });
				run.Run("dialog Choose Photo", "pick " + png, "dialog Yes");
				run.Until("Your Image has been sent.");
				// The bytes must arrive unchanged.
				Assert.Equal(File.ReadAllBytes(png), Sam(run).Documents.Single(d => d.name == "badge.png").Bytes());
			}
		}

		// signing waits for the document on the phone; a blank signature is refused and nothing is sent; a drawn one goes up as a JPEG for the document, which is then signed
		[Fact]
		public void SignADocument()
		{
			using (var run = SignedIn())
			{
				run.Run("start MyDocuments", "tap @sign");
				// Before the document is on the phone, tapping @sign opens no dialog.
				Assert.DoesNotContain("-- dialog", run.Phone.Screen());
				Download(run, "Terms of Engagement");
				run.Run("tap @sign", "dialog Yes", "tap buttonSave");
				Assert.Contains("No signature for sign.", run.Phone.Screen());
				run.Run("dialog Okay");
				Assert.Null(Sam(run).Documents.Single().Signature);
				// A two-point stroke, so the pad is not blank.
				run.Phone.TopActivity.FindViewById<SignaturePadView>(Resource.Id.signaturePad).LoadPoints(new[] { new PointF(10, 10), new PointF(120, 60) });
				run.Run("tap buttonSave");
				run.Until("Signature Sent.");
				run.Run("dialog Okay");
				var doc = Sam(run).Documents.Single();
				// Signing turns size 2 (waiting) into 1.
				Assert.Equal(1, doc.size);
				Assert.Equal(new byte[] { 0xFF, 0xD8 }, doc.Signature.Take(2));
				Assert.DoesNotContain("@sign", Rows(run));
			}
		}

		// a signature that cannot be sent (no network) says so and leaves the screen to try again
		[Fact]
		public void ASignatureThatCannotBeSentSaysSo()
		{
			using (var run = SignedIn())
			{
				run.Run("start MyDocuments");
				Download(run, "Terms of Engagement");
				run.Run("tap @sign", "dialog Yes", "tap signaturePad");
				// The server stops after the pad is drawn on and before Save.
				run.Server.Stop();
				run.Run("tap buttonSave");
				run.Until("Signature Failed To Send.");
			}
		}

		// with no agency record for the agency number the documents are still listed
		[Fact]
		public void DocumentsWithoutTheAgencyRecord()
		{
			using (var run = SignedIn())
			{
				// 3501 has no agency record. The list must match 3500's.
				Vacancies.nAgency = 3501;
				run.Run("start MyDocuments");
				Assert.Equal("Passport / ID|Right to Work|Qualifications|Contracts|@sign|Terms of Engagement", Rows(run));
			}
		}

		// with no document group the types come from doctypes; each document sits under its own type, and only a waiting one (size 2) can be signed
		[Fact]
		public void SectionsByTypeAndTheSignedFlag()
		{
			using (var run = SignedIn())
			{
				var s = run.Server.State;
				// DocGroup 0 means no group, so the types come from doctypes.
				Sam(run).DocGroup = 0;
				Sam(run).Documents.Clear();
				Sam(run).Documents.Add(new Upload { ID = s.NewId(), type = 4, size = 2, name = "Contract B", filename = "b.txt" });
				Sam(run).Documents.Add(new Upload { ID = s.NewId(), type = 1, size = 1, name = "Passport", filename = "p.txt" });
				Sam(run).Documents.Add(new Upload { ID = s.NewId(), type = 4, size = 1, name = "Contract A", filename = "a.txt" });
				run.Run("start MyDocuments");
				// Within a type, documents keep the order they were added in. Only Contract B
				// (size 2) gets @sign.
				Assert.Equal("Passport / ID|Passport|Right to Work|Qualifications|Contracts|@sign|Contract B|Contract A", Rows(run));
			}
		}
	}
}
