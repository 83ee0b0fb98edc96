/*
 * Installs an embedded executable for the current user. Main runs Install, which first extracts
 * the resource into a folder under local application data, then creates Start menu and desktop
 * shortcuts whose targets are that extracted path, and finally shows a completion message. Nothing
 * catches exceptions, so any failure ends the run before the message appears.
 */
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
            CopyExecutable();
            CreateShortcuts();
        }

        private static void CopyExecutable()
        {
            // CreateDirectory builds any missing parent folders and does nothing if the folder
            // already exists, so a repeat install still works.
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Programs", "AllaTia"));

            // The resource name must exactly match the manifest resource name embedded in this
            // assembly.
            Stream sIn = Assembly.GetExecutingAssembly().GetManifestResourceStream("MouseMover.exe");
            // File.Create replaces an existing file at this path.
            Stream sOut = System.IO.File.Create(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Programs", "AllaTia", "MouseMover.exe"));

            sIn.CopyTo(sOut);

            sOut.Dispose();
            sIn.Dispose();
        }

        private static void CreateShortcuts()
        {
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Programs), "AllaTia"));

            // WScript.Shell is a COM object created from its ProgID, so CreateShortcut and Save
            // are resolved at run time through dynamic binding.
            Type shell = Type.GetTypeFromProgID("WScript.Shell");
            dynamic shellInstance = Activator.CreateInstance(shell);
            dynamic shortcut;
            
            shortcut = shellInstance.CreateShortcut(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Programs), "AllaTia", "MouseMover.lnk"));
            shortcut.TargetPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Programs", "AllaTia", "MouseMover.exe");
            shortcut.Save();

            // The desktop shortcut uses the same target, and Save writes the .lnk file.
            shortcut = shellInstance.CreateShortcut(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "MouseMover.lnk"));
            shortcut.TargetPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Programs", "AllaTia", "MouseMover.exe");
            shortcut.Save();
        }
    }
}
