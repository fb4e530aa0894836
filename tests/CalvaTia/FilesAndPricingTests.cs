/*
 * Exercises the CalvaTia file, network and pricing helpers through their public calls: tables are
 * written as CSV, tab, text or XML and read back, files are listed and copied, a local TCP port
 * drives the connection check and the listener, and pricing results are compared to six places.
 * Each test instance works in its own temp folder, created by the constructor and deleted with its
 * contents by Dispose, so folder listings see only files that test wrote.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CalvaTia.Com;
using CalvaTia.FileIO;
using CalvaTia.Math;
using Xunit;
using CalvaFileInfo = CalvaTia.FileIO.FileInfo;

namespace Tests.CalvaTia
{
	public class FilesAndPricingTests : IDisposable
	{
		/// <summary>
		/// The Guid in N format makes each instance's folder name unique, so tests running side by
		/// side do not share files.
		/// </summary>
		private readonly string dir = Path.Combine(Path.GetTempPath(), "calvatia_" + Guid.NewGuid().ToString("N"));

		public FilesAndPricingTests() { Directory.CreateDirectory(dir); }
		public void Dispose() { Directory.Delete(dir, true); }

		[Fact]
		public void Csv_WrittenThenReadBackColumnByColumn()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("part");
			dt.Columns.Add("desc");
			dt.Columns.Add("qty", typeof(int));
			dt.Rows.Add("A-1", "bolt, hex", 3);
			dt.Rows.Add("B-2", DBNull.Value, 0);
			string file = Path.Combine(dir, "parts.csv");

			WriteCSV.WriteCSVFile(dt, true, file);

			// The header plus two rows gives 3 lines; the row with a DBNull cell and a 0 still
			// counts as a row.
			Assert.Equal(3, ReadLine.NumberOfLines(file));
			Assert.Equal(3, ReadLine.NumberOfColumns(file));
			string all = ReadLine.ReadToEnd_FromFile(file);
			// The first call drops the header line; the second takes the A-1 row, and any trailing
			// carriage return is trimmed before the columns are read.
			ReadLine.ReadFullLine_HalfCarriage(ref all);
			string line = ReadLine.ReadFullLine_HalfCarriage(ref all).TrimEnd('\r');
			Assert.Equal("A-1", ReadLine.ReadColumnFromLine(ref line));
			// The comma inside the quoted value does not split the column.
			Assert.Equal("bolt, hex", ReadLine.ReadColumnFromLine(ref line));
			Assert.Equal("3", ReadLine.ReadColumnFromLine(ref line));
			// Each read removes its column from line, so nothing is left after the third.
			Assert.Equal("", line);
		}

		[Fact]
		public void TabAndTextFiles_WriteAppendRead()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("a");
			dt.Columns.Add("b");
			dt.Rows.Add("1", "2");
			string tab = Path.Combine(dir, "out.txt");
			WriteCSV.WriteTABFile(dt, false, tab);
			// With the header flag false the first line is the data row, tab-separated.
			Assert.Equal("1\t2", ReadLine.ReadFullLine_FromFile(tab));

			string txt = Path.Combine(dir, "log.txt");
			WriteCSV.WriteStringToFile(txt, "one");
			WriteCSV.AppendStringToFile(txt, "two");
			Assert.Equal("onetwo", ReadTextFile.ReadFile(txt));
			// Only out.txt and log.txt are in the folder at this point, so the listing holds two
			// rows.
			Assert.Equal(2, FilesInDirectory.List_TxtCsv_InDirectory(dir).Rows.Count);
		}

		[Fact]
		public void WriteCSV_TableWithoutColumns_ThrowsAndWritesNothing()
		{
			string file = Path.Combine(dir, "empty.csv");
			Assert.Throws<ApplicationException>(() => WriteCSV.WriteCSVFile(new DataTable(), true, file));
			// The failure leaves no partial file behind.
			Assert.False(File.Exists(file));
		}

		[Fact]
		public void Csv_QuoteInAValueIsDoubled()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("part");
			dt.Columns.Add("desc");
			dt.Rows.Add("A-1", "3/8\" bolt");
			string file = Path.Combine(dir, "quote.csv");

			WriteCSV.WriteCSVFile(dt, false, file);

			// Every value is quoted, and the inner quote in 3/8" is written twice; TrimEnd only
			// drops the line ending.
			Assert.Equal("\"A-1\",\"3/8\"\" bolt\"", File.ReadAllText(file).TrimEnd());
		}

		[Fact]
		public void Xml_SameTableCanBeWrittenTwice()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("part");
			dt.Rows.Add("A-1");
			WriteCSV.WriteXMLFile(dt, "EBis3", "Parts", Path.Combine(dir, "1.xml"));
			WriteCSV.WriteXMLFile(dt, "EBis3", "Parts", Path.Combine(dir, "2.xml"));
			// The second call on the same table must not throw, and its file must still hold the
			// row.
			Assert.Contains("<part>A-1</part>", File.ReadAllText(Path.Combine(dir, "2.xml")));
		}

		[Fact]
		public void CopyAllFiles_IntoAFolderWrittenWithoutTrailingBackslash()
		{
			File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
			// The destination has no trailing backslash and does not yet exist; the call returns
			// the number of files copied, here 1.
			Assert.Equal(1, new FilesInDirectory().CopyAllFiles(new ArrayList { dir + "\\a.txt" }, dir + "\\copies"));
			Assert.Equal("a", File.ReadAllText(Path.Combine(dir, "copies", "a.txt")));
		}

		[Fact]
		public void IsValid_CalledAgainWithinASecond_StillFindsTheHost()
		{
			TcpListener host = new TcpListener(IPAddress.Loopback, 0);
			host.Start();
			int port = ((IPEndPoint)host.LocalEndpoint).Port;
			IsConnectionValid check = new IsConnectionValid();
			int failed = 0;
			// The loop runs 1.5 seconds, longer than one call's timer, so later calls start while
			// an earlier timer is still running; pending connections are accepted and closed after
			// each call so the backlog stays empty.
			for (DateTime end = DateTime.Now.AddSeconds(1.5); DateTime.Now < end; )
			{
				if (!check.IsValid("127.0.0.1", port)) failed++;		// each call's timer goes off a second after it starts
				while (host.Pending()) host.AcceptTcpClient().Close();
			}
			host.Stop();
			Assert.Equal(0, failed);
		}

		[Fact]
		public void Listen_PortInUse_StartsAgainOnceTheNextStartFindsItFree()
		{
			TcpListener blocker = new TcpListener(IPAddress.Loopback, 0);
			blocker.Start();
			int port = ((IPEndPoint)blocker.LocalEndpoint).Port;
			Listen listen = new Listen("127.0.0.1", port);
			string got = null;
			ManualResetEvent received = new ManualResetEvent(false);
			listen.Received_Item += delegate(string text) { got = text; received.Set(); };
			listen.StartListen();
			Thread.Sleep(500);		// the listener thread fails to bind and ends
			// The port is freed only after the first thread has ended, so the second StartListen
			// is the one that must bind it.
			blocker.Stop();

			listen.StartListen();
			// Sends repeat, up to 50 tries 100 ms apart, because the new listener thread may not
			// be bound yet when the first send goes out.
			for (int i = 0; i < 50 && !received.WaitOne(100); i++)
				new Send("127.0.0.1", port).SendString("hello");
			listen.StopListen();
			Assert.Equal("hello", got);
		}

		[Theory]
		[InlineData("C:\\EBis\\logo.final.jpg", "logo.final.jpg", "jpg", "C:\\EBis\\logo.final")]
		[InlineData("logo", "", "", "logo")]
		public void FileInfo_SplitsPath(string path, string name, string ext, string noExt)
		{
			// For C:\EBis\logo.final.jpg the extension is taken after the last dot, giving jpg,
			// and the name without extension keeps logo.final with its folder; a bare logo gives
			// an empty name and extension.
			Assert.Equal(name, CalvaFileInfo.ReturnJustFileName(path));
			Assert.Equal(ext, CalvaFileInfo.ReturnFileExtension(path));
			Assert.Equal(noExt, CalvaFileInfo.ReturnFileName_NoExtension(path));
		}

		[Theory]
		[InlineData(true, 50, 75, 0.5)]
		[InlineData(false, 50, 75, 1.0 / 3)]
		[InlineData(false, 0, 75, 0)]
		public void Markup_OverCostOrMarginOnRetail(bool overCost, double cost, double retail, double expected)
		{
			// The expectations fit (75-50)/50 = 0.5 over cost and (75-50)/75 = 1/3 as margin on
			// retail; a cost of 0 yields 0.
			Assert.Equal(expected, PricingCalcs.GetMarkup(overCost, cost, retail), 6);
		}

		[Theory]
		[InlineData(false, true, 60, 99, 0.25, 80)]
		[InlineData(true, true, 60, 99, 0.25, 75)]
		[InlineData(false, false, 60, 100, 0.2, 80)]
		[InlineData(false, true, 60, 99, 1, 99)]
		public void DealerPrice_FallsBackToRetailWhenZero(bool doNotUseMarkup, bool overCost, double cost, double retail, double pct, double expected)
		{
			// The expected values fit 60/(1-0.25) = 80 over cost, 60 × 1.25 = 75 when markup is
			// not used, and 100 × (1-0.2) = 80 off retail; at a rate of 1 the retail price 99
			// comes back.
			Assert.Equal(expected, PricingCalcs.GetDealerPrice(doNotUseMarkup, overCost, cost, retail, pct), 6);
		}

		[Fact]
		public void Discount_RoundsToCents()
		{
			// 19.99 × 0.85 = 16.9915, which rounds to 16.99; with the flag false the price comes
			// back unchanged.
			Assert.Equal(16.99, PricingCalcs.RetailAfterDiscountOff(19.99, true, 0.15));
			Assert.Equal(19.99, PricingCalcs.RetailAfterDiscountOff(19.99, false, 0.15));
		}
	}
}
