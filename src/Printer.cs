/*
 * Prints a picture of a Windows Forms control scaled onto one page. Print keeps the control in a
 * field that the page handler reads. It sets up a document with 50-unit margins and an orientation
 * that matches the control's shape, then prints only if the user confirms the print dialog. Each
 * page event captures the control to a bitmap and draws it inside the margins, keeping its aspect
 * ratio. A Win32Exception from printing is swallowed.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace QthManager
{
    public class Printer
    {
        private Control ControlToPrint;

        public void Print(Control control, string documentName)
        {
            ControlToPrint = control;

            using (var doc = new PrintDocument())
            {
                doc.PrinterSettings = new PrinterSettings();
                doc.PrintPage += PrintDoc_PrintPage;

                doc.DocumentName = documentName;
                doc.DefaultPageSettings.Margins = new Margins(50, 50, 50, 50);
                // A control wider than it is tall prints landscape; a square control prints
                // portrait.
                doc.DefaultPageSettings.Landscape = (ControlToPrint.Width > ControlToPrint.Height);
                doc.DefaultPageSettings.Color = doc.PrinterSettings.DefaultPageSettings.Color;
                // StandardPrintController prints without showing a progress window.
                doc.PrintController = new StandardPrintController();

                using (var dlg = new PrintDialog() { Document = doc, AllowSelection = true, AllowSomePages = true, UseEXDialog = true })
                {
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            doc.Print();
                        }
                        catch (System.ComponentModel.Win32Exception)
                        {
                        }
                    }
                }

                doc.PrintPage -= PrintDoc_PrintPage;
            }
        }

        private void PrintDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            // The handler never sets HasMorePages, so the output is a single page.
            var bmp = CaptureBitmap(ControlToPrint);

            var w = e.MarginBounds.Width;
            // Scales the height to the margin width: an 800x600 bitmap with 700-wide margins gives
            // h = 525.
            var h = bmp.Height * w / bmp.Width;

            Rectangle printArea;

            if (h > e.MarginBounds.Height)
            {
                // When the image is too tall, it fits the margin height instead and derives the
                // width with the same integer ratio.
                printArea = new Rectangle(e.MarginBounds.X, e.MarginBounds.Y, bmp.Width * e.MarginBounds.Height / bmp.Height, e.MarginBounds.Height);
            }
            else
            {
                printArea = new Rectangle(e.MarginBounds.X, e.MarginBounds.Y, e.MarginBounds.Width, h);
            }

            e.Graphics.DrawImage(bmp, printArea);
            bmp.Dispose();
        }

        private static Bitmap CaptureBitmap(Control control)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            int w = control.Width;
            int h = control.Height;

            Bitmap res = new Bitmap(w, h);

            control.DrawToBitmap(res, new Rectangle(0, 0, w, h));

            return res;
        }
    }
}
