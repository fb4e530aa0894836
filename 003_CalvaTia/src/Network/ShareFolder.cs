/*
 * Creates a Windows network share through the WMI Win32_Share Create method. It reports the
 * outcome as a string instead of throwing: "ok" on success, or the share name followed by the
 * error message.
 */
using System;
using System.Management;


namespace CalvaTia.Network
{
    public class ShareFolder
    {
        public ShareFolder()
        {
        }
        public static string Share(string FullPath, string SharedName, string Caption)
        {
            string outShareResult = "";
            try
            {
                ManagementClass mc;
                mc = new ManagementClass("Win32_Share");
                
                ManagementBaseObject inParams = mc.GetMethodParameters("Create");
                inParams["Path"] = FullPath;
                inParams["Name"] = SharedName;
                inParams["Description"] = Caption;
                // Type 0 asks WMI for a disk-drive share.
                inParams["Type"] = 0x0;
                ManagementBaseObject outParams =
                                        mc.InvokeMethod("Create", inParams, null);

                // A nonzero WMI return code is turned into an exception so it reaches the same
                // catch as WMI call failures.
                if ((uint)(outParams.Properties["ReturnValue"].Value) != 0)
                {
                    throw new
                          Exception("Unable to share directory.");
                }
            }
            catch (Exception e)
            {
                outShareResult = e.Message;
            }

            if (outShareResult == "")
            {
                outShareResult = "ok";
            }
            else
            {
                outShareResult = SharedName + ": " + outShareResult;
            }
            
            return outShareResult;
        }
    }
}
