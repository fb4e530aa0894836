/*
 * A dialog that turns a typed server name into a path to the fixed public documents folder on that
 * server. The path is accepted only when ValidatePath returns "OK". After the dialog closes, the
 * caller reads PATH_ON_SUCCESS.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AppLauncher
{
	/// <summary>
	/// Builds the server path from the server's name when the EBis3 files are in the server's
	/// public documents folder (\\SERVER\Users\Public\Documents\EBis3), and checks it with
	/// ValidatePath. PATH_ON_SUCCESS holds the path when it was accepted, else "".
	/// </summary>
	public class UsingPublicFolder : System.Windows.Forms.Form
	{
		private const string PUBLIC_FOLDER = "\\Users\\Public\\Documents\\EBis3";

		public string PATH_ON_SUCCESS = "";

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtServerName;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;

		public UsingPublicFolder()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtServerName = new System.Windows.Forms.TextBox();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(360, 16);
			this.label1.Text = "Name of the server computer:";
			// 
			// txtServerName
			// 
			this.txtServerName.Location = new System.Drawing.Point(8, 28);
			this.txtServerName.Name = "txtServerName";
			this.txtServerName.Size = new System.Drawing.Size(360, 21);
			this.txtServerName.TabIndex = 0;
			// 
			// cmdOK
			// 
			this.cmdOK.Location = new System.Drawing.Point(194, 60);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(84, 24);
			this.cmdOK.TabIndex = 1;
			this.cmdOK.Text = "&OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Location = new System.Drawing.Point(284, 60);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(84, 24);
			this.cmdCancel.TabIndex = 2;
			this.cmdCancel.Text = "&Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// UsingPublicFolder
			// 
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(376, 94);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.txtServerName);
			this.Controls.Add(this.label1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UsingPublicFolder";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Using Public Folder on Server";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			// Example: " \\srv1 " is trimmed and its leading backslashes removed, giving "srv1".
			// The code then prefixes exactly two backslashes and appends the folder.
			string strPath = "\\\\" + txtServerName.Text.Trim().TrimStart('\\') + PUBLIC_FOLDER;
			string strRes = ValidatePath.ValidateFilePath(strPath);
			// Any other result is shown as the message, and the dialog stays open for a new name.
			if (strRes != "OK")
			{
				System.Windows.Forms.MessageBox.Show(strRes);
				txtServerName.Focus();
				return;
			}
			PATH_ON_SUCCESS = strPath;
			Close();
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			// Cleared so that the caller sees "" after a cancel.
			PATH_ON_SUCCESS = "";
			Close();
		}
	}
}
