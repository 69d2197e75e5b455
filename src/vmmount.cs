/*
 * Runs the external mount tool named in the settings to mount an image on a free drive letter,
 * dismount a drive, or list mounted drives. Each public method builds an argument string and
 * passes it to vmCmd, which starts the tool hidden, reads its standard output line by line and
 * appends the whole exchange to the log file. A refresh clears VmDrives first, then fills it from
 * the tool's output.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Diagnostics;
using System.IO;

namespace vmount
{
   class vmmount
   {
      private ArrayList vmDrives;

      public ArrayList VmDrives { get => vmDrives; set => vmDrives = value; }

      public vmmount()
      {
         vmDrives = new ArrayList();
      }

      public bool VmDrivesEnum()
      {
         vmDrives.Clear();
         return vmCmd("", vmCMD.VM_REFRESH);
      }

      public bool VmDriveDismount(string drive)
      {
         // Keeps only the letter and colon, so "E:\ disk" becomes "E:"; a string shorter than two
         // characters makes Substring throw.
         string drvID = drive.Substring(0, 2);

         return vmCmd(drvID, vmCMD.VM_DISMOUNT);
      }
      
      public bool VmDriveMount(string path)
      {
         DriveInfo[] dri = DriveInfo.GetDrives();
         char drv;

         // Walks from base_drive up to 'Z' and stops at the first letter that no existing drive
         // uses; if every letter is taken, drv ends as the character after 'Z'.
         for (drv = vmount.Properties.Settings.Default.base_drive[0]; drv <= 'Z'; drv++)
         {
            int i;
            for (i = 0; i < dri.Length; i++)
            {
               if (dri[i].Name[0] == drv)
                  break;
            }
            if (i == dri.Length)
               break;
         }

         // Quotes are removed because the path is wrapped in quotes below; null is passed through
         // unchanged.
         string safePath = path == null ? path : path.Replace("\"", "");

         return vmCmd(drv.ToString() + @": """ + safePath + @""" /y", vmCMD.VM_MOUNT);
      }

      private bool vmCmd(string drive, vmCMD cmd)
      {
         bool ret = false;
         Process proc = new Process();
         proc.StartInfo.FileName = vmount.Properties.Settings.Default.vmware_mount;
         proc.StartInfo.ErrorDialog = false;
         proc.StartInfo.UseShellExecute = false;
         proc.StartInfo.RedirectStandardOutput = true;
         proc.StartInfo.CreateNoWindow = true;

         switch (cmd)
         {
            case vmCMD.VM_MOUNT:
               proc.StartInfo.Arguments = drive;
               break;
            case vmCMD.VM_DISMOUNT:
               proc.StartInfo.Arguments = "/d /f " + drive;
               break;
            case vmCMD.VM_REFRESH:
               break;
            default:
               // Any other command value returns false without starting the tool.
               return ret;
         }

         string log = DateTime.Now + "\r\n";

         try
         {
            string line = null;
            log += "> " + proc.StartInfo.FileName + " " + proc.StartInfo.Arguments + "\r\n";
            proc.Start();
            do
            {
               // Output is read to its end before waiting, so the tool can't block on a full pipe.
               line = proc.StandardOutput.ReadLine();
               if (line != null)
               {
                  log += "< " + line + "\r\n";

                  if (cmd == vmCMD.VM_REFRESH)
                  {
                     // Keeps lines that start with a letter, colon and backslash, such as
                     // "E:\...".
                     if (Regex.IsMatch(line, @"^\w:\\"))
                     {
                        vmDrives.Add(line);
                     }
                  }
               }
            }
            while (line != null);

            proc.WaitForExit(5000);

            ret = true;
            // If the tool is still running after five seconds, the call counts as successful.
            if (proc.HasExited)
            {
               ret = proc.ExitCode == 0;
            }
            proc.Close();

            StreamWriter sw = new StreamWriter(FormMain.GetLogName(), true);
            sw.WriteLine(log);
            sw.Close();
         }
         catch (System.SystemException ex)
         {
            // The call and the cause of its failure are still logged, where the log can be written.
            try
            {
               File.AppendAllText(FormMain.GetLogName(), log + "! " + ex.Message + "\r\n" + Environment.NewLine);
            }
            catch (System.SystemException)
            {
            }
         }

         return ret;
      }
   }
}
