/*
 * Holds four integer values, a message string and a time in a plain data class, and extends
 * WebClient so each request it builds uses a settable timeout, 60000 milliseconds unless changed.
 */
using System;
using System.Net;

namespace belreria
{
    public  class Waiting
    {
        public int nNews { get; set; }
        public int nMessages { get; set; }
        public string Message { get; set; }
        public int nBookings { get; set; }
        public int nOpps { get; set; }
        public DateTime sTime { get; set; }
    }
    
    public class WebClientEx : WebClient
    {
        private int timeout;

        public int Timeout
        {
            get
            {
                return timeout;
            }
            set
            {
                timeout = value;
            }
        }

        public WebClientEx()
        {
            this.timeout = 60000;
        }

        public WebClientEx(Uri address)
        {
            this.timeout = 60000;
            // Relative addresses in later calls resolve against this base.
            this.BaseAddress = address.ToString();
        }

        /// <summary>
        /// Called for each request, so a Timeout change applies to later calls.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest w = base.GetWebRequest(address);
            w.Timeout = this.timeout;

            return w;
        }


    }

}
