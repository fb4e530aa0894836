// Part of the stand-in for Microsoft.Web.Services.dll (Web Services Enhancements 1.0): puts the
// wsse:Security header into the SOAP envelope that SoapHttpClientProtocol writes.
using System.Xml;

namespace Microsoft.Web.Services.Security
{
	/// <summary>
	/// Passes everything to the writer it wraps, and writes the Security header as the first child of the
	/// envelope's Header, or in a new Header just before the Body when the envelope has none.
	/// </summary>
	internal class SecurityHeaderWriter : XmlWriter
	{
		private XmlWriter inner;
		private Security security;
		private string envelopeNs;
		private bool written;

		internal SecurityHeaderWriter(XmlWriter inner, Security security)
		{
			this.inner = inner;
			this.security = security;
		}

		public override void WriteStartElement(string prefix, string localName, string ns)
		{
			if (envelopeNs == null)
			{
				if (localName == "Envelope")
					envelopeNs = ns;
			}
			else if (!written && ns == envelopeNs && localName == "Body")
			{
				inner.WriteStartElement(null, "Header", envelopeNs);
				security.WriteTo(inner, envelopeNs);
				inner.WriteEndElement();
				written = true;
			}
			inner.WriteStartElement(prefix, localName, ns);
			if (!written && ns == envelopeNs && localName == "Header")
			{
				security.WriteTo(inner, envelopeNs);
				written = true;
			}
		}

		public override WriteState WriteState { get { return inner.WriteState; } }
		public override void Flush() { inner.Flush(); }
		public override void Close() { inner.Close(); }
		public override string LookupPrefix(string ns) { return inner.LookupPrefix(ns); }
		public override void WriteBase64(byte[] buffer, int index, int count) { inner.WriteBase64(buffer, index, count); }
		public override void WriteCData(string text) { inner.WriteCData(text); }
		public override void WriteCharEntity(char ch) { inner.WriteCharEntity(ch); }
		public override void WriteChars(char[] buffer, int index, int count) { inner.WriteChars(buffer, index, count); }
		public override void WriteComment(string text) { inner.WriteComment(text); }
		public override void WriteDocType(string name, string pubid, string sysid, string subset) { inner.WriteDocType(name, pubid, sysid, subset); }
		public override void WriteEndAttribute() { inner.WriteEndAttribute(); }
		public override void WriteEndDocument() { inner.WriteEndDocument(); }
		public override void WriteEndElement() { inner.WriteEndElement(); }
		public override void WriteEntityRef(string name) { inner.WriteEntityRef(name); }
		public override void WriteFullEndElement() { inner.WriteFullEndElement(); }
		public override void WriteProcessingInstruction(string name, string text) { inner.WriteProcessingInstruction(name, text); }
		public override void WriteRaw(char[] buffer, int index, int count) { inner.WriteRaw(buffer, index, count); }
		public override void WriteRaw(string data) { inner.WriteRaw(data); }
		public override void WriteStartAttribute(string prefix, string localName, string ns) { inner.WriteStartAttribute(prefix, localName, ns); }
		public override void WriteStartDocument() { inner.WriteStartDocument(); }
		public override void WriteStartDocument(bool standalone) { inner.WriteStartDocument(standalone); }
		public override void WriteString(string text) { inner.WriteString(text); }
		public override void WriteSurrogateCharEntity(char lowChar, char highChar) { inner.WriteSurrogateCharEntity(lowChar, highChar); }
		public override void WriteWhitespace(string ws) { inner.WriteWhitespace(ws); }
	}
}
