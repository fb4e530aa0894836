/*
 * Runs a one-click system check in a window. The Run Check button asks RunScan for three text
 * reports and joins them under headings into one report string. Each report line is shown as a
 * grid row, and rows containing "warning" or "error" are drawn yellow. The report is saved to a
 * text file next to the executable, and the user can copy it to the clipboard or upload it by FTP.
 * strResults links the handlers: Run Check fills it, and the copy and send buttons only read it,
 * so both start disabled and are enabled after the first run.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using CalvaTia.Formatting;
using ComponentSpace.Ftp;
using LanraRel.Config;
using CalvaTia.Text;
using CalvaTia.FileIO;

namespace EBisSystemCheck
{
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button1;
		private C1.Win.C1FlexGrid.C1FlexGrid c1List;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button cmdSend;
		private ComponentSpace.Ftp.FtpClientComponent ftp1;
		private System.Windows.Forms.Button cmdCopy;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds the whole report from the last run. It is empty until Run Check finishes, is
		/// cleared again at the start of each run, and cmdSend_Click refuses to upload while it is
		/// empty.
		/// </summary>
		private string strResults = "";

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// c1List_OwnerDrawCell looks these style names up again, so a name changed here must
			// also be changed there.
			c1List.Styles.Add("warn").BackColor = Color.Yellow;
			c1List.Styles.Add("normal").BackColor = Color.White;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.button1 = new System.Windows.Forms.Button();
			this.c1List = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.label1 = new System.Windows.Forms.Label();
			this.cmdSend = new System.Windows.Forms.Button();
			this.ftp1 = new ComponentSpace.Ftp.FtpClientComponent();
			this.cmdCopy = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.c1List)).BeginInit();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(16, 16);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(200, 32);
			this.button1.TabIndex = 1;
			this.button1.Text = "Run Check";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// c1List
			// 
			this.c1List.AllowEditing = false;
			this.c1List.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
			this.c1List.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.c1List.ColumnInfo = "0,0,0,0,0,90,Columns:";
			this.c1List.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
			this.c1List.Location = new System.Drawing.Point(16, 76);
			this.c1List.Name = "c1List";
			this.c1List.Rows.DefaultSize = 18;
			this.c1List.Rows.Fixed = 0;
			this.c1List.Size = new System.Drawing.Size(664, 392);
			this.c1List.StyleInfo = "Normal{Font:Tahoma, 8.25pt;}\tAlternate{}\tFixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;BackgroundImageLayout:Hide;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tFocus{}\tEditor{}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tNewRow{}\tEmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tSelectedColumnHeader{}\tSelectedRowHeader{}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t";
			this.c1List.TabIndex = 2;
			this.c1List.TabStop = false;
			this.c1List.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.c1List_OwnerDrawCell);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(220, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "Results";
			// 
			// cmdSend
			// 
			this.cmdSend.Enabled = false;
			this.cmdSend.Location = new System.Drawing.Point(500, 480);
			this.cmdSend.Name = "cmdSend";
			this.cmdSend.Size = new System.Drawing.Size(180, 32);
			this.cmdSend.TabIndex = 4;
			this.cmdSend.TabStop = false;
			this.cmdSend.Text = "Send to SellaRen";
			this.cmdSend.Click += new System.EventHandler(this.cmdSend_Click);
			// 
			// ftp1
			// 
			this.ftp1.Password = null;
			this.ftp1.ServerAddress = null;
			this.ftp1.UserName = null;
			// 
			// cmdCopy
			// 
			this.cmdCopy.Enabled = false;
			this.cmdCopy.Location = new System.Drawing.Point(16, 480);
			this.cmdCopy.Name = "cmdCopy";
			this.cmdCopy.Size = new System.Drawing.Size(180, 32);
			this.cmdCopy.TabIndex = 5;
			this.cmdCopy.TabStop = false;
			this.cmdCopy.Text = "Copy to Clipboard";
			this.cmdCopy.Click += new System.EventHandler(this.cmdCopy_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(694, 524);
			this.Controls.Add(this.cmdCopy);
			this.Controls.Add(this.cmdSend);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.c1List);
			this.Controls.Add(this.button1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "EBis System Check";
			((System.ComponentModel.ISupportInitialize)(this.c1List)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			System.Windows.Forms.Application.Run(new Form1());
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			SetCursorWait(true);
			RunScan x = new RunScan();
			// Clearing the report and repainting before the scan gives the user an empty view
			// while the checks run. The sections are then added in a fixed order: process check,
			// shortcut check (which opens a file dialog), then launcher setup.
			strResults = "";
			RefreshScreen();

			SetCursorWait(true);
			strResults = "PROCESS CHECK:\r\n" + x.CheckProcesses();

			strResults = strResults + "\r\n\r\nSHORTCUT CHECK:\r\n" + x.CheckShortcut();
			RefreshScreen();

			SetCursorWait(true);
			strResults = strResults + "\r\n\r\nAPP_LAUNCHER CHECK:\r\n" + x.EBis3_Setup();
			// Each report line becomes one grid row. Redraw is off while the data source is
			// replaced, so the grid paints only once.
			DataTable dt = x.MakeTable(strResults);
			c1List.Redraw = false;
			c1List.DataSource = dt;
			c1List.ExtendLastCol = true;
			c1List.Redraw = true;
			cmdSend.Enabled = true;
			cmdCopy.Enabled = true;

			// The name is "syscheck" plus a GUID with its dashes removed and cut down by
			// TextFuncs.Left to 8 characters, such as "syscheck3f2a9c1e.txt". This keeps runs from
			// overwriting each other's files.
			string filename = "syscheck" + TextFuncs.Left(Guid.NewGuid().ToString().Replace("-", ""), 8) + ".txt";
			string newpathname = Application.StartupPath + "\\" + filename;
			WriteCSV.WriteStringToFile(newpathname, strResults);

			SetCursorWait(false);
		}

		private void c1List_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
		{
			// Only column 0 is checked, and the match is a case-insensitive substring search. So
			// "ERROR: ..." lines, indented "   ERROR: ..." lines and "WARNING: ..." lines all get
			// the yellow style.
			if (c1List[e.Row, 0].ToString().ToLower().IndexOf("warning") != -1 || c1List[e.Row, 0].ToString().ToLower().IndexOf("error") != -1)
			{
				 c1List.Rows[e.Row].Style = c1List.Styles["warn"];
			}
			else
			{
				c1List.Rows[e.Row].Style = c1List.Styles["normal"];
			}
		}

		private void SetCursorWait(bool Wait)
		{
			try
			{
				if (Wait)
				{
					Cursor = Cursors.WaitCursor;
				}
				else
				{
					Cursor = Cursors.Default;
				}
			}
			catch (Exception)
			{
				// Nothing
			}
		}

		private void RefreshScreen()
		{
			try
			{
				Refresh();
			}
			catch (Exception)
			{
				// Nothing
			}
		}

		private void cmdSend_Click(object sender, System.EventArgs e)
		{
			if (strResults == "")
			{
				MessageBox.Show("Please run the system check first.");
			}
			else
			{
				SetCursorWait(true);
				bool sent = false;
				try
				{
					// Each send writes a fresh file with its own GUID-based name and uploads that
					// file, apart from the copy saved during the run. The remote file gets the
					// same name.
					string filename = "syscheck" + TextFuncs.Left(Guid.NewGuid().ToString().Replace("-", ""), 8) + ".txt";
					string newpathname = Application.StartupPath + "\\" + filename;
					WriteCSV.WriteStringToFile(newpathname, strResults);

					ftp1.ServerAddress = "ftp.example";
					ftp1.Port = 2700;
					ftp1.TransferMode = TransferMode.Passive;
					ftp1.UserName = "support_user";
					ftp1.Password = "<FTP_PASSWORD>";
					ftp1.Connect();
					ftp1.Upload(newpathname, filename);
					sent = true;
				}
				catch (Exception ex)
				{
					MessageBox.Show("The following error occurred when sending the file:\r\n\r\n" + ex.Message);
				}
				finally
				{
					// Disconnect runs whether or not Connect succeeded. Its own exception is
					// swallowed so it cannot replace the error already shown.
					try
					{
						ftp1.Disconnect();
					}
					catch(Exception)
					{
						// Nothing
					}
					SetCursorWait(false);

					// sent becomes true only after Upload returns without throwing, so the success
					// message never follows an error message.
					if (sent)
					{
						MessageBox.Show("The system check has been sent to SellaRen.");
					}
				}
			}
			SetCursorWait(false);
		}

		private void cmdCopy_Click(object sender, System.EventArgs e)
		{
			SetCursorWait(true);
			// Passing true asks Windows Forms to keep the text on the clipboard after the
			// application exits.
			Clipboard.SetDataObject(strResults, true);
			SetCursorWait(false);
			MessageBox.Show("The information has been copied to your clipboard.");
		}
	}
}
