using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Framework.UIComponent.Tests
{
    public class MessageBoxTests : ControlTest
    {
        private string[] captions;
        private DialogResult[] results;

        /// <summary>
        /// Notes the captions and results of the shown buttons, right to left, then clicks the
        /// button at index click.
        /// </summary>
        private void ReadAndClick(int click)
        {
            WhenDialogShows(delegate(object sender, EventArgs e)
            {
                ArrayList shown = new ArrayList();
                foreach (Control control in ((Form)sender).Controls)
                    if (control.Visible && control is Button)
                        shown.Add(control);
                shown.Sort(new RightToLeft());
                captions = new string[shown.Count];
                results = new DialogResult[shown.Count];
                for (int i = 0; i < shown.Count; i++)
                {
                    captions[i] = ((Button)shown[i]).Text;
                    results[i] = ((Button)shown[i]).DialogResult;
                }
                ((Button)shown[click]).PerformClick();
            });
        }

        private class RightToLeft : IComparer
        {
            public int Compare(object a, object b)
            {
                return ((Control)b).Left - ((Control)a).Left;
            }
        }

        private static DialogResult ShowIn(string culture, MessageBoxButtons buttons)
        {
            CultureInfo saved = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            try
            {
                return MessageBox.Show(null, "Message", "Caption", buttons, MessageBoxIcon.None);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = saved;
            }
        }

        [Fact]
        public void ShowsGermanCaptionsAndReturnsTheClickedButton()
        {
            Form owner = Host(new Control());
            CultureInfo saved = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
            ReadAndClick(1);
            DialogResult result = MessageBox.Show(owner, "Weiter?", "Frage", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            Thread.CurrentThread.CurrentUICulture = saved;
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(new string[] { "Abbrechen", "OK" }, captions);
            owner.Close();
        }

        [Theory]
        [InlineData(MessageBoxButtons.OK, "OK", "", "")]
        [InlineData(MessageBoxButtons.OKCancel, "Cancel", "OK", "")]
        [InlineData(MessageBoxButtons.YesNo, "No", "Yes", "")]
        [InlineData(MessageBoxButtons.YesNoCancel, "Cancel", "No", "Yes")]
        [InlineData(MessageBoxButtons.RetryCancel, "Retry", "Cancel", "")]
        [InlineData(MessageBoxButtons.AbortRetryIgnore, "Abort", "Retry", "Ignore")]
        public void GivesEachButtonSetItsCaptionsAndResults(MessageBoxButtons buttons, string first, string second, string third)
        {
            ReadAndClick(0);
            DialogResult result = ShowIn("en-US", buttons);
            string[] expected = (string[])Array.FindAll(new string[] { first, second, third }, delegate(string s) { return s != ""; });
            Assert.Equal(expected, captions);
            for (int i = 0; i < expected.Length; i++)
                Assert.Equal(expected[i], results[i].ToString());
            Assert.Equal(results[0], result);
        }

        [Fact]
        public void EscapeCancelsAYesNoCancelBox()
        {
            WhenDialogShows(delegate(object sender, EventArgs e)
            {
                Call(sender, "ProcessDialogKey", Keys.Escape);
            });
            Assert.Equal(DialogResult.Cancel, ShowIn("en-US", MessageBoxButtons.YesNoCancel));
        }

        [Fact]
        public void FallsBackToEnglishWithoutCaptionsForTheCulture()
        {
            ReadAndClick(0);
            ShowIn("ko-KR", MessageBoxButtons.YesNo);
            Assert.Equal(new string[] { "No", "Yes" }, captions);
        }

        [Fact]
        public void DrawsTheStandardOrTheCustomIconBesideTheMessage()
        {
            Color custom = Color.FromArgb(12, 34, 56);
            Icon icon;
            using (Bitmap bmp = Flat(custom, 32))
                icon = Icon.FromHandle(bmp.GetHicon());
            int found = 0;
            WhenDialogShows(delegate(object sender, EventArgs e)
            {
                if (Contains(Background((Form)sender), Color.FromArgb(Argb(DialogMessageBoxRes.IconQ))))
                    found++;
                ((Form)sender).Close();
            });
            MessageBox.Show(null, "Message", "Caption", MessageBoxButtons.OK, MessageBoxIcon.Question);
            WhenDialogShows(delegate(object sender, EventArgs e)
            {
                if (Contains(Background((Form)sender), custom))
                    found++;
                ((Form)sender).Close();
            });
            MessageBox.Show(null, "Message", "Caption", MessageBoxButtons.OK, icon);
            Assert.Equal(2, found);
        }

        private static Bitmap Background(Form form)
        {
            Bitmap bmp = new Bitmap(form.Width, form.Height);
            using (Graphics g = Graphics.FromImage(bmp))
                Call(form, "OnPaintBackground", new PaintEventArgs(g, new Rectangle(Point.Empty, form.Size)));
            return bmp;
        }
    }
}
