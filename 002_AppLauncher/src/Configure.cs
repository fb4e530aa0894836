/*
 * A settings form for the shared Settings object the caller passes in. On load the text box is
 * filled from ServerPath. Every later edit is written straight back into that object and marks the
 * form dirty. The Close button is the only way out, because the control box is hidden. It closes
 * only when the path is empty or holds the main executable, and it shows a restart notice if
 * anything changed. The Closed handler then writes the settings to disk. The Browse link and the
 * public-folder link both fill the text box, so their results go through the same TextChanged
 * path.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AppLauncher.Classes;

namespace AppLauncher
{
	/// <summary>
	/// Summary description for Configure.
	/// </summary>
	public class Configure : System.Windows.Forms.Form
	{
		#region constant variables

		private const string APP_NAME = "EBis 3";
		private const string FOLDER_NAME = APP_NAME;
		private const string FILE_NAME = "EBis3.exe";
		/// <summary>
		/// Help text shown by the "About this Field" link under the server path box.
		/// </summary>
		private const string HELP_SERVER = "This is the path for the Server's EBis3 folder is accessible over the network.\r\n\r\nFor example, if the latest files are on the computer \"Server\" in the C:\\Users\\Public\\Documents\\EBis3 folder,\r\n\r\nand your server is configured for public sharing\r\n(see: http://www.vendor.example/pdf/win78network.pdf)\r\n\r\nyou would enter on each client machine: \\\\SERVER\\Users\\Public\\Documents\\EBis3";
		private const string HELP_FILE = "This field should have the main application file name, such as \"" + FILE_NAME + "\".";
		private const string ON_CLOSE = "The changes will take effect the next time this application is started.";
		private const string LABEL_INFO = "This application will make sure your computer has the latest version of " + APP_NAME + ".\r\n\r\nBy specifying the location where the newest version is stored,\r\nthis application will make sure this computer has the newest version\r\nbefore starting the program."; 
		private const bool DISABLE_FILE_NAME_EDIT = true;

		#endregion
		
		private System.Windows.Forms.Label label2;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TextBox txtServerPath;
		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.Label lblServerLocation;
		private System.Windows.Forms.Label lblBrowse;
		private System.Windows.Forms.Label lblInfo;
		private Settings mySettings;
		/// <summary>
		/// Set by every server path edit made after loading. It only decides whether the restart
		/// notice appears, since the settings are saved on close either way.
		/// </summary>
		private bool bIsDirty = false;
		private System.Windows.Forms.Label lblUsingPublicFolder;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;

		/// <summary>
		/// The Settings reference is kept rather than copied, so edits made here are seen by the
		/// caller and are what SaveSettings writes.
		/// </summary>
		public Configure(Settings settings)
		{
			InitializeComponent();
			mySettings = settings;
			lblInfo.Text = LABEL_INFO;
		}
		#region dispose form
		protected override void Dispose(bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Configure));
			this.txtServerPath = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cmdClose = new System.Windows.Forms.Button();
			this.lblInfo = new System.Windows.Forms.Label();
			this.lblServerLocation = new System.Windows.Forms.Label();
			this.lblBrowse = new System.Windows.Forms.Label();
			this.lblUsingPublicFolder = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// txtServerPath
			// 
			this.txtServerPath.Location = new System.Drawing.Point(8, 116);
			this.txtServerPath.MaxLength = 500;
			this.txtServerPath.Name = "txtServerPath";
			this.txtServerPath.Size = new System.Drawing.Size(452, 21);
			this.txtServerPath.TabIndex = 4;
			this.txtServerPath.TextChanged += new System.EventHandler(this.txtServerPath_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 100);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(208, 16);
			this.label2.TabIndex = 6;
			this.label2.Text = "Location of " + FOLDER_NAME + " Files On Server";
			// 
			// cmdClose
			// 
			this.cmdClose.Location = new System.Drawing.Point(376, 223);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(84, 24);
			this.cmdClose.TabIndex = 7;
			this.cmdClose.Text = "&Close";
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// lblInfo
			// 
			this.lblInfo.Location = new System.Drawing.Point(8, 8);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(448, 88);
			this.lblInfo.TabIndex = 8;
			this.lblInfo.Text = "lblInfo";
			// 
			// lblServerLocation
			// 
			this.lblServerLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblServerLocation.ForeColor = System.Drawing.Color.Blue;
			this.lblServerLocation.Location = new System.Drawing.Point(376, 142);
			this.lblServerLocation.Name = "lblServerLocation";
			this.lblServerLocation.Size = new System.Drawing.Size(84, 16);
			this.lblServerLocation.TabIndex = 9;
			this.lblServerLocation.Text = "About this Field";
			this.lblServerLocation.Click += new System.EventHandler(this.lblServerLocation_Click);
			// 
			// lblBrowse
			// 
			this.lblBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblBrowse.ForeColor = System.Drawing.Color.Blue;
			this.lblBrowse.Location = new System.Drawing.Point(260, 142);
			this.lblBrowse.Name = "lblBrowse";
			this.lblBrowse.Size = new System.Drawing.Size(104, 16);
			this.lblBrowse.TabIndex = 10;
			this.lblBrowse.Text = "Browse for Location";
			this.lblBrowse.Click += new System.EventHandler(this.lblBrowse_Click);
			// 
			// lblUsingPublicFolder
			// 
			this.lblUsingPublicFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblUsingPublicFolder.ForeColor = System.Drawing.Color.Blue;
			this.lblUsingPublicFolder.Location = new System.Drawing.Point(8, 142);
			this.lblUsingPublicFolder.Name = "lblUsingPublicFolder";
			this.lblUsingPublicFolder.Size = new System.Drawing.Size(165, 16);
			this.lblUsingPublicFolder.TabIndex = 11;
			this.lblUsingPublicFolder.Text = "Using Public Folder on Server";
			this.lblUsingPublicFolder.Click += new System.EventHandler(this.lblUsingPublicFolder_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 170);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(208, 16);
			this.label1.TabIndex = 12;
			this.label1.Text = "Examples:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 189);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(208, 16);
			this.label3.TabIndex = 13;
			this.label3.Text = "\\\\SERVER\\Users\\Public\\Documents\\EBis3";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 209);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(208, 16);
			this.label4.TabIndex = 14;
			this.label4.Text = "\\\\SERVER\\EBis3";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 229);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(64, 16);
			this.label5.TabIndex = 15;
			this.label5.Text = "y:\\";
			// 
			// Configure
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(472, 259);
			this.ControlBox = false;
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblUsingPublicFolder);
			this.Controls.Add(this.lblBrowse);
			this.Controls.Add(this.lblServerLocation);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.txtServerPath);
			this.Controls.Add(this.label2);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Configure";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "EBis 3 Application Launcher Settings";
			this.Load += new System.EventHandler(this.Configure_Load);
			this.Closed += new System.EventHandler(this.Configure_Closed);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#region form loading...
		private void Configure_Load(object sender, System.EventArgs e)
		{
			LoadInfo();
		}
		private void LoadInfo()
		{
			txtServerPath.Text = mySettings.ServerPath;
			// Filling the box above fires TextChanged, which sets the flag. Resetting it here
			// keeps the loaded value from counting as a user change.
			bIsDirty = false;
		}
		#endregion
		#region dirty handler
		private void txtAppName_TextChanged(object sender, System.EventArgs e)
		{
			bIsDirty = true;
		}
		
		private void txtServerPath_TextChanged(object sender, System.EventArgs e)
		{
			// The value goes into Settings on each keystroke, not on close. A rejected path
			// therefore still sits in memory until the user corrects it.
			mySettings.ServerPath = txtServerPath.Text;
			bIsDirty = true;
		}
		#endregion

		#region validate
		/// <summary>
		/// An empty path is accepted without checks, which leaves the launcher unconfigured. Any
		/// other path must contain the executable directly. For example, "\\\\SERVER\\EBis3" is
		/// checked as "\\\\SERVER\\EBis3\\EBis3.exe". On failure, or on any exception during the
		/// check, a message is shown and the text is selected for retyping.
		/// </summary>
		private bool ValidateInfo()
		{
			bool retVal = true;
			if(txtServerPath.Text == "")//no more checking
			{
				retVal = true;
			}
			else
			{
				try
				{
					if( !System.IO.File.Exists(txtServerPath.Text + "\\EBis3.exe") )
					{
						retVal = false;
						System.Windows.Forms.MessageBox.Show("The EBis application (EBis3.exe) could not be found in the path you specified (" + txtServerPath.Text + ").\r\n\r\nPlease check the path and try again.");
						txtServerPath.Focus();
						txtServerPath.SelectAll();
					}
				}
				catch (Exception ex)
				{
					retVal = false;
					System.Windows.Forms.MessageBox.Show("The following error occurred when checking for the file \"" + txtServerPath.Text + "\\EBis3.exe\r\n\r\n" + ex.Message);
					txtServerPath.Focus();
					txtServerPath.SelectAll();
				}
			}
			return retVal;
		}
		#endregion

		/// <summary>
		/// Runs after Close() in the Close button handler and persists whatever Settings holds at
		/// that moment.
		/// </summary>
		private void Configure_Closed(object sender, System.EventArgs e)
		{
			//on closed, save everything to disk
			mySettings.SaveSettings();
		}

		/// <summary>
		/// The form stays open while validation fails, so the user must fix or clear the path
		/// before leaving.
		/// </summary>
		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			if(ValidateInfo() == true)
			{
				if(bIsDirty == true)
				{
					System.Windows.Forms.MessageBox.Show(ON_CLOSE,
						"",
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Asterisk);
				}
				Close();
			}			
		}
		
		private void lblServerLocation_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.MessageBox.Show(HELP_SERVER, 
				"",
				System.Windows.Forms.MessageBoxButtons.OK,
				System.Windows.Forms.MessageBoxIcon.Asterisk);
		}
		private void lblFileName_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.MessageBox.Show(HELP_FILE, 
				"",
				System.Windows.Forms.MessageBoxButtons.OK,
				System.Windows.Forms.MessageBoxIcon.Asterisk);
		}
		
		private void lblBrowse_Click(object sender, System.EventArgs e)
		{
			Browse();
		}
		
		/// <summary>
		/// A new dialog starts with an empty SelectedPath, so cancelling leaves the box unchanged.
		/// A chosen folder replaces the text and raises TextChanged, which updates Settings.
		/// </summary>
		private void Browse()
		{
			FolderBrowserDialog myFolderBrowser = new FolderBrowserDialog();
			myFolderBrowser.Description = "Select the location where the newest files for EBis 3 are located.";
			myFolderBrowser.ShowNewFolderButton = false;
			myFolderBrowser.ShowDialog();
			if(myFolderBrowser.SelectedPath != "")
			{
				txtServerPath.Text = myFolderBrowser.SelectedPath;
			}
		}

		/// <summary>
		/// Only a non-empty PATH_ON_SUCCESS replaces the box text. The helper form is disposed
		/// after its result has been read.
		/// </summary>
		private void lblUsingPublicFolder_Click(object sender, EventArgs e)
		{
			UsingPublicFolder frm = new UsingPublicFolder();
			frm.ShowDialog();
			if (frm.PATH_ON_SUCCESS != "")
			{
				this.txtServerPath.Text = frm.PATH_ON_SUCCESS;
			}
			frm.Dispose();
			frm = null;
		}
	}
}
