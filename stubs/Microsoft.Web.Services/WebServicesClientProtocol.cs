// Stand-in for the client part of Microsoft.Web.Services.dll (Web Services Enhancements 1.0), which no
// package registry serves. It holds only what LanraRel's AvTrak client uses: WebServicesClientProtocol,
// its RequestSoapContext, the context's Security header and the username token put into it
// (Security/UsernameToken.cs). The tokens added to RequestSoapContext.Security.Tokens are written into a
// WS-Security header (wsse:Security, 2002/07 schema as WSE 1.0 sent it) of every request.
using System.Web.Services.Protocols;
using System.Xml;

namespace Microsoft.Web.Services
{
	/// <summary>
	/// A SOAP client protocol whose requests carry the WS-Security header of RequestSoapContext.
	/// </summary>
	public class WebServicesClientProtocol : SoapHttpClientProtocol
	{
		private SoapContext requestSoapContext = new SoapContext();

		/// <summary>
		/// The context sent with every request made by this client.
		/// </summary>
		public SoapContext RequestSoapContext
		{
			get { return requestSoapContext; }
		}

		protected override XmlWriter GetWriterForMessage(SoapClientMessage message, int bufferSize)
		{
			XmlWriter writer = base.GetWriterForMessage(message, bufferSize);
			if (requestSoapContext.Security.Tokens.Count == 0)
				return writer;
			return new Microsoft.Web.Services.Security.SecurityHeaderWriter(writer, requestSoapContext.Security);
		}
	}

	/// <summary>
	/// The SOAP headers that go with one message.
	/// </summary>
	public class SoapContext
	{
		private Microsoft.Web.Services.Security.Security security = new Microsoft.Web.Services.Security.Security();

		public Microsoft.Web.Services.Security.Security Security
		{
			get { return security; }
		}
	}
}
