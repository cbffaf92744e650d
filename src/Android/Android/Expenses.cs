/*
 * Holds an expense claim as plain public fields so Newtonsoft.Json can write and read it whole. A
 * claim owns its categories, each category its expenses and each expense its receipts, plus one
 * vehicle and one set of claim details. DefaultExpenses loads the claim from Expenses.json in the
 * personal folder, or builds a fresh one with six fixed categories when that file is absent. Save
 * writes Vacancies.ExpenseClaim back to the same file. ExpenseEx pairs an expense with a section
 * and row index for callers that need its position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace datamap
{
	// the claim being made up: its categories of expenses, the vehicle for mileage and the claim details
	public class ExpenseClaim
	{
		public List<ExpenseCategory> m_Categories = new List<ExpenseCategory>();
		public Vehicle Vehicle = new Vehicle();
		public BaseExpense ClaimDetails = new BaseExpense();
	}

	public class ExpenseCategory
	{
		public string strDescription;
		public List<Expense> m_Expenses = new List<Expense>();

		public ExpenseCategory()
		{
		}

		public ExpenseCategory(string description)
		{
			strDescription = description;
		}

		public int Count
		{
			get { return m_Expenses.Count; }
		}

		public void AddExpense(Expense expense, ExpenseClaim claim)
		{
			m_Expenses.Add(expense);
		}

		public void RemoveExpense(Expense expense, ExpenseClaim claim)
		{
			m_Expenses.Remove(expense);
		}
	}

	// the claim details: the job title and the worksite, confirmed by the candidate
	public class BaseExpense
	{
		public string strTitle;
		public string strAddress;
		public DateTime date = DateTime.Today;
		public bool bConfirmed;

		/// <summary>
		/// True only when the box is ticked and both title and address are non-empty; an address of
		/// spaces still counts as filled in.
		/// </summary>
		public bool IsConfirmed()
		{
			return bConfirmed && !string.IsNullOrEmpty(strTitle) && !string.IsNullOrEmpty(strAddress);
		}
	}

	public class Expense
	{
		public List<Receipt> Receipts = new List<Receipt>();
		public string strDescription;
		public DateTime date = DateTime.Today;
		public int Qty = 1;
		public decimal Price;
		public decimal NetAmount;
		public decimal VatAmount;
		public bool bSelfVat;
		public bool bMileage;

		public Expense()
		{
		}

		/// <summary>
		/// Copies every field. The receipt list is new, so adding or removing receipts on the copy
		/// leaves the original's list alone, but both lists hold the same Receipt objects.
		/// </summary>
		public Expense(Expense e)
		{
			Receipts = new List<Receipt>(e.Receipts);
			strDescription = e.strDescription;
			date = e.date;
			Qty = e.Qty;
			Price = e.Price;
			NetAmount = e.NetAmount;
			VatAmount = e.VatAmount;
			bSelfVat = e.bSelfVat;
			bMileage = e.bMileage;
		}

		/// <summary>
		/// Only the net amount decides: a zero or negative NetAmount fails even when Price or
		/// VatAmount is set.
		/// </summary>
		public bool Valid()
		{
			return NetAmount > 0;
		}
	}

	public class Receipt
	{
		public string FileName;
		public string strPath;
		public bool bSaved;
		public bool bSavedOnServer;
	}

	// an expense with its place in the claim: category and row
	public class ExpenseEx
	{
		public int _nSection;
		public int _nRow;
		public Expense _expense;

		public ExpenseEx(int nSection, int nRow, Expense expense)
		{
			_nSection = nSection;
			_nRow = nRow;
			_expense = expense;
		}
	}

	public class Vehicle
	{
		public string strMake;
		public string strModel;
		public string strReg;
		public int EngineCC;
		public int Milometer;

		public bool IsValid()
		{
			return !string.IsNullOrEmpty(strMake) && !string.IsNullOrEmpty(strModel) && !string.IsNullOrEmpty(strReg) && EngineCC > 0 && Milometer > 0;
		}
	}

	// the claim kept in a file of the app's folder
	public static class DefaultExpenses
	{
		/// <summary>
		/// Worked out again on each use from the personal folder, so Get and Save address the same
		/// Expenses.json.
		/// </summary>
		static string FileName
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Expenses.json"); }
		}

		public static ExpenseClaim Get()
		{
			if (File.Exists(FileName))
				return JsonConvert.DeserializeObject<ExpenseClaim>(File.ReadAllText(FileName));
			return Empty();
		}

		public static ExpenseClaim Empty()
		{
			var claim = new ExpenseClaim();
			// The order fixes each category's index: Claim Details is first and Mileage second.
			foreach (string s in new string[] { "Claim Details", "Mileage", "Travel", "Accommodation", "Meals", "Other" })
				claim.m_Categories.Add(new ExpenseCategory(s));
			return claim;
		}

		public static void Save()
		{
			File.WriteAllText(FileName, JsonConvert.SerializeObject(belreria.Vacancies.ExpenseClaim));
		}
	}
}
