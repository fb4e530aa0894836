// Stand-in for ComponentSpace's FTP client component (ComponentSpace.Ftp.dll), which no package registry serves.
// Only the members EBisSystemCheck's Form1 uses: Connect opens the control connection and logs in (RFC 959),
// Upload stores a local file in binary over a passive data connection, Disconnect says QUIT and closes.
// A reply the server gives with an error code is thrown as an IOException carrying the server's text.
using System;
using System.ComponentModel;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace ComponentSpace.Ftp
{
	public enum TransferMode
	{
		Passive
	}

	public class FtpClientComponent : Component
	{
		private string serverAddress;
		private int port = 21;
		private TransferMode transferMode = TransferMode.Passive;
		private string userName;
		private string password;
		private TcpClient control;
		private StreamReader reader;
		private Stream stream;

		public string ServerAddress
		{
			get { return serverAddress; }
			set { serverAddress = value; }
		}

		public int Port
		{
			get { return port; }
			set { port = value; }
		}

		public TransferMode TransferMode
		{
			get { return transferMode; }
			set { transferMode = value; }
		}

		public string UserName
		{
			get { return userName; }
			set { userName = value; }
		}

		public string Password
		{
			get { return password; }
			set { password = value; }
		}

		/// <summary>Connects to ServerAddress:Port, logs in as UserName and switches to binary transfers.</summary>
		public void Connect()
		{
			control = new TcpClient(serverAddress, port);
			stream = control.GetStream();
			reader = new StreamReader(stream, Encoding.ASCII);
			Expect(ReadReply(), '2');
			string reply = Command("USER " + userName);
			if (reply.StartsWith("331"))
			{
				reply = Command("PASS " + password);
			}
			Expect(reply, '2');
			Expect(Command("TYPE I"), '2');
		}

		/// <summary>Stores the local file under the remote name in the server's current folder.</summary>
		public void Upload(string localFile, string remoteFile)
		{
			string reply = Command("PASV");
			Expect(reply, '2');
			Match m = Regex.Match(reply, @"(\d+),(\d+),(\d+),(\d+),(\d+),(\d+)");
			if (!m.Success)
			{
				throw new IOException("The FTP server's passive reply has no address: " + reply);
			}
			string host = m.Groups[1].Value + "." + m.Groups[2].Value + "." + m.Groups[3].Value + "." + m.Groups[4].Value;
			int dataPort = int.Parse(m.Groups[5].Value) * 256 + int.Parse(m.Groups[6].Value);
			using (FileStream fs = File.OpenRead(localFile))
			using (TcpClient data = new TcpClient(host, dataPort))
			{
				Expect(Command("STOR " + remoteFile), '1');
				using (NetworkStream ds = data.GetStream())
				{
					fs.CopyTo(ds);
				}
			}
			Expect(ReadReply(), '2');
		}

		/// <summary>Says QUIT and closes the connection; does nothing when not connected.</summary>
		public void Disconnect()
		{
			if (control == null)
			{
				return;
			}
			try
			{
				Command("QUIT");
			}
			finally
			{
				control.Close();
				control = null;
			}
		}

		private string Command(string line)
		{
			byte[] b = Encoding.ASCII.GetBytes(line + "\r\n");
			stream.Write(b, 0, b.Length);
			return ReadReply();
		}

		// A reply is "ddd text", or several lines from "ddd-text" to "ddd text".
		private string ReadReply()
		{
			string line = reader.ReadLine();
			if (line == null)
			{
				throw new IOException("The FTP server closed the connection.");
			}
			string reply = line;
			if (line.Length > 3 && line[3] == '-')
			{
				string end = line.Substring(0, 3) + " ";
				while (line != null && !line.StartsWith(end))
				{
					line = reader.ReadLine();
				}
				reply = line ?? reply;
			}
			return reply;
		}

		private static void Expect(string reply, char first)
		{
			if (reply.Length == 0 || reply[0] != first)
			{
				throw new IOException(reply);
			}
		}
	}
}
