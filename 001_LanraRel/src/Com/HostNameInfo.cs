/*
 * Pairs a host name with a port number as one plain value.
 */
using System.Net.Mail;

using LanraRel.DAL;

namespace LanraRel.Com {
	public struct HostNameInfo {
		public string HostName;
		public int Port;
	}
}
