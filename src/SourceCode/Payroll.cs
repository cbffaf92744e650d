/*
 * Works out one worker's pay three ways from a single Parameters object. The first is an umbrella
 * payslip from the uplifted rate less the margin. The second is a PAYE payslip from hours times
 * the plain rate. The third is a limited-company payslip split into minimum-wage salary, expenses
 * and dividend. CalcPayslip drives one PayrollEngine, loaded with the StatutoryValues in sv,
 * through repeated CalcNI and CalcTax calls, and reads EmployerNI, EmployeeNI, Tax and Refund
 * after each call. Results go into the three payslip fields and into strHtml, and the method also
 * writes some values back into the Parameters it receives.
 */
namespace belreria.payroll
{
	/// <summary>
	/// Inputs for CalcPayslip. The constructor fills a default weekly case and leaves m_dRateU at
	/// zero, which makes CalcPayslip derive that rate from m_dRate.
	/// </summary>
	public class Parameters
	{
		public decimal m_dWeekNo;
		public decimal m_dMonthNo;
		public decimal m_dPastTax;
		public decimal m_dPastPay;
		public decimal m_dMargin;
		public decimal m_dExpenses;
		public decimal m_dXml;
		public decimal m_dHours;
		public decimal m_dRate;
		public decimal m_dRateU;
		public decimal m_dTaxCode;
		public decimal m_dMax;
		public decimal m_dMin;
		public decimal m_dPer;
		private decimal m_dAdditionalExpenses;
		private decimal m_dPaymentFee;
		public string m_strTaxLetter;
		public string m_strNiLetter;
		public TPayrollPeriod m_pCycle;
		public bool m_bWeekOne;
		public bool m_bRetain;
		public decimal m_dAge;
		public Parameters()
		{
			m_dAge = 21;
			m_dWeekNo = 1;
			m_dMonthNo = 1;
			m_bWeekOne = true;
			m_dHours = 1;
			m_dTaxCode = 1000;
			m_dExpenses = 10000;
			m_strNiLetter = "A";
			m_strTaxLetter = "L";
			m_pCycle = TPayrollPeriod.ppWeekly;
			// This overrides the m_dHours value assigned above, so the default is 37.5 hours.
			m_dHours = (decimal)37.5;
			m_dRate = 15;
			m_dMax = (decimal)27.75;
			m_dMin = 10;
			m_dPer = 8;
			m_dPastPay = 0;
			m_dPastTax = 0;
			m_dAdditionalExpenses = 0;
			m_dPaymentFee = 0;
			m_bRetain = false;
		}
	}
	/// <summary>
	/// Plain result holder; each of CalcPayslip's three calculations fills only the fields it needs
	/// and leaves the rest at zero or null.
	/// </summary>
	public class PaySlip
	{
		public decimal PAYETax;
		public decimal NetPay;
		public decimal FundsToBank;
		public decimal PaymentTotal;
		public decimal GrossTaxablePay;
		public decimal HoursWorked;
		public decimal Rate;
		public decimal EmployerNI;
		public decimal EmployeeNI;
		public decimal ToHolidayFund;
		public decimal AllowableExpenses;
		public decimal HolidayPay;
		public decimal Bonus;
		public decimal Dividend;
		public decimal DeductionTotal;
		public decimal PayslipPayeTaxTodate;
		public decimal PayslipEeNicTodate;
		public decimal PayslipErNicTodate;
		public decimal PayslipHolidayFundTodate;
		public decimal PayslipTaxablePayTodate;
		public string Week1Month1;
		public string strTaxCode;
		public PaySlip()
		{
		}
	}
	/// <summary>
	/// Passed whole to PayrollEngine through StatutoryValue, and also read directly by CalcPayslip
	/// for the minimum-wage and holiday-percentage figures. Fields not assigned in the constructor
	/// keep decimal's default of zero.
	/// </summary>
	public class StatutoryValues
	{
		public decimal NatMinWage;
		public decimal NatMin20;
		public decimal NatMin18;
		public decimal NatMinAp;
		public decimal HolidayPercentage;
		public decimal BaseCode;
		public decimal NIEarnings_ST;
		public decimal NIEarnings_LEL;
		public decimal NIEarnings_ET;
		public decimal NIEarnings_UAP;
		public decimal NIEarnings_UEL;
		public decimal NIContributionRateAEmployee_ET_UAP;
		public decimal NIContributionRateAEmployee_UAP_UEL;
		public decimal NIContributionRateAEmployee_UEL;
		public decimal NIContributionRateAEmployer_ET_UAP;
		public decimal NIContributionRateAEmployer_UAP_UEL;
		public decimal NIContributionRateAEmployer_UEL;
		public decimal NIContributionRateBEmployee_ET_UAP;
		public decimal NIContributionRateBEmployee_UAP_UEL;
		public decimal NIContributionRateBEmployee_UEL;
		public decimal NIContributionRateBEmployer_ET_UAP;
		public decimal NIContributionRateBEmployer_UAP_UEL;
		public decimal NIContributionRateBEmployer_UEL;
		public decimal NIContributionRateCEmployee_ET_UAP;
		public decimal NIContributionRateCEmployee_UAP_UEL;
		public decimal NIContributionRateCEmployee_UEL;
		public decimal NIContributionRateCEmployer_ET_UAP;
		public decimal NIContributionRateCEmployer_UAP_UEL;
		public decimal NIContributionRateCEmployer_UEL;
		public decimal NIContributionRateDEmployee_ET_UAP;
		public decimal NIContributionRateDEmployee_UAP_UEL;
		public decimal NIContributionRateDEmployee_UEL;
		public decimal NIContributionRateDEmployer_ET_UAP;
		public decimal NIContributionRateDEmployer_UAP_UEL;
		public decimal NIContributionRateDEmployer_UEL;
		public decimal NIContributionRateJEmployee_ET_UAP;
		public decimal NIContributionRateJEmployee_UAP_UEL;
		public decimal NIContributionRateJEmployee_UEL;
		public decimal NIContributionRateJEmployer_ET_UAP;
		public decimal NIContributionRateJEmployer_UAP_UEL;
		public decimal NIContributionRateJEmployer_UEL;
		public decimal NIContributionRateEEmployee_ET_UAP;
		public decimal NIContributionRateEEmployee_UAP_UEL;
		public decimal NIContributionRateEEmployee_UEL;
		public decimal NIContributionRateEEmployer_ET_UAP;
		public decimal NIContributionRateEEmployer_UAP_UEL;
		public decimal NIContributionRateEEmployer_UEL;
		public decimal NIContributionRateLEmployee_ET_UAP;
		public decimal NIContributionRateLEmployee_UAP_UEL;
		public decimal NIContributionRateLEmployee_UEL;
		public decimal NIContributionRateLEmployer_ET_UAP;
		public decimal NIContributionRateLEmployer_UAP_UEL;
		public decimal NIContributionRateLEmployer_UEL;
		public decimal NIContributionRateFEmployee_ET_UAP;
		public decimal NIContributionRateFEmployee_UAP_UEL;
		public decimal NIContributionRateFEmployee_UEL;
		public decimal NIContributionRateFEmployer_ET_UAP;
		public decimal NIContributionRateFEmployer_UAP_UEL;
		public decimal NIContributionRateFEmployer_UEL;
		public decimal NIContributionRateGEmployee_ET_UAP;
		public decimal NIContributionRateGEmployee_UAP_UEL;
		public decimal NIContributionRateGEmployee_UEL;
		public decimal NIContributionRateGEmployer_ET_UAP;
		public decimal NIContributionRateGEmployer_UAP_UEL;
		public decimal NIContributionRateGEmployer_UEL;
		public decimal NIContributionRateSEmployee_ET_UAP;
		public decimal NIContributionRateSEmployee_UAP_UEL;
		public decimal NIContributionRateSEmployee_UEL;
		public decimal NIContributionRateSEmployer_ET_UAP;
		public decimal NIContributionRateSEmployer_UAP_UEL;
		public decimal NIContributionRateSEmployer_UEL;
		public decimal TaxRate1Rate;
		public decimal TaxRate1Threshold;
		public decimal TaxRate2Rate;
		public decimal TaxRate2Threshold;
		public decimal TaxRate3Rate;
		public decimal TaxRate3Threshold;
		public decimal TaxBaseRate;
		public decimal TaxMaxRate;
		public StatutoryValues()
		{
			NatMinWage = (decimal)6.50;
			NatMin20 = (decimal)5.13;
			NatMin18 = (decimal)3.79;
			HolidayPercentage = (decimal)12.08;
			TaxRate1Rate = 0;
			TaxRate2Rate = 20;
			TaxRate3Rate = 40;
			TaxRate1Threshold = 0;
			TaxRate2Threshold = 31786;
			TaxRate3Threshold = 150000;
			TaxMaxRate = 45;
			TaxBaseRate = 20;
			NIEarnings_LEL = 5824;
			NIEarnings_ET = 8060;
			NIEarnings_ST = 8112;
			NIEarnings_UAP = 40040;
			NIEarnings_UEL = 42385;
			NIContributionRateAEmployee_ET_UAP = 12;
			NIContributionRateAEmployee_UAP_UEL = 12;
			NIContributionRateAEmployee_UEL = 2;
			NIContributionRateAEmployer_ET_UAP = (decimal)13.80;
			NIContributionRateAEmployer_UAP_UEL = (decimal)13.80;
			NIContributionRateAEmployer_UEL = (decimal)13.80;
			NIContributionRateBEmployee_ET_UAP = (decimal)5.85;
			NIContributionRateBEmployee_UAP_UEL = (decimal)5.85;
			NIContributionRateBEmployee_UEL = 2;
			NIContributionRateBEmployer_ET_UAP = (decimal)13.80;
			NIContributionRateBEmployer_UAP_UEL = (decimal)13.80;
			NIContributionRateBEmployer_UEL = (decimal)13.80;
			NIContributionRateCEmployee_ET_UAP = 0;
			NIContributionRateCEmployee_UAP_UEL = 0;
			NIContributionRateCEmployee_UEL = 0;
			NIContributionRateCEmployer_ET_UAP = (decimal)13.80;
			NIContributionRateCEmployer_UAP_UEL = (decimal)13.80;
			NIContributionRateCEmployer_UEL = (decimal)13.80;
			NIContributionRateJEmployee_ET_UAP = 2;
			NIContributionRateJEmployee_UAP_UEL = 2;
			NIContributionRateJEmployee_UEL = 2;
			NIContributionRateJEmployer_ET_UAP = (decimal)13.80;
			NIContributionRateJEmployer_UAP_UEL = (decimal)13.80;
			NIContributionRateJEmployer_UEL = (decimal)13.80;
		}
	}
	/// <summary>
	/// Holds the latest results of CalcPayslip; each call replaces all three payslips and strHtml,
	/// while sv is shared by every call on the same instance.
	/// </summary>
	public class Payroll
	{
		public PaySlip m_UmbrellaPayslip;
		public PaySlip m_PAYEPayslip;
		public PaySlip m_LtdPayslip;
		public StatutoryValues sv=new StatutoryValues();
		public string strHtml = "";
		public Payroll()
		{
		}
		public void CalcPayslip(Parameters pParams)
		{
			bool bRetain = pParams.m_bRetain;
			decimal dGrossTaxablePayAdjustment, dPayableAmount;
			PaySlip pPayslip;
			decimal dWorkGross;
			decimal dAllowableExpenses;
			decimal dHolidayPay;
			decimal dReserved;
			decimal dNIRate;
			PayrollEngine pResults;
			decimal dPastPay;
			decimal dPastTax;
			decimal dTaxCode;
			decimal dPaymentFee;
			System.Text.StringBuilder strHTML = new System.Text.StringBuilder();
			dReserved = 0;
			pPayslip = new PaySlip();
			// The derived rate is written back into pParams, so a later call with the same object
			// reuses it. Example: a rate of 15 gives 15 × 1.1207 = 16.8105, and 37.5 hours give a
			// PaymentTotal of 630.39.
			if (pParams.m_dRateU == 0)
			{
				pParams.m_dRateU = pParams.m_dRate * 1.1207m;
			}
			pPayslip.PaymentTotal = decimal.Round(pParams.m_dHours * pParams.m_dRateU, 2);
			pPayslip.GrossTaxablePay = pPayslip.PaymentTotal - pParams.m_dMargin;
			dGrossTaxablePayAdjustment = pPayslip.GrossTaxablePay;
			dAllowableExpenses = pParams.m_dExpenses;
			// A negative expenses figure is replaced by 2000; zero is kept as it is.
			if (dAllowableExpenses < 0)
			{
				dAllowableExpenses = 2000;
			}
			dHolidayPay = 0;
			decimal HNat= sv.NatMinWage;
			// Later checks override earlier ones: age 17 first picks NatMin20 and then NatMin18,
			// and age 0 ends on NatMinAp.
			if (pParams.m_dAge < 21)
				HNat= sv.NatMin20;
			if (pParams.m_dAge < 18)
				HNat= sv.NatMin18;
			if (pParams.m_dAge == 0)
				HNat = sv.NatMinAp;
			dWorkGross = pParams.m_dHours * HNat;
			pPayslip.HoursWorked = pParams.m_dHours;
			pPayslip.Rate = HNat;
			// decimal.Round uses banker's rounding. Example with the defaults: 37.5 × 6.50 =
			// 243.75 work gross, and 12.08% of that is 29.445, which rounds to 29.44.
			dHolidayPay = decimal.Round((sv.HolidayPercentage / 100.0m) * dWorkGross, 2);
			pResults = new PayrollEngine();

			//  before any calculation done, put in the statutory values that have been worked out
			pResults.StatutoryValue = sv;
			//  now go ahead & initialize things
			pResults.Initialize(pParams.m_dWeekNo, pParams.m_dMonthNo);



			//  calculate the NI Employer's part
			if (bRetain)
			{
				// When holiday pay is retained, employer NI is first worked out on the
				// minimum-wage gross alone, because the holiday pay goes to the fund instead of
				// this pay.
				dNIRate = pResults.CalcNI(pParams.m_strNiLetter,
					pParams.m_pCycle, dWorkGross);
			}
			else
				dNIRate = pResults.CalcNI(pParams.m_strNiLetter,
					pParams.m_pCycle, dWorkGross + dHolidayPay);

			pPayslip.EmployerNI = decimal.Round(pResults.EmployerNI, 2);
            // What is left of the taxable pay after minimum-wage pay, holiday pay and employer NI;
            // it becomes the bonus. This line reads dHolidayPay before the retain step below sets
            // it to zero, so retained holiday pay is still deducted.
            dPayableAmount = dGrossTaxablePayAdjustment - dWorkGross
                - dHolidayPay - pPayslip.EmployerNI;
			if (bRetain)
			{
				dReserved = dHolidayPay;
				dHolidayPay = 0;
			}
			pPayslip.ToHolidayFund = dReserved;

			// Expenses are taken first and capped at what is left. Example: 300 left with the
			// default 10000 expenses gives expenses of 300 and nothing left over; if nothing was
			// left to begin with, expenses become zero.
			if (dPayableAmount > 0)
			{
				dPayableAmount -= dAllowableExpenses;
				if (dPayableAmount < 0)
				{
					dAllowableExpenses += dPayableAmount;
					dPayableAmount = 0;
				}
			}
			else
			{
				dAllowableExpenses = 0;
			}

			// The CalcNI result is used as a percentage. Dividing by 1 + rate/100 leaves room for
			// employer NI on the bonus; for example, 113.80 at 13.8 gives 100.00.
			if (dNIRate != 0)
			{
				dPayableAmount = dPayableAmount / (1 + dNIRate/100);
			}

			dPayableAmount = decimal.Round(dPayableAmount, 2);
			// If the first NI figure was zero, NI is worked out again with the bonus included. If
			// that gives a non-zero figure, the gross is lowered one penny at a time, with NI
			// recalculated at each step, until gross plus expenses plus the refreshed EmployerNI
			// fits inside the adjusted taxable pay.
			if (dNIRate == 0)
			{
				dNIRate =
					pResults.CalcNI(pParams.m_strNiLetter, pParams.m_pCycle,
					dWorkGross + dHolidayPay + dPayableAmount);
				if (dNIRate !=0)
				{
					decimal dmNew;
					dmNew = dWorkGross + dHolidayPay + dPayableAmount;
					while (dGrossTaxablePayAdjustment - dAllowableExpenses - pResults.EmployerNI < dmNew)
					{

						dmNew -= (decimal)0.01;
						pResults.CalcNI(pParams.m_strNiLetter, pParams.m_pCycle,
							dmNew);
					}
					pPayslip.GrossTaxablePay = dmNew;
					dPayableAmount = dmNew - dWorkGross - dHolidayPay;
				}
				else
				{
					pPayslip.GrossTaxablePay = decimal.Round(dWorkGross + dHolidayPay + dPayableAmount, 2);
				}
			}
			else
			{
				pPayslip.GrossTaxablePay = decimal.Round(dWorkGross + dHolidayPay + dPayableAmount, 2);
			}
			pPayslip.AllowableExpenses = dAllowableExpenses;
			pPayslip.HolidayPay = dHolidayPay;
			pPayslip.Bonus = dPayableAmount;

			dTaxCode = pParams.m_dTaxCode;
			dPastPay = pParams.m_dPastPay;
			dPastTax = pParams.m_dPastTax;

			// Any past pay switches pParams to cumulative mode, which changes the caller's object
			// again; the payslip then shows the week number instead of W1 or M1.
			if (dPastPay != 0)
			{
				pParams.m_bWeekOne = false;
			}
			if (pParams.m_bWeekOne == false)
			{
				pPayslip.Week1Month1 = pParams.m_dWeekNo.ToString();
			}
			else
			{
				// Week-one/month-one mode ignores past figures; a cycle other than weekly or
				// monthly leaves Week1Month1 null.
				dPastPay = 0;
				dPastTax = 0;
				if (pParams.m_pCycle == TPayrollPeriod.ppWeekly)
				{
					pPayslip.Week1Month1 = "W1";
				}
				if (pParams.m_pCycle == TPayrollPeriod.ppMonthly)
				{
					pPayslip.Week1Month1 = "M1";
				}
			}
			// No payment fee is passed to any of the three tax calls.
			dPaymentFee = 0;

			//  do not (normally) round the figure at this stage for a subsequent calculation
			dWorkGross = pPayslip.GrossTaxablePay;

			if (dWorkGross > 0)
			{
				pResults.CalcTax(pParams.m_bWeekOne, pParams.m_pCycle, pParams.m_strTaxLetter,
					dTaxCode, dWorkGross, dPastPay, dPastTax, dPaymentFee);
				// A refund becomes negative tax only in cumulative mode; in week-one mode, a
				// refund leaves PAYETax at zero.
				if (pResults.Refund != 0)
				{
					if (pParams.m_bWeekOne == false)
					{
						pPayslip.PAYETax = -pResults.Refund;
					}
				}
				else
				{
					pPayslip.PAYETax = pResults.Tax;
				}
				pPayslip.PAYETax = decimal.Round(pPayslip.PAYETax, 2);
			}

			// NI is recalculated on the final gross, which replaces the employer NI stored earlier
			// on this payslip.
			pResults.CalcNI(pParams.m_strNiLetter, pParams.m_pCycle, dWorkGross);
			pPayslip.EmployeeNI = decimal.Round(pResults.EmployeeNI, 2);
            pPayslip.EmployerNI = decimal.Round(pResults.EmployerNI, 2);

			pPayslip.NetPay = decimal.Round(dWorkGross - pPayslip.EmployeeNI - pPayslip.PAYETax, 2);

			pPayslip.PayslipEeNicTodate = pPayslip.EmployeeNI;
			pPayslip.PayslipErNicTodate = pPayslip.EmployerNI;
			pPayslip.PayslipPayeTaxTodate = pPayslip.PAYETax;
			pPayslip.PayslipHolidayFundTodate = pPayslip.ToHolidayFund;
			pPayslip.PayslipTaxablePayTodate = pPayslip.GrossTaxablePay;
			// The margin, employer NI and retained holiday money all come out of PaymentTotal
			// before the employee's own deductions.
			pPayslip.DeductionTotal = (pParams.m_dMargin + pPayslip.EmployerNI + dReserved);

			// Calculate the Funds to Bank.
			pPayslip.FundsToBank = decimal.Round(pPayslip.PaymentTotal - pPayslip.DeductionTotal -
				pPayslip.EmployeeNI - pPayslip.PAYETax, 2);
			decimal dFunds = pPayslip.FundsToBank;
			// An m_dXml value of 2 selects a fixed-width table without the font wrapper and adds
			// the comparison row further down; the closing tags at the end match this choice.
			if(pParams.m_dXml==2)
			{
				strHTML.Append("<Table id='Tbl01' class='tbl_jmk' width=400>");
			}
			else
			{
				strHTML.Append("<font face=\"Helvetica-Light\"><Table id='Tbl01' class='tbl_jmk'>");
			}
			pPayslip.strTaxCode = dTaxCode.ToString() + pParams.m_strTaxLetter;
			// Only the PAYE section is written to the HTML; the umbrella figures are kept only in
			// m_UmbrellaPayslip.
			m_UmbrellaPayslip = pPayslip;
			// The PAYE payslip uses the plain m_dRate, not the uplifted rate, and reuses the same
			// tax code, past pay and past tax.
			pPayslip = new PaySlip();
			// Now do the PAYE calculation.
			pPayslip.GrossTaxablePay = decimal.Round(pParams.m_dHours * pParams.m_dRate, 2);
			dWorkGross = pPayslip.GrossTaxablePay;

			//  do not (normally) round the figure at this stage for a subsequent calculation

			if (dWorkGross > 0)
			{
				pResults.CalcTax(pParams.m_bWeekOne, pParams.m_pCycle, pParams.m_strTaxLetter,
								   dTaxCode, dWorkGross, dPastPay, dPastTax, dPaymentFee);
				if (pResults.Refund != 0)
				{
					if (pParams.m_bWeekOne == false)
					{
						pPayslip.PAYETax = -pResults.Refund;
					}
				}
				else
				{
					pPayslip.PAYETax = pResults.Tax;
				}
				pPayslip.PAYETax = decimal.Round(pPayslip.PAYETax, 2);
			}
			pResults.CalcNI(pParams.m_strNiLetter, pParams.m_pCycle, dWorkGross);
			pPayslip.EmployeeNI = decimal.Round(pResults.EmployeeNI, 2);
			pPayslip.EmployerNI = decimal.Round(pResults.EmployerNI, 2);

			pPayslip.NetPay = decimal.Round(dWorkGross - pPayslip.EmployeeNI - pPayslip.PAYETax, 2);
			strHTML.Append("<tr id='Row10' class='trs_jmk' ><td colspan=2>&nbsp;</td><td></td></tr>");
			strHTML.Append("<tr id='Row11' class='trh_jmk'><td class='tdh2_jmk' colspan=2 >PAYE Calculation at a Rate of " + pParams.m_dRate.ToString("N2") + "</td><td></td></tr>");
			strHTML.Append("<tr id='Row12' class='tr_jmk'><td class='td1_jmk' >Taxable Pay</td><td class='td2_jmk'>" + pPayslip.GrossTaxablePay.ToString("N2") + "</td></tr>");
			strHTML.Append("<tr id='Row13' class='tr_jmk'><td class='td1_jmk'>Employer NI</td><td class='td2_jmk'>" + pPayslip.EmployerNI.ToString("N2") + "</td></tr>");
			strHTML.Append("<tr id='Row14' class='tr_jmk'><td class='td1_jmk'>Employee NI</td><td class='td2_jmk'>" + pPayslip.EmployeeNI.ToString("N2") + "</td></tr>");
			strHTML.Append("<tr id='Row15' class='tr_jmk'><td class='td1_jmk'>PAYE Tax</td><td class='td2_jmk'>" + pPayslip.PAYETax.ToString("N2") + "</td></tr>");
			strHTML.Append("<tr id='Row16' class='tr_jmk'><td class='td1_jmk'>Net Pay</td><td class='td2_jmk'>" + pPayslip.NetPay.ToString("N2") + "</td></tr>");
			strHTML.Append("<tr id='Row18' class='trs_jmk'><td colspan=2>&nbsp;</td><td></td></tr>");
			if (pParams.m_dXml == 2)
			{
				// Compares the umbrella FundsToBank saved in dFunds with the PAYE net pay; a
				// negative difference is printed as it is.
				strHTML.Append("<tr id='Row19' class='tr_jmk'><td colspan=2>You will be better off by " + (dFunds - pPayslip.NetPay).ToString("N2") + "</td><td></td></tr>");
			}
			m_PAYEPayslip = pPayslip;
			// Now the Limited company calcs.
			pPayslip = new PaySlip();
			// The reference is stored before the fields are filled, so m_LtdPayslip holds every
			// value set below.
			m_LtdPayslip = pPayslip;
			dAllowableExpenses = pParams.m_dExpenses;
			// The salary is hours at the adult minimum wage whatever the age. Example: 37.5 × 6.50
			// = 243.75.
			pPayslip.GrossTaxablePay = decimal.Round(pParams.m_dHours * sv.NatMinWage, 2);
			dWorkGross = pPayslip.GrossTaxablePay;

			//  do not (normally) round the figure at this stage for a subsequent calculation

			if (dWorkGross > 0)
			{
				pResults.CalcTax(pParams.m_bWeekOne, pParams.m_pCycle, pParams.m_strTaxLetter,
								   dTaxCode, dWorkGross, dPastPay, dPastTax, dPaymentFee);
				if (pResults.Refund != 0)
				{
					if (pParams.m_bWeekOne == false)
					{
						pPayslip.PAYETax = -pResults.Refund;
					}
				}
				else
				{
					pPayslip.PAYETax = pResults.Tax;
				}
				pPayslip.PAYETax = decimal.Round(pPayslip.PAYETax, 2);
			}
			pResults.CalcNI(pParams.m_strNiLetter, pParams.m_pCycle, dWorkGross);
			pPayslip.EmployeeNI = decimal.Round(pResults.EmployeeNI, 2);
			pPayslip.EmployerNI = decimal.Round(pResults.EmployerNI, 2);

			pPayslip.NetPay = decimal.Round(dWorkGross - pPayslip.EmployeeNI - pPayslip.PAYETax, 2);

			// What the plain rate earns beyond the salary and employer NI. If expenses are larger
			// than this, they take all of it (never less than zero) and no dividend is left;
			// otherwise the remainder after expenses is cut to 80%, so 200 becomes 160.00.
			dPayableAmount = decimal.Round(((pParams.m_dHours * pParams.m_dRate) -
				dWorkGross - pPayslip.EmployerNI), 2);
			if (dAllowableExpenses > dPayableAmount)
			{
				dAllowableExpenses = dPayableAmount;
				if (dAllowableExpenses < 0)
				{
					dAllowableExpenses = 0;
				}
				dPayableAmount = 0;
			}
			else
			{
				dPayableAmount -= dAllowableExpenses;
				dPayableAmount = decimal.Round(dPayableAmount * (decimal)0.80, 2);
			}

			pPayslip.Dividend = dPayableAmount;
			pPayslip.AllowableExpenses = dAllowableExpenses;
			// Funds to bank are net salary plus dividend plus expenses, and the sum is not rounded
			// again here.
			pPayslip.FundsToBank = pPayslip.NetPay + dPayableAmount + dAllowableExpenses;

			strHTML.Append(pParams.m_dXml == 2 ? "</table>" : "</table></font>");
			strHtml = strHTML.ToString();
		}

	}
}
