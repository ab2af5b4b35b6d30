/*
 * Tests printing a panel to a PDF under HOME and showing a ListControlItem in a ListBox; the print
 * test confirms dialogs with a timer, then polls for a new file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace QthManager.Tests
{
    public class Tests
    {
        [Fact]
        public void PrintPutsWidePanelOnLandscapePage()
        {
            var dir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            Directory.CreateDirectory(dir);
            // The files already present are noted so that only a file created by this print is
            // read.
            var before = Directory.GetFiles(dir);
            var timer = new System.Windows.Forms.Timer { Interval = 500 };
            // Every 500 ms, the accept button of each open form is clicked, so any dialog Print
            // shows that sets one is confirmed without a user.
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                {
                    form.AcceptButton?.PerformClick();
                }
            };
            timer.Start();
            new Printer().Print(new Panel { Width = 400, Height = 300 }, "QthManager test");
            timer.Stop();

            var pdf = "";
            // Polls for up to 60 × 500 ms = 30 s, until the new file holds the %%EOF marker.
            for (var i = 0; i < 60 && !pdf.Contains("%%EOF"); i++)
            {
                Thread.Sleep(500);
                var file = Directory.GetFiles(dir).Except(before).FirstOrDefault();
                pdf = file == null ? "" : File.ReadAllText(file);
            }
            // The two captured numbers are the upper-right x and y of the page box; landscape
            // means x is greater than y.
            var box = Regex.Match(pdf, @"/MediaBox\s*\[\s*[\d.]+\s+[\d.]+\s+([\d.]+)\s+([\d.]+)");
            Assert.True(box.Success, "no PDF printed");
            Assert.True(double.Parse(box.Groups[1].Value) > double.Parse(box.Groups[2].Value), box.Value);
            Assert.Contains("/Width 400", pdf);
        }

        [Fact]
        public void ListBoxShowsDisplayTextAndHandsBackData()
        {
            var data = new object();
            var list = new ListBox { DisplayMember = "DisplayText" };
            list.Items.Add(new ListControlItem(data, "Home QTH"));
            list.SelectedIndex = 0;
            // DisplayMember makes GetItemText read the DisplayText value, while Same checks that
            // the exact data object comes back.
            Assert.Equal("Home QTH", list.GetItemText(list.SelectedItem));
            Assert.Same(data, ((ListControlItem)list.SelectedItem).Data);
        }
    }
}
