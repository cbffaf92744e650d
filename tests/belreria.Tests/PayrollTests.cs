using System.Linq;
using System.Text.RegularExpressions;
using belreria.payroll;
using Xunit;

namespace belreria.Tests
{
	// Figures from StatutoryValues: NI limits a week ET 155, ST 156, UAP 770, UEL 815 (annual / 52, to the pound),
	// a month ET 672, ST 676, UAP 3337, UEL 3532 (annual / 12); basic band 31786 / 52 = 612, / 12 = 2649 (rounded up).
	public class PayrollTests
	{
		static Payroll Run(Parameters pa)
		{
			Payroll pr = new Payroll();
			pr.CalcPayslip(pa);
			return pr;
		}
		static decimal[] Figures(PaySlip p)
		{
			return new[] { p.GrossTaxablePay, p.PAYETax, p.EmployeeNI, p.EmployerNI, p.NetPay };
		}

		// 37.5 h x 15.00 = 562.50, 1000L week one: 562.50 - 10000/52 (192.31) = 370 taxable, 20% = 74.00;
		// NI A: 12% x (562.50 - 155) = 48.90, employer 13.8% x (562.50 - 156) = 56.10; net 562.50 - 48.90 - 74.00
		[Fact]
		public void WeeklyBasicRatePaye()
		{
			// The default Parameters are the case in the comment above.
			Assert.Equal(new[] { 562.50m, 74.00m, 48.90m, 56.10m, 439.60m }, Figures(Run(new Parameters()).m_PAYEPayslip));
		}

		// 150 h x 30.00 = 4500, 1000L month one: 4500 - 833.33 = 3666 taxable, 20% x 2649 + 40% x 1017 = 529.80 + 406.80;
		// NI A: 12% x (3532 - 672) + 2% x (4500 - 3532) = 343.20 + 19.36, employer 13.8% x (4500 - 676) = 527.71
		[Fact]
		public void MonthlyHigherRatePaye()
		{
			Parameters pa = new Parameters { m_pCycle = TPayrollPeriod.ppMonthly, m_dHours = 150, m_dRate = 30 };
			Assert.Equal(new[] { 4500m, 936.60m, 362.56m, 527.71m, 3200.84m }, Figures(Run(pa).m_PAYEPayslip));
		}

		// week 2 cumulative: pay to date 1125.00 - 2 x 192.31 = 740 taxable, 20% = 148.00, 200.00 paid before: 52.00 back
		[Fact]
		public void CumulativeOverpaymentIsRefunded()
		{
			// With m_bWeekOne false, tax is worked on the pay and tax to date; m_dPastPay and
			// m_dPastTax are the totals before this week.
			Parameters pa = new Parameters { m_bWeekOne = false, m_dWeekNo = 2, m_dPastPay = 562.50m, m_dPastTax = 200 };
			// The refund raises the net pay: 562.50 - 48.90 + 52.00 = 565.60.
			Assert.Equal(new[] { 562.50m, -52.00m, 48.90m, 56.10m, 565.60m }, Figures(Run(pa).m_PAYEPayslip));
		}

		// letter C: no employee NI, the employer pays as for A; CalcNI answers the employer's rate on the next pound, 0 below ST
		[Fact]
		public void LetterCEmployerOnly()
		{
			PayrollEngine pe = new PayrollEngine();
			pe.Initialize(1, 1);
			// The answer is a rate in percent, not an amount.
			Assert.Equal(13.80m, pe.CalcNI("C", TPayrollPeriod.ppWeekly, 562.50m));
			Assert.Equal(new[] { 0m, 56.10m }, new[] { pe.EmployeeNI, pe.EmployerNI });
			// 150 is under the weekly ST of 156, so the employer owes nothing either.
			Assert.Equal(0m, pe.CalcNI("C", TPayrollPeriod.ppWeekly, 150m));
			Assert.Equal(0m, pe.EmployerNI);
		}

		// the calculator's title and its open rows, "caption figure"
		static string Calc(AppRun run, params string[] commands)
		{
			string s = run.Run(commands.Append("screen").ToArray());
			// The result is in the form "== payecalculator \"Weekly\"|PAYE £724.18|...".
			return Regex.Match(s, "== payecalculator \"\\w+\"").Value + string.Concat(Regex.Matches(s, "\\[textView1\\] TextView \"(.*)\"\\s+\\[textView2\\] TextView \"(.*)\"")
				.Select(m => "|" + m.Groups[1].Value + " " + m.Groups[2].Value));
		}

		// a job's pay button: 55000 a year / 1800 = 30.56 an hour, 37.5 h a week; no tax code saved is code 0:
		// 20% x 612 + 40% x 534; a rate that does not parse is taken as 14.50
		[Fact]
		public void JobPayButtonOpensTheWeeklyPaye()
		{
			using (var run = AppRun.Home())
			{
				string s = Calc(run, "tap btnMain0", "item JobCategoryListLayout 0", "item listJobs 0", "tap page2_button2p");
				Assert.Contains("\"30.56\"", run.Phone.Screen());
				// NI A: 12% x (815 - 155) + 2% x (1146 - 815) = 85.82, and the employer pays 13.8%
				// x (1146 - 156) = 136.62.
				Assert.Equal("== payecalculator \"Weekly\"|PAYE £724.18|Taxable Pay £1,146.00|Deductions: |Employee NI £85.82|Employer NI £136.62"
					+ "|PAYE Tax £336.00|Deductions total: £421.82|Net Pay £724.18", s);
				// "12,x0" does not parse, so 14.50 x 37.5 = 543.75 is used.
				s = Calc(run, "type editTextRate 12,x0", "enter editTextRate");
				Assert.Contains("\"14.50\"", run.Phone.Screen());
				Assert.Contains("|Taxable Pay £543.75|", s);
			}
		}

		// 3139's Salary Calculator takes thousands a year: 26 is 500.00 a week; the settings' Monthly, BR and C (the tax code
		// left empty) come back: 150 h at 26000 / 52 / 37.5 = 2000.00, 20% of it, no employee NI, employer 13.8% x (2000 - 676)
		[Fact]
		public void SalaryCalculatorReadsTheSettingsBack()
		{
			using (var run = AppRun.Home(r => r.Phone.Overrides["nAgency"] = "3139"))
			{
				string s = Calc(run, "start Daltetra", "item listView1 0", "tap Salary Calculator", "type editTextRate 26", "enter editTextRate");
				Assert.Contains("|Taxable Pay £500.00|", s);
				s = Calc(run, "tap buttonsettings_paye", "tap dialog_BoolField", "tap Tax Letter", "dialog 5", "tap NI Letter", "dialog 2", "tap ok", "tap PAYE");
				Assert.Equal("== payecalculator \"Monthly\"|PAYE £1,600.00|Taxable Pay £2,000.00|Deductions: |Employee NI £0.00|Employer NI £182.71"
					+ "|PAYE Tax £400.00|Deductions total: £400.00|Net Pay £1,600.00", s);
			}
		}

		// 3065's home tile: the advance mode on the tax code, hours, margin and expenses typed into its settings, and CIS (which the
		// settings screen does not offer): 40 h x 15.00 through the umbrella (margin 20, expenses 50) with 1060L; sole trader
		// 600 - 20, CIS 30% off that
		[Fact]
		public void AdvanceModeShowsUmbrellaSoleTraderAndCis()
		{
			using (var run = AppRun.Home(r => { r.Phone.Overrides["nAgency"] = "3065"; r.Phone.Overrides["nLayout"] = "2"; }))
			{
				// CIS goes straight into the saved settings, because the settings screen has no
				// control for it.
				NSUserDefaults.StandardUserDefaults.SetInt(1, "CIS");
				string s = Calc(run, "tap btnMain0", "tap buttonsettings_paye", "type dialog_ValueField[0] 1060", "type dialog_ValueField[1] 40",
					"type dialog_ValueField[2] 20", "type dialog_ValueField[3] 50", "tap ok", "type editTextRate 15", "enter editTextRate");
				Assert.Contains("|Umbrella Co £439.09|Taxable Pay £484.64|Net Pay £389.08|Expenses £50.00|Holiday Pay £31.41|", s);
				// Sole trader: 600 - 20 = 580; CIS takes 30%, leaving 580 x 0.7 = 406.
				Assert.Contains("|PAYE Tax £56.00|Deductions total: £140.91|Net Pay £439.09|Sole Trader £580.00|CIS £406.00", s);
			}
		}
	}
}
