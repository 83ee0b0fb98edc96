using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.CSharp;
using System.Windows.Forms;

namespace MouseMoverInstaller
{
    public class Program
    {
        public static void Main(string[] args)
        {
            Install();

            MessageBox.Show("Installation complete.", "Mouse Mover Installer");
        }

        private static void Install()
        {
            // Copies the executable before creating shortcuts, so the shortcuts never point at a
            // missing file.
            PartA();
            PartB();
        }

        private static void PartA()
        {
            Directory.CreateDirectory("C:/Users/" + Environment.UserName + "/AppData/Local/Programs/AllaTia");

            // The name must match the embedded resource's manifest name exactly; otherwise this
            // returns null and CopyTo throws.
            Stream sIn = Assembly.GetExecutingAssembly().GetManifestResourceStream("MouseMover.exe");
            // File.Create overwrites an existing copy, so running again replaces the tool.
            Stream sOut = System.IO.File.Create("C:/Users/" + Environment.UserName + "/AppData/Local/Programs/AllaTia/MouseMover.exe");

            sIn.CopyTo(sOut);

            sOut.Dispose();
            sIn.Dispose();
        }

        private static void PartB()
        {
            Directory.CreateDirectory("C:/Users/" + Environment.UserName + "/AppData/Roaming/Microsoft/Windows/Start Menu/Programs/AllaTia");

            Type shell = Type.GetTypeFromProgID("WScript.Shell");
            // Late-bound COM object; the dynamic calls below resolve at run time.
            dynamic shellInstance = Activator.CreateInstance(shell);
            dynamic target;
            
            target = shellInstance.CreateShortcut("C:/Users/" + Environment.UserName + "/AppData/Roaming/Microsoft/Windows/Start Menu/Programs/AllaTia/MouseMover.lnk");
            target.TargetPath = "C:/Users/" + Environment.UserName + "/AppData/Local/Programs/AllaTia/MouseMover.exe";
            target.Save();

            target = shellInstance.CreateShortcut("C:/Users/" + Environment.UserName + "/Desktop/MouseMover.lnk");
            target.TargetPath = "C:/Users/" + Environment.UserName + "/AppData/Local/Programs/AllaTia/MouseMover.exe";
            target.Save();
        }
    }
}
