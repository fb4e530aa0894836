using System.Net;

namespace CalvaTia.Com
{
	/// <summary>
	/// Summary description for GetLocalInfo.
	/// </summary>
	public class GetLocalInfo
	{
		public GetLocalInfo()
		{}

		/// <summary>
		/// Function gets the local hostname
		/// </summary>
		/// <returns>Local hostname.</returns>
		public static string GetHostName()
		{
			return Dns.GetHostName();
		}

		/// <summary>
		/// Function gets the IPAddress
		/// </summary>
		/// <param name="HostName">Hostname.</param>
		/// <returns>IPAddress.</returns>
		public static string GetIPAddress(string HostName)
		{
			IPHostEntry ipEntry=Dns.GetHostByName(HostName);
			IPAddress [] IpAdd=ipEntry.AddressList;
            
			// Only the first resolved address is returned. A host with an empty address list makes
			// this line throw.
			return IpAdd[0].ToString();
		}

		/// <summary>
		/// Function gets local IPAddress.
		/// </summary>
		/// <returns>Local IPAddress.</returns>
		public static string GetIPAddress()
		{
			return GetIPAddress(GetHostName());
		}			
			
	}
}
