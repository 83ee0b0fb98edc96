/*
 * Tests the Mouse Mover in two ways: as a separate mono process whose window is looked up with
 * xdotool, and in process through the MouseMover model, its panel and checkbox. It also runs the
 * installer twice against a scratch profile. Shared helpers start processes with their output
 * drained and poll a condition until a time limit. Each test kills or deletes what it creates in a
 * finally block.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Runs with a display (DISPLAY), mono and xdotool, as .ci/run provides them.
public class MouseMoverTests
{
    // Generous for a noisy machine, yet shorter than the default Buffer of 5000 ms.
    private const int Deadline = 4000;

    /// <summary>
    /// Checks done before each 20 ms sleep, so a condition that already holds returns true at once.
    /// It returns false only after the elapsed time passes the limit, so a failing call can run
    /// slightly over it.
    /// </summary>
    private static bool Poll(Func<bool> done, int milliseconds) {
        var watch = Stopwatch.StartNew();
        while (!done()) {
            if (watch.ElapsedMilliseconds > milliseconds) return false;
            Thread.Sleep(20);
        }
        return true;
    }

    /// <summary>
    /// The exe path is wrapped in quotes so that spaces in it stay one argument. A null
    /// localAppData leaves the inherited environment unchanged.
    /// </summary>
    private static Process Mono(string exe, string workingDirectory, string localAppData = null) {
        var info = new ProcessStartInfo("mono", "\"" + exe + "\"") {
            UseShellExecute = false, WorkingDirectory = workingDirectory,
            RedirectStandardOutput = true, RedirectStandardError = true
        };
        // Mono's LocalApplicationData folder.
        if (localAppData != null) info.EnvironmentVariables["XDG_DATA_HOME"] = localAppData;
        var process = Process.Start(info);
        // Both streams are redirected but never read elsewhere, so reading them asynchronously
        // keeps the child from stalling on a full pipe.
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        return process;
    }

    private static bool WindowShown(string title) {
        // The ^ and $ anchor the search so that only a window whose whole name equals title is
        // counted.
        var info = new ProcessStartInfo("xdotool", "search --name \"^" + title + "$\"") {
            UseShellExecute = false, RedirectStandardOutput = true
        };
        using (var search = Process.Start(info)) {
            // xdotool prints one window id per match, so any non-blank output means a match.
            // Stdout is read to the end before waiting for exit.
            var found = search.StandardOutput.ReadToEnd().Trim().Length > 0;
            search.WaitForExit();
            return found;
        }
    }

    [Fact]
    public void MouseMoverStartsAndKeepsItsWindowOpen() {
        var exe = typeof(MouseMover).Assembly.Location;
        using (var app = Mono(exe, Path.GetDirectoryName(exe))) {
            try {
                // Polling also stops if the app exits, so a crash is reported by the HasExited
                // assert instead of waiting out the 30 seconds.
                var shown = Poll(() => app.HasExited || WindowShown("Mouse Mover"), 30000);
                Assert.False(app.HasExited, "Mouse Mover exited instead of keeping its window open");
                Assert.True(shown, "no Mouse Mover window");
            } finally {
                if (!app.HasExited) app.Kill();
            }
        }
    }

    [Fact]
    public void CheckingTheBoxMovesThePointerRightAndBackUntilUnchecked() {
        var mouseMover = new MouseMover();
        var panel = new MouseMoverPanel(mouseMover);
        int distanceChanges = 0, bufferChanges = 0;
        mouseMover.DistanceChanged += () => distanceChanges++;
        mouseMover.BufferChanged += () => bufferChanges++;
        mouseMover.Distance = 7;
        mouseMover.Buffer = 300;
        Assert.Equal(1, distanceChanges);
        Assert.Equal(1, bufferChanges);

        var checkBox = panel.Controls.OfType<MouseMoverCheckBox>().Single();
        Cursor.Position = new Point(100, 100);
        checkBox.Checked = true;
        try {
            // Starting at (100,100) with Distance 7, the pointer must reach (107,100), then
            // (100,100), then (107,100) again. Each step must happen within Deadline, which is
            // only met if the 300 ms Buffer is in use.
            Assert.True(Poll(() => Cursor.Position == new Point(107, 100), Deadline), "no move right");
            Assert.True(Poll(() => Cursor.Position == new Point(100, 100), Deadline), "no move back");
            Assert.True(Poll(() => Cursor.Position == new Point(107, 100), Deadline), "no second move");
        } finally {
            checkBox.Checked = false;
        }
        // Waits two 300 ms buffers for any move already under way to finish, then requires the
        // pointer to stay still for another second.
        Thread.Sleep(600);
        var stopped = Cursor.Position;
        Thread.Sleep(1000);
        Assert.Equal(stopped, Cursor.Position);
    }

    [Fact]
    public void PanelKeepsTheCheckBoxCentredWhenResized() {
        var panel = new MouseMoverPanel(new MouseMover());
        var checkBox = panel.Controls.OfType<MouseMoverCheckBox>().Single();
        panel.Size = new Size(400, 300);
        // A tolerance of ±1 allows for integer halving of odd widths and heights around the centre
        // (200,150).
        Assert.InRange(checkBox.Left + checkBox.Width / 2, 199, 201);
        Assert.InRange(checkBox.Top + checkBox.Height / 2, 149, 151);
    }

    [Fact]
    public void InstallerCopiesTheBuiltMouseMoverAndReplacesAChangedCopy() {
        var built = File.ReadAllBytes(typeof(MouseMover).Assembly.Location);
        var installer = typeof(MouseMoverInstaller.Program).Assembly.Location;
        var scratch = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        // A profile folder that is not named after the login name.
        var profile = Path.Combine(scratch, "profile");
        var installed = Path.Combine(profile, "Programs/AllaTia/MouseMover.exe");
        Directory.CreateDirectory(scratch);
        try {
            // After each run the installed copy is overwritten with different text, so the second
            // run must replace it with the built bytes again.
            for (var run = 0; run < 2; run++) {
                using (var install = Mono(installer, scratch, profile)) {
                    // Under Mono it then stops at the shortcut step, which needs COM.
                    Assert.True(install.WaitForExit(60000), "installer did not finish");
                }
                Assert.Equal(built, File.ReadAllBytes(installed));
                File.WriteAllText(installed, "changed");
            }
        } finally {
            Directory.Delete(scratch, true);
        }
    }
}
