using System;
using System.IO;
using LanraRel.Config;

namespace LanraRelExample
{
	/// <summary>Writes an encrypted EBis.ini into a folder (the first argument, else ./ebis_example), reads it back and prints the connection string.</summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			string folder = args.Length > 0 ? args[0] : Path.Combine(Environment.CurrentDirectory, "ebis_example");
			Directory.CreateDirectory(folder);

			new CreateConfigFile(false, folder);
			Console.WriteLine("Wrote " + folder + "\\EBis.ini");

			ConfigFile cf = new ConfigFile(folder);
			cf.LoadInfo();
			Console.WriteLine("Connection string: " + cf.ConnectionString);
		}
	}
}
