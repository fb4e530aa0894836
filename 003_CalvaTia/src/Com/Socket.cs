using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Data;

namespace CalvaTia.Com
{
		/// <summary>
		/// Summary description for Listen.
		/// </summary>
		public delegate void ReceivedItem(string Str);
		public class Listen
		{
			public event ReceivedItem Received_Item;
			private bool isStarted = false;
			private string ip="127.0.0.1";
			private int port=13000;
			private System.Threading.Thread thr1;
			private TcpListener server;

			public Listen()
			{
			}
			#region Constructors with parameters
			public Listen(int Port)
			{
				port=Port;
			}

			public Listen(string IPAddress)
			{
				ip=IPAddress;
			}

			public Listen(string IPAddress,int Port)
			{
				ip=IPAddress;
				port=Port;
			}

			#endregion

			#region StartListen
			public void StartListen()
			{
				if(!isStarted)
				{

					thr1 = new System.Threading.Thread(new System.Threading.ThreadStart(ActualStart));
					thr1.Name="Listening";
					isStarted = true ;
					thr1.Start();
				}
			}
			#endregion 

			#region StopListen
			public void StopListen()
			{
				if(isStarted)
				{
					if(thr1.IsAlive)
					{
						// This will cause the socket to release from the AcceptTcpClient
						// method. Thus, a SocketException will be thrown, or an InvalidOperationException
						// when the thread was between two calls, and the thread ends. Only a thread
						// still held after a second, reading a client, is aborted.
						try
						{
							server.Stop();
							if(!thr1.Join(1000))
								thr1.Abort();
						}
						catch(SocketException)
						{
							// Do nothing.
						}
						catch(Exception)
						{
						}
					}

					isStarted = false;				
				}
			}
			#endregion

			#region ActualStart
			private void ActualStart()
			{	
				try
				{
					System.Net.IPAddress address=System.Net.IPAddress.Parse(ip);
					server = new System.Net.Sockets.TcpListener(address, port);
					server.Start();
					byte[] data = new byte[256];
					string recievedData=null;

					while(true)
					{
						System.Net.Sockets.TcpClient  client = server.AcceptTcpClient();

						recievedData =null;						
						System.Net.Sockets.NetworkStream stream = client.GetStream();

						int nBytes = 0;
						try
						{
							while ((nBytes = stream.Read(data, 0, data.Length)) != 0)
							{
								recievedData = recievedData + System.Text.Encoding.ASCII.GetString(data, 0, nBytes);
							}
						}
						catch(System.IO.IOException)
						{
							client.Close();
							continue;
						}
						try
						{
							this.Received_Item(recievedData);
						}
						catch(NullReferenceException)
						{}

						client.Close();
					}
				
				}
				catch(SocketException)
				{
					// The listener has ended, so StartListen may start it again. One stopped and started
					// again in the meantime runs on a new thread and stays marked as started.
					if(thr1 == System.Threading.Thread.CurrentThread)
						isStarted = false;
				}
				catch(InvalidOperationException)
				{
					// StopListen closed the listener between two AcceptTcpClient calls.
				}

			}
			#endregion
		}

		public class Send
		{
			private string ip="127.0.0.1";
			private int port=13000;
			public Send()
			{}

			#region Constructors with parameters

			public Send(string IPAddress)
			{
				ip=IPAddress;
			}

			public Send(int Port)
			{
				port=Port;
			}

			public Send(string IPAddress,int Port)
			{
				ip=IPAddress;
				port=Port;
			}

			public string SetIPAddress
			{
				set{ip=value;}
			}

			public int SetPortNumber
			{
				set{port=value;}
			}

			#endregion

			#region SendString
			public void SendString(string str)
			{

				try
				{	if(ip=="")
					{
						ip="127.0.0.1";
					}

					IPHostEntry IPHost = Dns.Resolve(ip);

					IPEndPoint ep=new IPEndPoint(IPHost.AddressList[0],port);

					
					
					Socket s=new Socket(ep.Address.AddressFamily,System.Net.Sockets.SocketType.Stream,System.Net.Sockets.ProtocolType.Tcp);
					s.Connect(ep);
					byte[] bytes = System.Text.Encoding.ASCII.GetBytes(str.ToCharArray());
					s.Send(bytes,bytes.Length,0);
					s.Shutdown(System.Net.Sockets.SocketShutdown.Both);
					s.Close();
				}
				catch(SocketException)
				{
				}
				catch(Exception)
				{
				}


			}
			#endregion
			#region multi send
			//Sends the same message to different hosts
			//Variable DataTable have ipaddress in column 1
			//and port number in column 2
			//Least expensive!
			public static void SendToMulipleHosts(System.Data.DataTable dtHost, string strEBisMsg)
			{
				string ip="";
				int port=13000;

				Send oObj=new Send();
				for(int a=0;a<dtHost.Rows.Count;a++)
				{
					ip=(string)dtHost.Rows[a][0];
					port=(int)dtHost.Rows[a][1];
					oObj.SetIPAddress=ip;
					oObj.SetPortNumber=port;
					oObj.SendString(strEBisMsg);
				}
			}
			#endregion

		}

}
