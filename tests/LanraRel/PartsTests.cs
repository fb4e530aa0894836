using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using LanraRel.Records.Import;
using LanraRel.Records.MasterParts;
using LanraRel.Records.MasterParts.Obbero;
using Xunit;
using ShippingNoticeV2 = LanraRel.Records.MasterParts.Obbero.v2.ShippingNotice;

namespace Tests.LanraRelRecords
{
	public class PartsTests
	{
		// The parts import takes the full 64 columns or any file of 59 and more; fewer is refused.
		[Theory]
		[InlineData(59, true)]
		[InlineData(58, false)]
		public void PartsImport_ChecksColumnCount(int columns, bool valid)
		{
			string path = Path.GetTempFileName();
			string[] cells = new string[columns];
			for (int i = 0; i < columns; i++) cells[i] = "c" + i;
			File.WriteAllText(path, string.Join(",", cells) + "\r\nP1,desc\r\n");
			try
			{
				Assert.Equal(valid, Import_MParts.FileLooksValid(path));
			}
			finally
			{
				File.Delete(path);
			}
		}

		// Ampersands are escaped first, so the entities written for the other characters stay intact.
		[Fact]
		public void FixXML_EscapesEachCharacterOnce()
		{
			Assert.Equal("A&amp;B &lt;1&gt; &quot;x&quot; &apos;y&apos;", Common.FixXML("A&B <1> \"x\" 'y'"));
		}

		[Theory]
		[InlineData("ABC=12=X", "ABC")]
		[InlineData("ABC", "ABC")]
		public void BasePartNumber_CutsAtFirstEquals(string pn, string expected)
		{
			Assert.Equal(expected, Common.GetBasePartNumber(pn));
		}

		// Serial numbers offered for a condition are those owned by STOCK plus the ones the caller's
		// clause allows; a condition with an apostrophe still filters.
		[Fact]
		public void SerialsForCondition_StockAndGivenOwnerOnly()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("serial", typeof(string));
			dt.Columns.Add("Condition", typeof(string));
			dt.Columns.Add("cust_id", typeof(string));
			dt.Rows.Add("S1", "New", "STOCK");
			dt.Rows.Add("S2", "New", "SMITH");
			dt.Rows.Add("S3", "New", "JONES");
			dt.Rows.Add("S4", "O'haul", "STOCK");
			dt.Rows.Add("S5", "Used", "STOCK");

			DataView dv = StockInfo.ShowSerialsForCondition(dt, "New", "cust_id = 'SMITH'");
			Assert.Equal(2, dv.Count);
			Assert.Equal("S1", dv[0]["serial"]);
			Assert.Equal("S2", dv[1]["serial"]);

			dv = StockInfo.ShowSerialsForCondition(dt, "O'haul", "cust_id = 'NOBODY'");
			Assert.Equal(1, dv.Count);
			Assert.Equal("S4", dv[0]["serial"]);
		}

		// A delete that fails in the database (here: no server answers) reaches the caller.
		[Fact]
		public void AlternatePartRemove_DatabaseFailureIsReported()
		{
			Assert.ThrowsAny<Exception>(() => AlternateParts.RemovePart(
				"Data Source=127.0.0.1,1;Initial Catalog=EBis3;User ID=sa;Password=;Connect Timeout=1;", "ALT-1"));
		}

		// Location details in an inquiry reply are tagged with the part whose ID they follow.
		[Fact]
		public void ItemInquiryReply_DetailsTaggedWithTheirOwnPart()
		{
			string part = "<Line><Item><Id><cac:ID>{0}</cac:ID></Id></Item>"
				+ "<Loc><cbc:Quantity>{1}</cbc:Quantity><cbc:Location>{2}</cbc:Location></Loc></Line>";
			string xml = "<PricingAndAvailabilityResponse xmlns:cac=\"urn:cac\" xmlns:cbc=\"urn:cbc\">"
				+ string.Format(part, "P1", 2, "EAST") + string.Format(part, "P2", 3, "WEST")
				+ "</PricingAndAvailabilityResponse>";
			ItemInquiry inquiry = new ItemInquiry();
			typeof(ItemInquiry).GetField("OriginalListOfParts", BindingFlags.NonPublic | BindingFlags.Instance)
				.SetValue(inquiry, new string[] { "P1", "P2" });
			DataSet ds = (DataSet)typeof(ItemInquiry).GetMethod("ProcessResults", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(inquiry, new object[] { xml });

			DataTable details = ds.Tables["Individual"];
			Assert.Equal(2, details.Rows.Count);
			Assert.Equal("P1", details.Rows[0]["part_number"]);
			Assert.Equal("EAST", details.Rows[0]["location"]);
			Assert.Equal("P2", details.Rows[1]["part_number"]);
			Assert.Equal("WEST", details.Rows[1]["location"]);
		}

		// Order status numbers are read as the reply writes them, with a point, whatever the
		// machine's culture.
		[Fact]
		public void OrderInquiryReply_NumbersReadWithPointUnderCommaCulture()
		{
			string xml = "<OrderResponse xmlns:cac=\"urn:cac\" xmlns:cbc=\"urn:cbc\"><Line><Item>"
				+ "<cbc:Quantity>1.5</cbc:Quantity><Price><cbc:PriceAmount>12.25</cbc:PriceAmount>"
				+ "<cac:SellersItemIdentification><cac:ID>P1</cac:ID></cac:SellersItemIdentification>"
				+ "</Price></Item></Line></OrderResponse>";
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				DataTable lines = new OrderInquiry().ProcessResults(xml).Tables["LineItems"];
				Assert.Equal(1.5, lines.Rows[0]["qty"]);
				Assert.Equal(12.25, lines.Rows[0]["price_ea"]);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		// The order carries its notes, and a ship-to street holding the word STATE is sent as entered.
		[Fact]
		public void OrderMessage_CarriesNotesAndShipToAsEntered()
		{
			string xml = (string)typeof(Order).GetMethod("Order_Create_MainXML", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(new Order(), new object[] { "A1", "Shop", "C1", "PO1", "CALL & CONFIRM", "UP", "Shop", "1 STATE ST", "Town", "tx", "75001" });
			Assert.Contains("<cbc:Note>CALL &amp; CONFIRM</cbc:Note>", xml);
			Assert.Contains("<cbc:StreetName>1 STATE ST</cbc:StreetName>", xml);
			Assert.Contains("<cac:CountrySubentityCode>TX</cac:CountrySubentityCode>", xml);
		}

		// A ship notice's order reference fills the Obbero order number as well as the invoice
		// number, in both reply formats (one reply here that both parsers read).
		[Theory]
		[InlineData("ProcessResults_New")]
		[InlineData("ProcessResults_Current")]
		public void ShippingNoticeReply_FillsOrderNumber(string parser)
		{
			string xml = "<DespatchAdviceResponse><ns1:DespatchAdvice xmlns:ns1=\"urn:x\" xmlns:ns=\"urn:y\"><ns:ID>A1</ns:ID>"
				+ "<ns:OrderReference><ns:BuyersID>PO1</ns:BuyersID><ns:SellersID>S99</ns:SellersID></ns:OrderReference>"
				+ "<ns:DespatchLine><ns:DeliveredQuantity>1</ns:DeliveredQuantity></ns:DespatchLine></ns1:DespatchAdvice></DespatchAdviceResponse>";
			Type t = typeof(ShippingNoticeV2);
			DataSet ds = (DataSet)t.GetMethod(parser, BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(Activator.CreateInstance(t), new object[] { xml });

			DataRow row = ds.Tables["Overview"].Rows[0];
			Assert.Equal("S99", row["invoice_number"]);
			Assert.Equal("S99", row["obbero_order_num"]);
		}
	}
}
