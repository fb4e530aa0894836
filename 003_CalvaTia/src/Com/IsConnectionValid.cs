/*
 * Tests whether a TCP connection to the given address and port opens. Each IsValid call creates a
 * fresh client and one-second timer, shared through fields with the timer handler, which closes
 * that client.
 */
using System.Net.Sockets;

namespace CalvaTia.Com
{
	/// <summary>
	/// Summary description for IsConnectionValid.
	/// </summary>
	public class IsConnectionValid
	{
		private bool bHasConnection=false;
		private TcpClient tcp;
		System.Timers.Timer myTimer;
		public IsConnectionValid()
		{
		}

		public bool IsValid(string IPAddress, int Port)
		{
			myTimer=new System.Timers.Timer(1000);
			myTimer.Elapsed+=new System.Timers.ElapsedEventHandler(myTimer_Elapsed);

			tcp=new TcpClient();
			bHasConnection=false;

			try
			{
				myTimer.Start();
				tcp.Connect(IPAddress,Port);			
				bHasConnection=true;
			}
			catch(System.Exception)
			{
				// Any exception from Connect, such as a refused connection, gives false.
				bHasConnection=false;
			}

			myTimer.Stop();
			tcp.Close();	
			return bHasConnection;
		}

		/// <summary>
		/// Runs on a thread-pool thread a second after Start, closing the client a pending Connect
		/// may still be using.
		/// </summary>
		private void myTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			myTimer.Stop();
			tcp.Close();
		}
	}
}
