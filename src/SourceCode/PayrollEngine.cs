using System;

namespace belreria.payroll
{
	public enum TPayrollPeriod
	{
		ppWeekly,
		ppMonthly
	}
	// UK PAYE tax and Class 1 NI for one pay period, on the figures of StatutoryValue
	public class PayrollEngine
	{
		public StatutoryValues StatutoryValue = new StatutoryValues();
		public decimal EmployeeNI;
		public decimal EmployerNI;
		public decimal Tax;
		public decimal Refund;
		private decimal m_dWeekNo = 1;
		private decimal m_dMonthNo = 1;
		public PayrollEngine()
		{
		}
		public void Initialize(decimal dWeekNo, decimal dMonthNo)
		{
			// Numbers below 1 become 1, so CalcTax never scales the allowance or the bands by zero
			// or negative periods to date.
			m_dWeekNo = Math.Max(1, dWeekNo);
			m_dMonthNo = Math.Max(1, dMonthNo);
			EmployeeNI = EmployerNI = Tax = Refund = 0;
		}
		private static decimal Periods(TPayrollPeriod pCycle)
		{
			return pCycle == TPayrollPeriod.ppMonthly ? 12 : 52;
		}
		// an annual NI limit for the period, to the nearest pound as HMRC's tables give it
		private static decimal Limit(decimal dAnnual, TPayrollPeriod pCycle)
		{
			// 12570 a year is 12570 / 52 = 241.73, so 242 a week, and 12570 / 12 = 1047.5, so 1048
			// a month, because a half rounds away from zero.
			return decimal.Round(dAnnual / Periods(pCycle), 0, MidpointRounding.AwayFromZero);
		}
		// the part of d that lies between dFrom and dTo
		private static decimal Slice(decimal d, decimal dFrom, decimal dTo)
		{
			return Math.Max(0, Math.Min(d, dTo) - dFrom);
		}
		// to the nearest penny, an exact half penny down (HMRC's exact percentage method)
		private static decimal Pence(decimal d)
		{
			// 1.235 gives ceiling(123.5 - 0.5) = 123, so 1.23, and 1.236 gives ceiling(123.1) =
			// 124, so 1.24.
			return decimal.Ceiling(d * 100 - 0.5m) / 100;
		}
		// the letter's rates in %: Employee or Employer, then ET_UAP, UAP_UEL, UEL; a letter without fields pays as A
		private decimal[] NIRates(string strLetter, string strWho)
		{
			string strL = string.IsNullOrEmpty(strLetter) ? "A" : strLetter.Trim().ToUpperInvariant();
			// A letter that has the _UEL field must also have decimal _ET_UAP and _UAP_UEL fields
			// for both Employee and Employer, or the lookup below fails.
			if (typeof(StatutoryValues).GetField("NIContributionRate" + strL + strWho + "_UEL") == null)
				strL = "A";
			string[] strBands = { "_ET_UAP", "_UAP_UEL", "_UEL" };
			decimal[] dRates = new decimal[3];
			for (int i = 0; i < 3; i++)
				dRates[i] = (decimal)typeof(StatutoryValues).GetField("NIContributionRate" + strL + strWho + strBands[i]).GetValue(StatutoryValue);
			return dRates;
		}
		// sets EmployeeNI and EmployerNI; returns the employer's rate in % on the next pound of pay
		public decimal CalcNI(string strLetter, TPayrollPeriod pCycle, decimal dGross)
		{
			decimal dET = Limit(StatutoryValue.NIEarnings_ET, pCycle);
			decimal dST = Limit(StatutoryValue.NIEarnings_ST, pCycle);
			decimal dUAP = Limit(StatutoryValue.NIEarnings_UAP, pCycle);
			decimal dUEL = Limit(StatutoryValue.NIEarnings_UEL, pCycle);
			decimal[] dEe = NIRates(strLetter, "Employee");
			decimal[] dEr = NIRates(strLetter, "Employer");
			// Employee NI starts at ET and employer NI at ST; pay above UEL is charged at the
			// third rate, and the sum is in percent, hence the / 100.
			EmployeeNI = Pence((Slice(dGross, dET, dUAP) * dEe[0] + Slice(dGross, dUAP, dUEL) * dEe[1]
				+ Math.Max(0, dGross - dUEL) * dEe[2]) / 100);
			EmployerNI = Pence((Slice(dGross, dST, dUAP) * dEr[0] + Slice(dGross, dUAP, dUEL) * dEr[1]
				+ Math.Max(0, dGross - dUEL) * dEr[2]) / 100);
			if (dGross < dST)
				return 0;
			return dGross < dUAP ? dEr[0] : dGross < dUEL ? dEr[1] : dEr[2];
		}
		// tax on whole pounds of taxable pay, through the bands scaled to dNo of dPeriods periods (rounded up to pounds)
		private decimal BandTax(decimal dTaxable, decimal dNo, decimal dPeriods)
		{
			StatutoryValues sv = StatutoryValue;
			decimal[] dLimits = { sv.TaxRate1Threshold, sv.TaxRate2Threshold, sv.TaxRate3Threshold };
			decimal[] dRates = { sv.TaxRate1Rate, sv.TaxRate2Rate, sv.TaxRate3Rate };
			decimal dTax = 0, dFrom = 0;
			for (int i = 0; i < 3; i++)
			{
				// A band limit is cut to the periods so far and rounded up: 37700 in month 1 of 12
				// is 3141.67, so 3142.
				decimal dTo = decimal.Ceiling(dLimits[i] * dNo / dPeriods);
				dTax += Slice(dTaxable, dFrom, dTo) * dRates[i];
				// Max keeps dFrom from moving back when a threshold is below the one before, so no
				// pound is taxed in two bands.
				dFrom = Math.Max(dFrom, dTo);
			}
			// Pay above the last band is taxed at TaxMaxRate; the result is not rounded to pence.
			return (dTax + Math.Max(0, dTaxable - dFrom) * sv.TaxMaxRate) / 100;
		}
		// sets Tax (due this period) or Refund (tax to give back this period, cumulative basis only)
		public void CalcTax(bool bWeekOne, TPayrollPeriod pCycle, string strTaxLetter, decimal dTaxCode,
			decimal dGross, decimal dPastPay, decimal dPastTax, decimal dFee)
		{
			string strLetter = string.IsNullOrEmpty(strTaxLetter) ? "L" : strTaxLetter.Trim().ToUpperInvariant();
			decimal dPeriods = Periods(pCycle);
			// On the week-one basis every period counts as period 1 and past pay and tax are
			// ignored, so no refund can arise.
			decimal dNo = bWeekOne ? 1 : (pCycle == TPayrollPeriod.ppMonthly ? m_dMonthNo : m_dWeekNo);
			if (bWeekOne)
			{
				dPastPay = 0;
				dPastTax = 0;
			}
			Tax = 0;
			Refund = 0;
			if (strLetter == "NT")
				return;
			decimal dPay = dPastPay + dGross - dFee;
			decimal dToDate;
			if (strLetter == "BR")
				dToDate = decimal.Floor(Math.Max(0, dPay)) * StatutoryValue.TaxBaseRate / 100;
			else if (strLetter == "D0" || (strLetter == "D" && dTaxCode != 1))
				dToDate = decimal.Floor(Math.Max(0, dPay)) * StatutoryValue.TaxRate3Rate / 100;
			else if (strLetter == "D1" || strLetter == "D")
				dToDate = decimal.Floor(Math.Max(0, dPay)) * StatutoryValue.TaxMaxRate / 100;
			else
			{
				// L, T, Y and the like: code x 10 is the year's allowance; K: the code is added to pay
				decimal dAllowance = dTaxCode * 10 * (strLetter == "K" ? -1 : 1);
				// Code 1257 L in month 1 allows 12570 x 1 / 12 = 1047.5, so pay of 3000 leaves
				// floor(1952.5) = 1952 taxable; for K the code adds to pay.
				dToDate = BandTax(decimal.Floor(Math.Max(0, dPay - dAllowance * dNo / dPeriods)), dNo, dPeriods);
			}
			decimal dDue = dToDate - dPastTax;
			if (strLetter == "K")
				dDue = Math.Min(dDue, decimal.Floor(dGross * 50) / 100);
			if (dDue < 0)
				Refund = -dDue;
			else
				Tax = dDue;
		}
	}
}
