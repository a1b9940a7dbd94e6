/*
 * Sends one SMS through an SmsEagle device's HTTP API as a single GET request; the constructor
 * fixes host and credentials, and SendMessage reports the outcome as an SmsEagleResponse rather
 * than throwing.
 */
using System;
using System.IO;
using System.Net;

namespace SmsEagle.Message.Service
{
    public class SmsEagleService
    {
        private readonly string _login;
        private readonly string _password;
        private readonly string _baseUrl;

        public SmsEagleService(string ip, string login, string password)
        {
            _login = login;
            _password = password;
            _baseUrl = "http://" + ip + "/index.php/http_api/send_sms";
        }

        public SmsEagleResponse SendMessage(string phoneNumber, string message)
        {
            var response = new SmsEagleResponse();
            try
            {
                using (var wc = new WebClient())
                {
                    wc.QueryString.Add("login", _login);
                    wc.QueryString.Add("pass", _password);
                    wc.QueryString.Add("to", phoneNumber);
                    wc.QueryString.Add("folder", "sentitems");
                    wc.QueryString.Add("message", Uri.EscapeDataString(message));
                    wc.Headers.Add("user-agent", @"Mozilla/5.0 (Windows NT 6.1; WOW64; rv:16.0) Gecko/20100101 Firefox/16.0");
                    using (Stream sr = wc.OpenRead(_baseUrl))
                    using (var br = new StreamReader(sr))
                        br.ReadToEnd();
                    response.IsSuccessfully = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including an HTTP error status that WebClient raises as a
                // WebException, leaves IsSuccessfully false and stores the full exception text.
                response.Error = ex.ToString();
            }

            return response;
        }
    }
}
