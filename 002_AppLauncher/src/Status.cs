/*
 * The launcher's main form. The constructor loads Settings, forces the settings form when no
 * server location is set, and starts a one-second timer. The timer's first two ticks show a
 * countdown. The third tick starts a sync of files from the server into the startup folder. When
 * the sync raises its launch event, the application is started from that folder and this form
 * closes. Timer and sync callbacks change the UI only through the *_Threadsafe wrappers, which
 * marshal the change to the UI thread with Invoke. Opening the settings form ends the run once it
 * is dismissed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AppLauncher.Classes;
using System.Timers;

namespace AppLauncher
{
	public class Status : System.Windows.Forms.Form
	{
		
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// bStoppedTimer is set by StopTimer so later ticks return early. bForceCopy is passed to
		/// StartSync.
		/// </summary>
		private bool bInConfig=false, bForceCopy=false, bShowSettings=false, bInStartup=true, bStoppedTimer=false;
		private Configure myFrm_Config;
		private System.Timers.Timer myTimer;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonSetup;
		private Settings mySettings;
		private System.Windows.Forms.Button cmd_ForceCopy;
		/// <summary>
		/// Counts timer ticks. The third tick starts the comparison.
		/// </summary>
		private int timerCount=0;
		private bool bLog = false;
		private string log_Path = "";

		public Status(bool ShowSettings, bool Log)
		{
			InitializeComponent();
		
			this.Text = "EBis 3 - Starting Application (v3573)";

			bShowSettings = ShowSettings;
			bLog = Log;

			// With logging on, each run writes to its own file in the C: root, named with the
			// first 15 hex digits of a new GUID. Otherwise an empty path is passed on to
			// StartSync.
			if (bLog == true)
				log_Path = "c:\\applaunch_log_" + System.Guid.NewGuid().ToString().Replace("-", "").Substring(0, 15) + ".txt";
			else
				log_Path = "";

			mySettings = new Settings();

			// Get_ServerFileLocation returns an empty string when ServerPath is empty or the
			// lookup throws, so an unconfigured launcher opens settings instead of syncing.
			if (mySettings.Get_ServerFileLocation == "")
				bShowSettings = true;

			// System.Timers.Timer raises Elapsed on a thread-pool thread, which is why the
			// handlers below reach the form through Invoke.
			myTimer = new System.Timers.Timer(1000);
			myTimer.Elapsed +=new ElapsedEventHandler(myTimer_Elapsed);

			bInStartup = true;
			lblStatus.Text = "Press wait for EBis to start or press the \"Setup\" button.";
			myTimer.Start();
		}

		/// <summary>
		/// Trace: the first tick sets the count to 1 and shows 2 seconds remaining, the second
		/// shows 1, and the third (count 3, above 2) calls StartCompare. A tick already queued when
		/// the timer stops sees bStoppedTimer and returns.
		/// </summary>
		private void myTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			if (bShowSettings == true)
				StartConfig();
			else if(bStoppedTimer == true)
				return;
		
			timerCount++;
			if (timerCount > 2)
				StartCompare();//kick off comparison
			else 
			   AddToStatus_Threadsafe();
		}

		private delegate void GeneralDelegate();
		private delegate void GeneralDelegateString(string text);

		private void AddToStatus_Threadsafe()
		{
			GeneralDelegate upd = new GeneralDelegate(AddToStatus_Actual);
			this.Invoke(upd);
		}
		private void AddToStatus_Actual()
		{
			// The remaining time is 3 minus the tick count, matching the tick that starts the
			// sync.
			lblStatus.Text = "Press wait for EBis to start or press the \"Setup\" button: " + (3 - timerCount).ToString() + " seconds remain.";
		}

		/// <summary>
		/// Invoke blocks the calling thread until the UI thread has set the text.
		/// </summary>
		private void SetStatus_Threadsafe(string text)
		{
			GeneralDelegateString upd = new GeneralDelegateString(SetStatus_Actual);
			object[] parameters = new object[1] {text};
			this.Invoke(upd, parameters);
		}
		private void SetStatus_Actual(string text)
		{
			lblStatus.Text = text;
		}

		private void SetStatusERROR_Threadsafe(string text)
		{
			GeneralDelegateString upd = new GeneralDelegateString(SetStatusERROR_Actual);
			object[] parameters = new object[1] {text};
			this.Invoke(upd, parameters);
		}
		/// <summary>
		/// Switches the status to an error display in red and disables force copy. Setup was
		/// already disabled when the sync began, so the message stays on screen.
		/// </summary>
		private void SetStatusERROR_Actual(string text)
		{
			lblStatus.Text = text;
			lblStatus.ForeColor = Color.Red;
			cmd_ForceCopy.Enabled = false;
		}

		private void DisableButtons_Threadsafe()
		{
			GeneralDelegate upd = new GeneralDelegate(DisableButtons_Actual);
			this.Invoke(upd);
		}
		private void DisableButtons_Actual()
		{
			cmd_ForceCopy.Enabled = false;
			buttonSetup.Enabled = false;
		}

		/// <summary>
		/// The timer is stopped first so no sync starts while settings are open. The null check
		/// keeps a second settings form from opening. The form is modal, and when it returns this
		/// form closes, which ends Application.Run.
		/// </summary>
		private void StartConfig()
		{
			StopTimer();
			if (myFrm_Config == null)
			{
				DisableButtons_Threadsafe();
				SetStatus_Threadsafe("");
				myFrm_Config = new Configure(mySettings);
				myFrm_Config.Closed+=new EventHandler(myFrm_Config_Closed);
				this.Hide(); 
				myFrm_Config.ShowDialog();
				Close();
			}
		}

		/// <summary>
		/// The event handlers are attached before StartSync so its status and launch events reach
		/// this form. Exception messages containing "another process" are treated as a file being
		/// in use. Any other message is shown as a general copy error.
		/// </summary>
		private void StartCompare()
		{
			StopTimer();
			DisableButtons_Threadsafe();
            
			SetStatus_Threadsafe("Verifying application files are the newest... please wait...");
			SyncFiles mySync = new SyncFiles(mySettings, System.Windows.Forms.Application.StartupPath);
			mySync.Launch_Application +=new Classes.GeneralEvent(sync_Launch_Application);
			mySync.Update_Syncing_Status+=new Classes.GeneralString(sync_Update_Syncing_Status);
			try
			{
				// bForceCopy == true....then copy everything, not just the one that was updated
				//this is true only if wanting to force the copy
				mySync.StartSync(bForceCopy, log_Path);
			}
			catch(Exception ex)
			{
				if(ex.Message.IndexOf("another process") != (-1))
				{
					SetStatusERROR_Threadsafe("The following could not be copied because it is currently in use.  Please make sure EBis is closed and try again.  If problems persist, please restart your computer.\r\n\r\nAdditional Info: " + ex.Message);
				}
				else
				{
					SetStatusERROR_Threadsafe("The following error occurred when copying the EBis files to your local machine:\r\n\r" + ex.Message);
				}
			}
		}
		private void sync_Update_Syncing_Status(string val)
		{
			SetStatus_Threadsafe("Updating File: " + val);
			lblStatus.Refresh();
		}
		/// <summary>
		/// The program is started from the startup folder, not the server. The status update and
		/// the Close call have their own catches, so a failure in either is not reported as a
		/// launch error.
		/// </summary>
		private void sync_Launch_Application()
		{
			try
			{
				SetStatus_Threadsafe("Starting Application");
				// FileName is started from the application directory, where the sync copied the
				// files.
				System.Diagnostics.Process.Start(System.Windows.Forms.Application.StartupPath + "\\" + mySettings.FileName);
				try
				{
					SetStatus_Threadsafe("Closing This Application and Starting EBis 3, Please Wait...");
				}
				catch (Exception)
				{}
				try
				{
					GeneralDelegate onClose = new GeneralDelegate(Close);
					this.Invoke(onClose);
				}
				catch (Exception)
				{}
			}
			catch (Exception ex)
			{
				SetStatus_Threadsafe("An error occurred in starting the application:" + ex.Message);
			}
		}

		#region Windows Form Designer generated code
		protected override void Dispose(bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lblStatus = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buttonSetup = new System.Windows.Forms.Button();
			this.cmd_ForceCopy = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(13, 41);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(455, 71);
			this.lblStatus.TabIndex = 2;
			this.lblStatus.Text = "Please Press Setup or Wait Until The Process Starts";
			this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblStatus.Click += new System.EventHandler(this.lblStatus_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(441, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "This checks to make sure your local computer has the latest copy of EBis from you" +
				"r server.";
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(13, 31);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(457, 2);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			// 
			// buttonSetup
			// 
			this.buttonSetup.Location = new System.Drawing.Point(12, 122);
			this.buttonSetup.Name = "buttonSetup";
			this.buttonSetup.Size = new System.Drawing.Size(457, 30);
			this.buttonSetup.TabIndex = 6;
			this.buttonSetup.Text = "Setup";
			this.buttonSetup.UseVisualStyleBackColor = true;
			this.buttonSetup.Click += new System.EventHandler(this.buttonSetup_Click);
			// 
			// cmd_ForceCopy
			// 
			this.cmd_ForceCopy.Location = new System.Drawing.Point(12, 158);
			this.cmd_ForceCopy.Name = "cmd_ForceCopy";
			this.cmd_ForceCopy.Size = new System.Drawing.Size(457, 30);
			this.cmd_ForceCopy.TabIndex = 7;
			this.cmd_ForceCopy.Text = "Force Copy Files from Server (Advanced)";
			this.cmd_ForceCopy.UseVisualStyleBackColor = true;
			this.cmd_ForceCopy.Click += new System.EventHandler(this.cmd_ForceCopy_Click);
			// 
			// Status
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(480, 202);
			this.Controls.Add(this.cmd_ForceCopy);
			this.Controls.Add(this.buttonSetup);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblStatus);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Status";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Starting Application";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void Form1_Load(object sender, System.EventArgs e)
		{
			if(bShowSettings == true)
				StartConfig();
		}

		/// <summary>
		/// Clearing the reference lets StartConfig open the settings form again.
		/// </summary>
		private void myFrm_Config_Closed(object sender, EventArgs e)
		{
			myFrm_Config = null;
		}

		private void buttonSetup_Click(object sender, System.EventArgs e)
		{
			StartConfig();
		}

		/// <summary>
		/// The flag is set before stopping, because an Elapsed event already dispatched can still
		/// run. Nulling the timer makes repeat calls do nothing.
		/// </summary>
		private void StopTimer()
		{
			bStoppedTimer = true;
			if(myTimer != null)
			{
				myTimer.Stop();
				myTimer = null;
			}
		}

		/// <summary>
		/// Starts the sync at once on the UI thread, without the countdown, and with bForceCopy set
		/// for StartSync.
		/// </summary>
		private void cmd_ForceCopy_Click(object sender, EventArgs e)
		{
			bForceCopy = true;
			StartCompare();
		}

		/// <summary>
		/// Shows the full status text in a message box, for messages longer than the label can
		/// show.
		/// </summary>
		private void lblStatus_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.MessageBox.Show(this.lblStatus.Text);
		}
	}
}
