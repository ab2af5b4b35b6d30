/*
 * Shows a window whose white panel draws an ellipse and a QTH label, with a Print button that
 * passes that panel and a title to Printer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QthManager;

static class Program
{
    [STAThread]
    static void Main()
    {
        var form = new Form { Text = "QthManager example", Width = 500, Height = 350 };
        var panel = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
        // Drawn in Paint, since Mono's DrawToBitmap leaves out child controls.
        panel.Paint += (s, e) =>
        {
            // The 20 taken off each size is a 10-pixel margin on both sides of the panel.
            e.Graphics.DrawEllipse(Pens.Blue, 10, 10, panel.Width - 20, panel.Height - 20);
            e.Graphics.DrawString("QTH: JO62qm", form.Font, Brushes.Black, 20, 20);
        };
        var print = new Button { Text = "Print", Dock = DockStyle.Bottom };
        print.Click += (s, e) => new Printer().Print(panel, "QthManager example");
        // The Fill panel is added before the Bottom button so docking gives the button its strip
        // first and the panel takes the remaining space.
        form.Controls.Add(panel);
        form.Controls.Add(print);
        Application.Run(form);
    }
}
