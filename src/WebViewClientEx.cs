using Android.Graphics;
using Android.OS;
using Android.Webkit;
using System;



namespace belreria
{
   
   
    public class WebViewClientEx : WebViewClient
    {
        public override void OnPageFinished(Android.Webkit.WebView view, string url)
        {
            base.OnPageFinished(view, url);
			if(Vacancies.progress != null)
			{
				Vacancies.progress.Hide();
			}

                // workaround no redirect landscape!
                if ((int)Android.OS.Build.VERSION.SdkInt < 11)
                {
                    if (url.IndexOf("http://www.jobsredirect-uk.example") > -1 || url.IndexOf("http://www.jobsredirect-us.example") > -1)
                    {
                        ShouldOverrideUrlLoading(view, url);
                    }
                }
           
        }
        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, string url)
        {
            string logUrl = url.Split('?')[0];
         
            Console.WriteLine(logUrl);
            // This cast throws InvalidCastException if the WebView belongs to any activity other
            // than authdrop.
            var activity = (authdrop)view.Context;
           
            Console.WriteLine("before ==="+ logUrl);
            if (url.IndexOf("http://ok.jobsredirect-uk.example") > -1 || url.IndexOf("http://ok.jobsredirect-us.example") > -1)
            {
                activity.Reload();
                return true;
            }
            if (url.IndexOf("http://www.jobsredirect-uk.example") > -1 || url.IndexOf("http://www.jobsredirect-us.example") > -1)
            {

                     Console.WriteLine("In ===" + logUrl);
				    
				    view.StopLoading();

                    // When a token is already held, the redirect is only swallowed, so a repeated
                    // redirect does not exchange the code a second time.
                    if (Vacancies.accessToken2 == null)
                    {
                    // The exchange and web calls below run on a thread-pool thread; only Login is
                    // sent back to the UI thread with RunOnUiThread.
                    System.Threading.ThreadPool.QueueUserWorkItem(_ =>
                    {
                    Vacancies.accessToken2 =
                      Vacancies.client.ExchangeCodeForAccessToken(new Uri(url), Vacancies.requestToken);
                    string clientid = "YOUR_LINKEDIN_CLIENT_ID";
                    string seckey = "YOUR_LINKEDIN_CLIENT_SECRET";
                    // Agency 3023 selects the alternative client id and secret; every other agency
                    // value uses the default pair. authdrop makes the same choice.
                    if (Vacancies.nAgency == 3023)
                    {
                        clientid = "YOUR_LINKEDIN_CLIENT_ID_ALT";
                        seckey = "YOUR_LINKEDIN_CLIENT_SECRET_ALT";
                    }
                    Vacancies.client = new LinkedINSharp.LinkedINRestClient(clientid, seckey, Vacancies.accessToken2);
					// With bLinkedReg set, the token is used to log in or register; otherwise the
					// CV list is refreshed.
					if(Vacancies.bLinkedReg)
					{
						activity.RunOnUiThread(() => activity.Login ());
					}
					else
					{
	                    // This response is never read, because strHTML is reassigned by the
	                    // listcvs request below.
	                    string strHTML = Vacancies.GetWeb(Vacancies.strProdUrl + "linkedin.aspx?AgencyID=" + Vacancies.nAgency.ToString() + "&UserID=" + Vacancies.strGUID + "&Secret=" + Vacancies.accessToken2.Secret + "&SToken=" + Vacancies.accessToken2.Token, null, false);
                        Vacancies.client.RetrieveCurrentMemberProfile(LinkedINSharp.Model.People.ProfileField.All);
                        strHTML = Vacancies.GetWeb(Vacancies.strAPI + Vacancies.nAgency.ToString() + "&Request=listcvs&GUID=" + Vacancies.strGUID, null, false);
                        if (string.IsNullOrEmpty(strHTML))
                        {
                            // An empty or null listcvs response ends the work item silently, and
                            // the activity stays open.
                            return;
                        }
                        else
                        {
                            var oResult = Newtonsoft.Json.JsonConvert.DeserializeObject<datamap.cvresult>(strHTML);

                            // check errorCode
                            if (oResult.errorCode == 0)
                            {
                                // Only when errorCode is 0 is the raw JSON cached as CV.json under
                                // strPath, myCV replaced, FileAdded set to 2 and the activity
                                // closed.
                                System.IO.StreamWriter sw = new System.IO.StreamWriter(System.IO.Path.Combine(Vacancies.strPath, "CV.json"));
                                sw.Write(strHTML);
                                sw.Close();
                                Vacancies.myCV = oResult;
                                Vacancies.FileAdded = 2;
                                activity.Finish();
                            }

                        }
					
					}
                    });
                }
                return true;
            }

            // Any other URL returns false and loads normally in the WebView.
            return false;
        }
   
    }
}
