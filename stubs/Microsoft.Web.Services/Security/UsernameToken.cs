// Stand-in for the WS-Security part of Microsoft.Web.Services.dll (Web Services Enhancements 1.0):
// the Security header, its token collection and the username token, written as WSE 1.0 wrote them.
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Xml;

namespace Microsoft.Web.Services.Security
{
	/// <summary>
	/// How a username token carries its password.
	/// </summary>
	public enum PasswordOption
	{
		SendPlainText
	}

	/// <summary>
	/// A token written into the wsse:Security header.
	/// </summary>
	public abstract class SecurityToken
	{
		internal abstract void WriteTo(XmlWriter writer);
	}

	public class SecurityTokenCollection : CollectionBase
	{
		public int Add(SecurityToken token)
		{
			return List.Add(token);
		}

		internal SecurityToken this[int index]
		{
			get { return (SecurityToken)List[index]; }
		}
	}

	/// <summary>
	/// The wsse:Security header of a message.
	/// </summary>
	public class Security
	{
		internal const string WsseNs = "http://schemas.xmlsoap.org/ws/2002/07/secext";
		internal const string WsuNs = "http://schemas.xmlsoap.org/ws/2002/07/utility";

		private SecurityTokenCollection tokens = new SecurityTokenCollection();

		public SecurityTokenCollection Tokens
		{
			get { return tokens; }
		}

		internal void WriteTo(XmlWriter writer, string envelopeNs)
		{
			writer.WriteStartElement("wsse", "Security", WsseNs);
			writer.WriteAttributeString("mustUnderstand", envelopeNs, "1");
			for (int i = 0; i < tokens.Count; i++)
				tokens[i].WriteTo(writer);
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// A user name and password, sent with a nonce and the time the token was made.
	/// </summary>
	public class UsernameToken : SecurityToken
	{
		private string username;
		private string password;
		private string id;
		private byte[] nonce = new byte[16];
		private DateTime created;

		public UsernameToken(string username, string password, PasswordOption passwordOption)
		{
			this.username = username;
			this.password = password;
			this.id = "SecurityToken-" + Guid.NewGuid().ToString();
			new RNGCryptoServiceProvider().GetBytes(nonce);
			this.created = DateTime.UtcNow;
		}

		internal override void WriteTo(XmlWriter writer)
		{
			writer.WriteStartElement("wsse", "UsernameToken", Security.WsseNs);
			writer.WriteAttributeString("wsu", "Id", Security.WsuNs, id);
			writer.WriteElementString("wsse", "Username", Security.WsseNs, username);
			writer.WriteStartElement("wsse", "Password", Security.WsseNs);
			writer.WriteAttributeString("Type", "wsse:PasswordText");
			writer.WriteString(password);
			writer.WriteEndElement();
			writer.WriteElementString("wsse", "Nonce", Security.WsseNs, Convert.ToBase64String(nonce));
			writer.WriteElementString("wsu", "Created", Security.WsuNs, created.ToString("yyyy-MM-ddTHH:mm:ssZ"));
			writer.WriteEndElement();
		}
	}
}
