using System;
using System.IO;
using System.Net;

namespace CalvaTia.Web
{
	// Setup the delegate functions.  Allows you to write your own code
	// in the place where you instantiate this object to get access to these
	// events.  Used in this example to create an event.
	public delegate void UpdateStatusBytes(long bytesDownloaded, long totalBytes);
	public delegate void UpdateStatusMegs(int megBytesDownloaded, int totalMegBytes);
	public delegate void UpdateStatusKB(int kiloBytesDownloaded, int totalKBytes);
	public delegate void FinishedDownload(string fullPathPlusFileName);
	public delegate void StartedDownload();

	/// <summary>
	/// Class to download a file and fire several OPTIONAL events (delegates) which allow you to update things like status bars.
	/// </summary>
	public class DownloadFile
	{
		/// <summary>Optional Event which fires as the page downloads and provides feedback on how far the download has progressed.</summary>
		public event UpdateStatusBytes Update_StatusBytes;
		/// <summary>Optional Event which fires as the page downloads and provides feedback on how far the download has progressed.</summary>
		public event UpdateStatusMegs Update_StatusMegs;
		/// <summary>Optional Event which fires as the page downloads and provides feedback on how far the download has progressed.</summary>
		public event UpdateStatusKB Update_StatusKB;
		/// <summary>Optional Event fired when the download is complete, the function will return the saved filename.</summary>
		public event FinishedDownload Finished_Download;
		/// <summary>Optional Event fired when the download is started.</summary>
		public event StartedDownload Started_Download;

		/// <summary>The full file path for the file location</summary>
		public string FileURL = "";
		/// <summary>The full path to the local directory to save the file in.</summary>
		public string PathToDownloadTo = "";

		/// <summary>Constructor</summary>
		public DownloadFile()
		{}

		/// <summary>Downloads the file, you must specify where from with the FileURL variable and where to with the PathToDownloadTo variable.</summary>
		public void Download()
		{
			Download("", "");
		}

		/// <summary>Downloads the file into the folder SubFolder under PathToDownloadTo (blank: PathToDownloadTo itself), saved as SaveAsFileName (blank: the file's name in FileURL).</summary>
		public void Download(string SubFolder, string SaveAsFileName)
		{
			// Both fields must be set before calling; empty strings throw before any file is
			// created.
			if (FileURL == "" || PathToDownloadTo == "")
			{
				throw new ApplicationException("invalid information, set FileURL and PathToDownloadTo and try again.");
			}

			// The request object for the file download HTTP request
			WebRequest webRequest;

			// The buffer for storing the file data
			byte[] downBuffer = new byte[1000];

			// The count of the number of bytes for a file
			long byteTotals = 0;

			// The total number of bytes downloaded for the file
			int bytesRead = 0;

			// The number of bytes read from the last read op
			int bytesLastRead = 0;

			// Get the filename so we can create the file locally
			string theFileName = PathToDownloadTo + "\\" + SubFolder + "\\" + (SaveAsFileName != "" ? SaveAsFileName : CalvaTia.Text.TextFuncs.FileName_FromFullWebAddress(FileURL));
			// Longer runs are collapsed before shorter ones so slashes from the join and the path
			// both shrink to one.
			theFileName = theFileName.Replace(@"\\\\", @"\");
			theFileName = theFileName.Replace(@"\\\", @"\");
			theFileName = theFileName.Replace(@"\\", @"\");
			// A network share path keeps its leading double backslash.
			if (PathToDownloadTo.StartsWith(@"\\"))
			{
				theFileName = @"\" + theFileName;
			}

			bool flipped = false;

			// Create the local file for writing, because we need a stream
			// to write to for copying the resource
			if (!Directory.Exists(Path.GetDirectoryName(theFileName)))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(theFileName));
			}

			// FileMode.Create overwrites an existing local file with the same name.
			FileStream fileWriter = new FileStream(theFileName,FileMode.Create);

			// Specify the file uri.  We'll read from here and write
			// the data out to our local disk
			webRequest = System.Net.WebRequest.Create(FileURL);

			// Invoke the web request to retrieve the specified resource or file
			try
			{
				// Prime the read loop
				bytesLastRead = 1;

				// Get total bytes
				byteTotals = webRequest.GetResponse().ContentLength;

				// Read data from the file while it is still being downloaded
				while (bytesLastRead != 0)
				{
					if (flipped == false)
					{
						flipped = true;
						try
						{
							// Fires once, on the first pass; with no subscriber Invoke throws and
							// the error is swallowed.
							Started_Download.Invoke();
						}
						catch (Exception ex) {}
					}

					// Find out how much data is downloaded to memory
					bytesLastRead = webRequest.GetResponse().GetResponseStream().Read(downBuffer, 0, 1000);

					// Tell the FILE stream to start writing the 'downBuffer' out to disk
					// by the number we just read from the server
					fileWriter.Write(downBuffer, 0, bytesLastRead);

					// Add to the total amount of bytes we have written to disk
					bytesRead = bytesRead + bytesLastRead;

					// Fire the status events
					FireUpdate_StatusBytes(bytesRead, byteTotals);
					FireUpdate_StatusKB(bytesRead, byteTotals);
					FireUpdate_StatusMegs(bytesRead, byteTotals);
				}

				// Close the file stream
				fileWriter.Close();
				fileWriter = null;

				// Change the modified date on the new file back the way it was on the server
				string lastModified = webRequest.GetResponse().Headers["Last-Modified"];
				if (!String.IsNullOrEmpty(lastModified))
				{
					File.SetLastWriteTime(theFileName, Convert.ToDateTime(lastModified));
				}

				// Fire the finish event
				try
				{
					Finished_Download.Invoke(theFileName);
				}
				catch (Exception ex) {}
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message,ex.InnerException);
			}
			finally
			{
				// Always close the output stream
				if (fileWriter != null)
				{
					fileWriter.Flush();
					fileWriter.Close();
					fileWriter = null;
				}

				// Runs even on failure and may call the server again if no response was fetched
				// yet.
				webRequest.GetResponse().Close();
			}
		}


		#region Private Functions that fire events.

		/// <summary>Event that is fired which provides feedback on how far the download has progressed.</summary>
		private void FireUpdate_StatusBytes(long bytesDownloaded, long totalBytes)
		{
			try
			{
				Update_StatusBytes.Invoke(bytesDownloaded, totalBytes);
			}
			catch (Exception ex) {}
		}

		/// <summary>Event that is fired which provides feedback on how far the download has progressed.</summary>
		private void FireUpdate_StatusMegs(long bytesDownloaded, long totalBytes)
		{
			// Whole megabytes, rounded down: 3,500,000 bytes reports 3.
			int tempDown = (int)(bytesDownloaded/1048576);
			int tempTotal = (int)(totalBytes/1048576);

			try
			{
				Update_StatusMegs.Invoke(tempDown, tempTotal);
			}
			catch (Exception ex) {}
		}

		/// <summary>Event that is fired which provides feedback on how far the download has progressed.</summary>
		private void FireUpdate_StatusKB(long bytesDownloaded, long totalBytes)
		{
			// The cast applies before the division, so sizes past about 2 GB overflow: 5,000 bytes
			// reports 4 KB.
			int tempDown = (int)bytesDownloaded/1024;
			int tempTotal = (int)totalBytes/1024;

			try
			{
				Update_StatusKB.Invoke(tempDown, tempTotal);
			}
			catch (Exception ex) {}
		}

		#endregion
	}
}
