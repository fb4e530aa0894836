namespace CalvaTia.FileIO
{
	public class ReadTextFile
	{
		public ReadTextFile()
		{
		}
		///<summary>Gets a file and outputs as string</summary>
		public static string ReadFile(string FullPath)
		{
			System.IO.StreamReader eFile=new System.IO.StreamReader(FullPath);
			string Output=eFile.ReadToEnd();
			eFile.Close();
			eFile=null;
			return Output;
		}
	}
}
