/*
 * Tests LanraRel core rules: error message lookup, disclaimer field names, folder listings, tax
 * tiers, the page header choice, force-saving a record, and culture handling in label SQL and
 * Avalara request bodies. InGerman runs a call under de-DE and restores the old culture, so
 * comma-decimal cases do not carry into later tests. ServeOnce points a Common instance at a
 * one-shot local HTTP server by writing its private url field, so SendRequest can be checked
 * without the public service.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using LanraRel.Config;
using LanraRel.Customize.Reports;
using LanraRel.Integrations.Avalara;
using LanraRel.Messages;
using LanraRel.Records;
using LanraRel.Reports;
using Xunit;

namespace Tests.LanraRelCore
{
	public class CoreRulesTests
	{
		[Theory]
		[InlineData(" SEC104 ", "You must have administrative access in order to use this feature.")]
		[InlineData("no-such-code", "")]
		public void ErrorMessages_MatchTrimmedLowerCase_UnknownGivesEmpty(string code, string expected)
		{
			// The padded upper-case code still matches; an unknown code gives an empty string.
			Assert.Equal(expected, ErrorMessages.GetErrorMessage(code, true));
		}

		[Fact]
		public void ErrorMessages_Detailed_UnknownFallsBackToGenericWithStack()
		{
			string m = ErrorMessages.GetErrorMessage_Detailed("boom", "at X");
			Assert.StartsWith("A non-defined error has occurred in EBis.", m);
			// The generic text comes first, then an [Additional Info] block holding the second
			// argument.
			Assert.EndsWith("[Additional Info]\r\nat X", m);
		}

		[Theory]
		[InlineData("W/O Customer Invoice Disclaimer", "wo_invoice")]
		[InlineData("w/o customer invoice disclaimer", "")]
		public void Translate_DisclaimerField_ExactNamesOnly(string name, string field)
		{
			// Case matters: the lower-case spelling finds no field.
			Assert.Equal(field, Translate.GetDisclaimerField(name));
		}

		[Fact]
		public void ListFilesInDir_TextAndCsvOnly_CaseInsensitive()
		{
			string d = Path.Combine(Path.GetTempPath(), "ebis_list_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(d);
			foreach (string f in new[] { "a.TXT", "b.csv", "c.jpg" })
				File.WriteAllText(Path.Combine(d, f), "");

			var dt = ListFilesInDir.List_TxtCsv_InDirectory(d);
			var names = new System.Collections.Generic.List<string>();
			foreach (System.Data.DataRow r in dt.Rows) names.Add(r["filename"].ToString());
			names.Sort();
			// Sorting makes the check independent of listing order; c.jpg is dropped and the
			// upper-case .TXT is kept.
			Assert.Equal(new[] { "a.TXT", "b.csv" }, names.ToArray());
		}

		[Fact]
		public void ListFilesInDir_MissingFolder_TextListEmpty_LogoListThrows()
		{
			string d = Path.Combine(Path.GetTempPath(), "ebis_none_" + Guid.NewGuid().ToString("N"));
			Assert.Equal(0, ListFilesInDir.List_TxtCsv_InDirectory(d).Rows.Count);
			// The two listings treat a missing folder differently: one returns an empty table, the
			// other throws.
			Assert.Throws<ApplicationException>(() => ListFilesInDir.List_Logos_InDirectory(d));
		}

		// Rates are fractions; a tiered method adds Below up to the break and Above past it.
		[Theory]
		[InlineData(1000, "Standard", 0.07, 0.0225, 0.0275, 600, 70)]
		[InlineData(1000, "Tiered", 0.07, 0.0225, 0.0275, 600, 94.5)]
		[InlineData(400, "Tiered", 0.07, 0.0225, 0.0275, 600, 37)]
		public void Tax_FigureOutActualTax_StandardAndTiered(double amount, string method, double rate, double below, double above, double brk, double expected)
		{
			// Standard gives 1000 × 0.07 = 70; tiered on 1000 gives 70 + 600 × 0.0225 + 400 ×
			// 0.0275 = 70 + 13.5 + 11 = 94.5; tiered on 400 stays below the break, giving 28 + 9 =
			// 37.
			Assert.Equal(expected, Tax.FigureOutActualTax(amount, method, rate, below, above, brk), 6);
		}

		[Fact]
		public void PageHeader_StoredFour_IsTheSuperLongLogo()
		{
			Assert.Equal(PageHeaderChoice.SuperLongLogo, GeneralInfo.GetPageHeader(4));
		}

		// A record held in memory whose reload clears and refills its table, as LoadInfo does.
		class ForceSavedRecord : EBisGeneral_Record
		{
			public object Saved;
			public ForceSavedRecord()
			{
				ds = new System.Data.DataSet();
				// The record's table holds one row, id 1 and rate 1.0.
				ds.Tables.Add().Columns.Add("id", typeof(long));
				ds.Tables[0].Columns.Add("rate", typeof(double));
				ds.Tables[0].Rows.Add(1L, 1.0);
				// Accepting here makes the later edit the only pending change.
				ds.AcceptChanges();
				// The reload sets rate back to 1.0, so if ForceSave kept the reloaded row instead
				// of the edit, Saved would read 1.0 rather than 2.5.
				ReloadInfo_ForForceSave += () => { ds.Clear(); ds.Tables[0].Rows.Add(1L, 1.0); ds.AcceptChanges(); };
				// Saving records whatever rate is in the row at save time.
				SaveInfo_ForForceSave += () => Saved = ds.Tables[0].Rows[0]["rate"];
			}
			public void EditAndForceSave(double rate)
			{
				ds.Tables[0].Rows[0]["rate"] = rate;
				ForceSave();
			}
		}

		[Fact]
		public void ForceSave_SavesThePendingEditOverTheReloadedRow()
		{
			var r = new ForceSavedRecord();
			r.EditAndForceSave(2.5);
			Assert.Equal(2.5, r.Saved);
		}

		static T InGerman<T>(Func<T> f)
		{
			var old = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			// The finally block restores the culture even when f throws.
			try { return f(); }
			finally { System.Threading.Thread.CurrentThread.CurrentCulture = old; }
		}

		[Fact]
		public void LabelCalculation_CommaDecimalCulture_GivesAPointInTheSql()
		{
			// Under de-DE the input is written as 1,5; the SQL must carry 1.5 and wrap the
			// expression in ISNULL with 0.
			Assert.Equal("ISNULL(1.5*2,0) as [x]", InGerman(() => Designer_ConvertLabelCalc.CreateCalulation(EBis_Sections.None, "", "1,5*2", "x")));
		}

		[Fact]
		public void Avalara_Line_CommaDecimalCulture_WritesJsonNumbers()
		{
			string body = InGerman(() =>
			{
				var c = new Common("");
				c.BuildLine("", 10.5, 2.25);
				return c.GetPostString();
			});
			Assert.Contains("\"Qty\": 10.5,", body);
			// Amount is the last property, so it closes the object with CR LF and a brace.
			Assert.Contains("\"Amount\": 2.25\r\n}", body);
		}

		// Answers one request on 127.0.0.1 with the reply; the url field of c points there over https.
		static HttpListener ServeOnce(Common c, string reply, out string url)
		{
			// Binding to port 0 and then stopping picks a port that was free a moment ago for the
			// HttpListener.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			HttpListener server = new HttpListener();
			server.Prefixes.Add("http://127.0.0.1:" + port + "/");
			server.Start();
			// Only one BeginGetContext is posted, so the server answers a single request.
			server.BeginGetContext(delegate(IAsyncResult r)
			{
				HttpListenerContext ctx = server.EndGetContext(r);
				byte[] b = Encoding.ASCII.GetBytes(reply);
				ctx.Response.OutputStream.Write(b, 0, b.Length);
				ctx.Response.Close();
			}, null);
			// The listener takes plain http, while the url written into Common names https on the
			// same port.
			url = "https://127.0.0.1:" + port + "/1.0/tax/get";
			typeof(Common).GetField("url", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, url);
			return server;
		}

		[Fact]
		public void Avalara_SendRequest_NoHttps_LaterCallsKeepTheHttpsUrl()
		{
			var c = new Common("");
			string url;
			HttpListener server = ServeOnce(c, "{}", out url);
			// After the call the private url must still hold the https address set by ServeOnce.
			c.SendRequest(true, true);
			server.Stop();
			Assert.Equal(url, typeof(Common).GetField("url", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c));
		}

		[Fact]
		public void Avalara_SendRequest_ReturnsTheTaxResult()
		{
			var c = new Common("");
			string url;
			HttpListener server = ServeOnce(c, "{\"TotalTax\": 0.9}", out url);
			string result = c.SendRequest(true, true);
			server.Stop();
			// The reply body comes back unchanged as the result.
			Assert.Equal("{\"TotalTax\": 0.9}", result);
		}
	}
}
