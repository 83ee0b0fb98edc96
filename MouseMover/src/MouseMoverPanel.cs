/*
 * A white panel that holds the On/Off checkbox and keeps it centred as the panel is resized.
 * Ticking or clearing the box turns the given MouseMover on or off. The panel also subscribes to
 * the mover's Distance and Buffer events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public class MouseMoverPanel : Panel 
{
    MouseMover mouseMover;
    MouseMoverCheckBox checkBox;

    public MouseMoverPanel(MouseMover mouseMover) : base() {
        this.mouseMover = mouseMover;

        this.BackColor = Color.White;

        this.checkBox = new MouseMoverCheckBox();
        // This centres against the panel's default size; OnSizeChanged re-centres it once the
        // panel is docked and resized.
        checkBox.Location = new Point(this.Width/2-checkBox.Width/2, this.Height/2-checkBox.Height/2);
        checkBox.CheckedChanged += OnCheckBoxCheckedChanged;

        this.Controls.Add(this.checkBox);
        mouseMover.DistanceChanged += OnDistanceChanged;
        mouseMover.BufferChanged += OnBufferChanged;
    }
    protected override void OnSizeChanged(EventArgs e) {
        checkBox.Location = new Point(this.Width/2-checkBox.Width/2, this.Height/2-checkBox.Height/2);
    }
    private void OnCheckBoxCheckedChanged(object sender, EventArgs e) {
        mouseMover.Enabled = checkBox.Checked;
    }
    private void OnDistanceChanged() {
    }
    private void OnBufferChanged() {
    }
}
