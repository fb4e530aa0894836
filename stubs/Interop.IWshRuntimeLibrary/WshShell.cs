// Stand-in for Interop.IWshRuntimeLibrary.dll, the COM interop of the Windows Script Host Object Model
// (wshom.ocx), which exists only on Windows. Only the members EBisSystemCheck's RunScan uses:
// WshShellClass.CreateShortcut opens a shortcut, whose TargetPath is read out of the .lnk file itself
// (the Shell Link binary format: header, LinkTargetIDList, LinkInfo's local base path and path suffix).
// A path that is no file gives an empty shortcut, as with the real object.
using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
	public interface WshShell
	{
		object CreateShortcut(string PathLink);
	}

	public interface IWshShortcut
	{
		string TargetPath { get; }
	}

	public class WshShellClass : WshShell
	{
		public object CreateShortcut(string PathLink)
		{
			return new WshShortcut(PathLink);
		}
	}

	internal class WshShortcut : IWshShortcut
	{
		private const int HasLinkTargetIDList = 0x1;
		private const int HasLinkInfo = 0x2;
		private const int VolumeIDAndLocalBasePath = 0x1;

		private string targetPath = "";

		internal WshShortcut(string path)
		{
			if (File.Exists(path))
			{
				targetPath = ReadTarget(File.ReadAllBytes(path));
			}
		}

		public string TargetPath
		{
			get { return targetPath; }
		}

		private static string ReadTarget(byte[] b)
		{
			// ShellLinkHeader: HeaderSize 0x4C, then the LinkCLSID, then LinkFlags at offset 0x14.
			if (b.Length < 0x4C || BitConverter.ToInt32(b, 0) != 0x4C)
			{
				throw new FormatException("Not a shell link file.");
			}
			int flags = BitConverter.ToInt32(b, 0x14);
			int pos = 0x4C;
			if ((flags & HasLinkTargetIDList) != 0)
			{
				pos += 2 + BitConverter.ToUInt16(b, pos);
			}
			if ((flags & HasLinkInfo) == 0)
			{
				return "";
			}
			int headerSize = BitConverter.ToInt32(b, pos + 4);
			int infoFlags = BitConverter.ToInt32(b, pos + 8);
			if ((infoFlags & VolumeIDAndLocalBasePath) == 0)
			{
				return "";
			}
			// The Unicode offsets follow the ANSI ones when the LinkInfo header is 0x24 bytes or more.
			if (headerSize >= 0x24)
			{
				return CString(b, pos + BitConverter.ToInt32(b, pos + 0x1C), true) + CString(b, pos + BitConverter.ToInt32(b, pos + 0x20), true);
			}
			return CString(b, pos + BitConverter.ToInt32(b, pos + 0x10), false) + CString(b, pos + BitConverter.ToInt32(b, pos + 0x18), false);
		}

		// A NUL-terminated string: UTF-16LE, or the system code page.
		private static string CString(byte[] b, int start, bool unicode)
		{
			int end = start;
			if (unicode)
			{
				while (end + 1 < b.Length && (b[end] != 0 || b[end + 1] != 0))
				{
					end += 2;
				}
				return Encoding.Unicode.GetString(b, start, end - start);
			}
			while (end < b.Length && b[end] != 0)
			{
				end++;
			}
			return Encoding.Default.GetString(b, start, end - start);
		}
	}
}
