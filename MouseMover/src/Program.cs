/*
 * Builds the main window with its embedded icon and a panel filling it, wired to a single
 * MouseMover, then runs the message loop until the form closes.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

public class Program {
    public static void Main(string[] args) {
        var form = new Form();
        form.Icon = new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("MouseMoverLogo.ico"));
        form.Text = "Mouse Mover";

        var mouseMover = new MouseMover();
        var panel = new MouseMoverPanel(mouseMover);
        panel.Dock = DockStyle.Fill;

        form.Controls.Add(panel);
        Application.Run(form);
    }
}
