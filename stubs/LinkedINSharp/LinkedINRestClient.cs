// Stands in for the LinkedINSharp client (LinkedIn's OAuth sign-in and member profile). There is no
// LinkedIn here: GetAuthorizationUrl gives the sign-in page's address (AuthorizationPage, to show in the
// web view), and the person who signs in is whoever the redirect to the callback names. The user plays
// that redirect back with the phone's `link` command, in this form (every parameter but code optional):
//   http://www.jobsredirect-uk.example/?code=CODE&email=ann@example.org&first=Ann&last=Lee
//     &phone=07700900123&city=Leeds&country=gb&title=Nurse&company=NHS&title2=Carer&company2=Care+Ltd
// code (or oauth_verifier) names the sign-in: the same code gives the same access token again.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using LinkedINSharp.Model.People;

namespace LinkedINSharp
{
	public class OAuthToken
	{
		public OAuthToken(string token, string secret)
		{
			Token = token;
			Secret = secret;
		}

		public string Token { get; private set; }
		public string Secret { get; private set; }

		// the member who signed in (access tokens only)
		internal Person Member;
	}

	public class LinkedINRestClient
	{
		// the sign-in page the authorization URL points at
		public static string AuthorizationPage = "https://www.linkedin.com/uas/oauth/authenticate";

		readonly string consumerKey;
		readonly string consumerSecret;
		readonly OAuthToken accessToken;

		public LinkedINRestClient(string consumerKey, string consumerSecret)
		{
			this.consumerKey = consumerKey;
			this.consumerSecret = consumerSecret;
		}

		public LinkedINRestClient(string consumerKey, string consumerSecret, OAuthToken accessToken) : this(consumerKey, consumerSecret)
		{
			this.accessToken = accessToken;
		}

		readonly Dictionary<string, string> callbacks = new Dictionary<string, string>();

		public OAuthToken GetRequestToken(string callbackUrl)
		{
			string token = Hash(consumerKey + "|" + callbackUrl + "|" + Guid.NewGuid());
			OAuthToken request = new OAuthToken(token, Hash(token + consumerSecret));
			callbacks[token] = callbackUrl;
			return request;
		}

		public string GetAuthorizationUrl(OAuthToken requestToken)
		{
			string callback;
			callbacks.TryGetValue(requestToken.Token, out callback);
			return AuthorizationPage + "?oauth_token=" + Uri.EscapeDataString(requestToken.Token)
				+ (callback == null ? "" : "&oauth_callback=" + Uri.EscapeDataString(callback));
		}

		// the redirect to the callback carries the sign-in's code and the member's details
		public OAuthToken ExchangeCodeForAccessToken(Uri redirect, OAuthToken requestToken)
		{
			NameValueCollection q = HttpUtility.ParseQueryString(redirect.Query);
			string code = q["code"] ?? q["oauth_verifier"] ?? q["email"] ?? "";
			string token = Hash(consumerKey + "|" + code);
			OAuthToken access = new OAuthToken(token, Hash(token + consumerSecret));
			Person p = new Person();
			p.EmailAddress = q["email"] ?? "";
			p.FirstName = q["first"] ?? "";
			p.LastName = q["last"] ?? "";
			p.Location.Name = q["city"] ?? "";
			p.Location.Country.Code = q["country"] ?? "";
			if (!string.IsNullOrEmpty(q["phone"]))
			{
				p.PhoneNumbers.Add(new PersonPhoneNumber { PhoneNumber = q["phone"] });
			}
			AddPosition(p, q["title"], q["company"]);
			AddPosition(p, q["title2"], q["company2"]);
			access.Member = p;
			return access;
		}

		public Person RetrieveCurrentMemberProfile(ProfileField fields)
		{
			if (accessToken == null || accessToken.Member == null)
			{
				throw new InvalidOperationException("Not signed in to LinkedIn.");
			}
			return accessToken.Member;
		}

		static void AddPosition(Person p, string title, string company)
		{
			if (!string.IsNullOrEmpty(title) || !string.IsNullOrEmpty(company))
			{
				Position pos = new Position { Title = title ?? "" };
				pos.Company.Name = company ?? "";
				p.Positions.Add(pos);
			}
		}

		static string Hash(string s)
		{
			return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(s))).Substring(0, 32).ToLowerInvariant();
		}
	}
}

namespace LinkedINSharp.Model.People
{
	public enum ProfileField
	{
		All
	}

	public class Person
	{
		public Person()
		{
			Location = new Location();
			PhoneNumbers = new List<PersonPhoneNumber>();
			Positions = new List<Position>();
		}

		public string EmailAddress { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public Location Location { get; set; }
		public List<PersonPhoneNumber> PhoneNumbers { get; set; }
		public List<Position> Positions { get; set; }
	}

	public class Location
	{
		public Location()
		{
			Country = new Country();
		}

		public string Name { get; set; }
		public Country Country { get; set; }
	}

	public class Country
	{
		public string Code { get; set; }
	}

	public class PersonPhoneNumber
	{
		public string PhoneNumber { get; set; }
	}

	public class Position
	{
		public Position()
		{
			Company = new Company();
		}

		public string Title { get; set; }
		public Company Company { get; set; }
	}

	public class Company
	{
		public string Name { get; set; }
	}
}
