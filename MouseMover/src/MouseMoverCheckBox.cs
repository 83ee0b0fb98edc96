/*
 * A checkbox labelled On/Off with its box centred above the text, sized to fit its content.
 */
using System.Drawing;
using System.Windows.Forms;

public class MouseMoverCheckBox : CheckBox 
{
    public MouseMoverCheckBox() : base() {
        this.AutoSize = true;
        this.CheckAlign = ContentAlignment.TopCenter;
        this.TextAlign = ContentAlignment.BottomCenter;
        this.Text = "On/Off";
    }
}
