using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AgencyServer;
using Expense = datamap.Expense;
using Xunit;

namespace belreria.Tests
{
	// Expenses: the calendar (Expenses), the claim by category (expenselist), an expense (ExpenseView, showreceipt),
	// claim and vehicle details (claimdetails, vehicledetails) and sending the claim (allowed.aspx, expenseimage2, expense).
	// Categories: 0 Claim Details, 1 Mileage, 2 Travel, 3 Accommodation, 4 Meals, 5 Other.
	public class ExpenseTests
	{
		static AppRun SignedIn()
		{
			var run = AppRun.Home();
			run.Run("start Profile", "type email sam.taylor@example.com", "type password letmein", "tap signInButton");
			run.Until("Sign Out");
			run.Run("back", "start Expenses");
			return run;
		}

		static User Sam(AppRun run)
		{
			return run.Server.State.FindUser("sam.taylor@example.com");
		}

		static Expense[] In(int cat)
		{
			// The index follows the category numbers in the class comment, for example 2 is
			// Travel.
			return Vacancies.ExpenseClaim.m_Categories[cat].m_Expenses.ToArray();
		}

		// from Expenses: a new expense of the category with a description and price, ExpenseView left open
		static void Add(AppRun run, string cat, string what, string price)
		{
			// Field 0 is the description and field 1 the price.
			run.Run("tap never", "tap " + cat, "type dialog_ValueField[0] " + what, "type dialog_ValueField[1] " + price);
		}

		static string Picture(AppRun run)
		{
			string pic = Path.Combine(run.Phone.DataFolder, "receipt.jpg");
			File.WriteAllText(pic, "receipt");
			return pic;
		}

		static void ConfirmDetails(AppRun run)
		{
			// With the details unconfirmed, sending opens claimdetails. Title, place and the tick
			// are filled, then saved.
			run.Run("tap includes", "dialog OK", "type dialog_ValueField[0] Site Engineer", "type dialog_ValueField[1] Leeds Dock", "tap dialog_BoolField", "tap contactSave");
		}

		// a day picked on the calendar dates the new expense, is marked and lists it; its row opens it
		[Fact]
		public void CalendarMarksAndListsTheChosenDay()
		{
			using (var run = AppRun.Home())
			{
				// Worked example: on 15 May this is 1 May, reached with no move. On 1 May, item 0
				// moves back a month and it is 1 April.
				DateTime day = DateTime.Today.AddDays(1 - DateTime.Today.Day).AddMonths(DateTime.Today.Day > 1 ? 0 : -1);
				run.Run("start Expenses", DateTime.Today.Day > 1 ? "screen" : "item calendarView1 0", "item calendarView1 1");
				Add(run, "Travel", "Taxi", "8");
				run.Run("tap buttonOk", "back");
				Assert.Equal(day, In(2).Single().date);
				string s = run.Phone.Screen();
				Assert.Contains(day.ToString("ddd dd MMM yyyy") + " * £\"", s);
				// Splitting on £ gives two parts, so exactly one £ is shown, for the marked day.
				Assert.Equal(2, s.Split('£').Length);
				Assert.Contains("[oText] TextView \"Taxi\"", s);
				Assert.Contains("EditText \"Taxi\"", run.Run("item expenses 0", "screen"));
			}
		}

		// price × quantity and its VAT, receipts by camera and by pick; then one receipt removed, then the expense deleted with its files
		[Fact]
		public void AddEditAndDeleteAnExpenseWithReceipts()
		{
			using (var run = AppRun.Home())
			{
				run.Run("start Expenses");
				Add(run, "Travel", "Train", "12.50");
				// Worked example: 2 × 12.50 = 25.00, and the VAT is 25.00 / 6 = 4.1666…, shown as
				// 4.17.
				string s = run.Run("type dialog_ValueField[2] 2", "tap Calculate Vat", "screen");
				Assert.Contains("TextView \"25.00\"", s);
				Assert.Contains("EditText \"4.17\"", s);
				run.Run("tap New Receipt", "dialog Take Photo", "dialog OK", "tap New Receipt", "dialog Choose Photo", "pick " + Picture(run), "dialog OK", "tap buttonOk");
				Expense e = In(2).Single();
				Assert.Equal(new[] { 2m, 12.50m, 25.00m, 4.17m }, new[] { e.Qty, e.Price, e.NetAmount, e.VatAmount });
				Assert.True(e.Receipts.Count == 2 && e.Receipts.All(r => r.bSaved && File.Exists(r.strPath)));
				Assert.Contains("Train", File.ReadAllText(Path.Combine(Path.GetDirectoryName(run.Db), "Expenses.json")));
				run.Run("item expListView1 3", "tap " + e.Receipts[1].FileName, "tap bRemove", "tap buttonOk");
				Assert.Equal(new[] { e.Receipts[0].FileName }, In(2).Single().Receipts.Select(r => r.FileName));
				run.Run("item expListView1 3", "tap buttonDel", "dialog Yes");
				Assert.Empty(In(2));
				// Deleting the expense also removes the receipt file still on it.
				Assert.False(File.Exists(e.Receipts[0].strPath));
			}
		}

		// claim details and vehicle details are kept only when no field is empty (and the details are ticked)
		[Fact]
		public void ClaimAndVehicleDetailsRefuseAnEmptyField()
		{
			using (var run = AppRun.Home())
			{
				// Field 1 is left empty, so Save stays on claimdetails.
				run.Run("start Expenses", "tap never", "tap Claim Details", "type dialog_ValueField[0] Site Engineer", "tap dialog_BoolField", "tap contactSave");
				Assert.Contains("== claimdetails", run.Phone.Screen());
				run.Run("type dialog_ValueField[1] Leeds Dock", "tap contactSave");
				Assert.True(Vacancies.ExpenseClaim.ClaimDetails.IsConfirmed());
				// Field 1 (the model) is left empty, so Save stays on vehicledetails.
				run.Run("tap Mileage", "tap Vehicle", "type dialog_ValueField[0] Ford", "type dialog_ValueField[2] 1600", "type dialog_ValueField[3] AB12 CDE",
					"type dialog_ValueField[4] 45210", "tap contactSave");
				Assert.Contains("== vehicledetails", run.Phone.Screen());
				run.Run("type dialog_ValueField[1] Focus", "tap contactSave");
				Assert.Contains("== ExpenseView \"Mileage\"", run.Phone.Screen());
				Assert.Contains("Focus", File.ReadAllText(Path.Combine(Path.GetDirectoryName(run.Db), "Expenses.json")));
				// Clearing field 2 makes the saved vehicle invalid again.
				run.Run("tap Vehicle", "type dialog_ValueField[2]", "tap contactSave");
				Assert.Contains("== vehicledetails", run.Phone.Screen());
			}
		}

		// the receipts go up (expenseimage2), then the claim (expense); the claim is kept on the phone and emptied, keeping the details unconfirmed
		[Fact]
		public void SendTheClaim()
		{
			using (var run = SignedIn())
			{
				Add(run, "Meals", "Lunch", "9");
				run.Run("tap New Receipt", "dialog Take Photo", "dialog OK", "tap buttonOk", "back");
				string receipt = In(4).Single().Receipts.Single().FileName;
				ConfirmDetails(run);
				run.Run("tap includes", "dialog OK");
				run.Until("Your expense claim has been submitted.");
				// Notes are in the order they were sent: the receipt image, then the claim, which
				// has no FileName.
				Assert.Equal(new[] { "expenseimage:" + receipt, "expense:" }, Sam(run).Notes.Select(n => n.Kind + ":" + n.Fields.GetValueOrDefault("FileName")));
				Assert.Contains("\"Lunch\"", Sam(run).Notes[1].Fields["Data"]);
				Assert.Contains("Lunch", File.ReadAllText(Directory.GetFiles(Path.GetDirectoryName(run.Db), "Claim*").Single()));
				// Every category is emptied. The claim title is kept, but it must be confirmed
				// again.
				Assert.True(Vacancies.ExpenseClaim.m_Categories.All(c => c.Count == 0));
				Assert.Equal("Site Engineer", Vacancies.ExpenseClaim.ClaimDetails.strTitle);
				Assert.False(Vacancies.ExpenseClaim.ClaimDetails.bConfirmed);
			}
		}

		// the agency out of reach as the claim goes up: it fails, and the claim stays on the phone
		[Fact]
		public void ClaimStaysWhenItCannotBeSent()
		{
			using (var run = SignedIn())
			{
				Add(run, "Meals", "Lunch", "9");
				run.Run("tap buttonOk", "back");
				ConfirmDetails(run);
				Vacancies.strAPI = "http://127.0.0.1:9/api.aspx?AgencyID=";
				run.Run("tap includes", "dialog OK");
				run.Until("Claim Submit Failed");
				// The failed claim keeps the expense on the phone.
				Assert.Equal("Lunch", In(4).Single().strDescription);
			}
		}

		// not signed in: to Profile; not approved (allowed.aspx NO): an offer to call the first office; on a tablet the number is in the message, none without the agency record
		[Fact]
		public void SendNeedsASignedInApprovedUser()
		{
			using (var run = AppRun.Home())
			{
				run.Run("start Expenses", "tap includes", "dialog OK");
				Assert.Contains("== Profile", run.Phone.Screen());
				run.Run("type email sam.taylor@example.com", "type password letmein", "tap signInButton");
				run.Until("Sign Out");
				Sam(run).Approved = false;
				Assert.Contains("not yet been approved", run.Run("back", "tap includes", "screen"));
				Assert.Contains("intent: android.intent.action.CALL tel:" + run.Server.State.Offices[0].Telephone, run.Run("dialog Yes"));
				// DisplayMetrics is shared. A width of 1600 is treated as a tablet, and the
				// finally puts 720 back for the rest.
				var screen = Android.App.Application.Context.Resources.DisplayMetrics;
				Vacancies.nAgency = 3501;
				screen.WidthPixels = 1600;
				try
				{
					// Two spaces: with no agency record the number is empty.
					Assert.Contains("Ring us on  so we", run.Run("tap includes", "screen"));
				}
				finally
				{
					screen.WidthPixels = 720;
				}
			}
		}

		// the day view lists the chosen day's expenses; a row opens that expense, not the category's row of the same place
		[Fact]
		public void DayViewOpensTheDaysExpense()
		{
			using (var run = AppRun.Home())
			{
				DateTime last = DateTime.Today.AddMonths(-1);
				run.Run("start Expenses", "item calendarView1 0", "item calendarView1 1");
				Add(run, "Travel", "Taxi", "8");
				// Worked example: if last month had 30 days, item 31 moves forward to this month.
				// Then today's date is tapped.
				run.Run("tap buttonOk", "back", "item calendarView1 " + (DateTime.DaysInMonth(last.Year, last.Month) + 1), "item calendarView1 " + DateTime.Today.Day);
				Add(run, "Travel", "Bus", "3");
				run.Run("tap buttonOk", "tap newitem", "item expListView1 3");
				// Row 3 of the day view opens Bus, not the category list's row 3.
				Assert.Contains("EditText \"Bus\"", run.Phone.Screen());
			}
		}

		// Calculate Vat gives a sixth of the gross (20% VAT); a VAT typed over 20% of the amount is cut back when saved
		[Fact]
		public void VatIsCapped()
		{
			using (var run = AppRun.Home())
			{
				run.Run("start Expenses");
				Add(run, "Other", "Parking", "9.99");
				// Worked example: 9.99 / 6 = 1.665, shown as 1.66.
				Assert.Contains("EditText \"1.66\"", run.Run("tap Calculate Vat", "screen"));
				run.Run("type dialog_ValueField[3] 5", "tap buttonOk");
				// The typed 5 is over 20% of the amount, so the saved VAT goes back to 1.66.
				Assert.Equal(1.66m, In(5).Single().VatAmount);
			}
		}

		// a mileage expense is not kept without a valid vehicle: Save opens the vehicle details
		[Fact]
		public void MileageNeedsAValidVehicle()
		{
			using (var run = AppRun.Home())
			{
				run.Run("start Expenses");
				Add(run, "Mileage", "Drive to site", "42");
				run.Run("tap buttonOk");
				Assert.Contains("== vehicledetails", run.Phone.Screen());
				Assert.Empty(In(1));
			}
		}

		// the details must have been confirmed within 30 seconds of sending
		[Fact]
		public void ClaimDetailsConfirmedWithin30Seconds()
		{
			using (var run = SignedIn())
			{
				ConfirmDetails(run);
				// Set back 31 seconds, one past the 30-second window, so the details count as
				// unconfirmed.
				Vacancies.lasttime = DateTime.Now.AddSeconds(-31);
				Assert.Contains("Please confirm your claim details", run.Run("tap includes", "screen"));
				run.Run("dialog OK", "tap dialog_BoolField", "tap contactSave");
				Assert.Contains("I declare", run.Run("tap includes", "screen"));
			}
		}

		// a receipt sent before a failed claim is not sent again
		[Fact]
		public void ReceiptsAreUploadedOnce()
		{
			using (var run = SignedIn())
			{
				Add(run, "Travel", "Bus", "3");
				string pic = Picture(run);
				run.Run("tap New Receipt", "dialog Take Photo", "dialog OK", "tap New Receipt", "dialog Choose Photo", "pick " + pic, "dialog OK", "tap buttonOk", "back");
				File.Delete(pic);
				ConfirmDetails(run);
				run.Run("tap includes", "dialog OK");
				run.Until("Claim Submit Failed");
				run.Run("dialog OK", "item expenses 0", "tap " + In(2).Single().Receipts[1].FileName, "tap bRemove", "tap buttonOk", "tap includes", "dialog OK");
				run.Until("Your expense claim has been submitted.");
				// Exactly one expenseimage across both attempts. The receipt sent in the failed
				// attempt is not sent again, and the removed one never went.
				Assert.Equal(new[] { "expenseimage", "expense" }, Sam(run).Notes.Select(n => n.Kind));
			}
		}
	}
}
