// Stand-in for WSE 3.0: a SOAP client protocol whose policy's user name token travels with
// each call (as an HTTP Basic Authorization header), written from RalvoLio's calls.
using System;
using System.Net;
using System.Text;
using System.Web.Services.Protocols;
using Microsoft.Web.Services3.Design;

namespace Microsoft.Web.Services3
{
    public class WebServicesClientProtocol : SoapHttpClientProtocol
    {
        private Policy policy;

        public void SetPolicy(Policy policy)
        {
            this.policy = policy;
        }

        /// <summary>
        /// This stub sends the token's user name and password as an HTTP Basic Authorization
        /// header, whereas WSE 3.0 puts a UsernameToken into the WS-Security header of the SOAP
        /// message.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri uri)
        {
            WebRequest request = base.GetWebRequest(uri);
            if (policy != null)
            {
                UsernameTokenProvider token = policy.Assertion.UsernameTokenProvider;
                string credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(token.UserName + ":" + token.Password));
                request.Headers["Authorization"] = "Basic " + credentials;
            }
            return request;
        }
    }
}

namespace Microsoft.Web.Services3.Design
{
    public class Policy
    {
        private readonly UsernameOverTransportAssertion assertion;

        public Policy(UsernameOverTransportAssertion assertion)
        {
            this.assertion = assertion;
        }

        internal UsernameOverTransportAssertion Assertion
        {
            get { return assertion; }
        }
    }

    public class UsernameOverTransportAssertion
    {
        public UsernameTokenProvider UsernameTokenProvider { get; set; }

        public string ServiceActor { get; set; }
    }

    public class UsernameTokenProvider
    {
        private readonly string userName;
        private readonly string password;

        public UsernameTokenProvider(string userName, string password)
        {
            this.userName = userName;
            this.password = password;
        }

        internal string UserName
        {
            get { return userName; }
        }

        internal string Password
        {
            get { return password; }
        }
    }
}
