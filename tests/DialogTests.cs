using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Framework.UIComponent.Tests
{
    public class DialogTests : ControlTest
    {
        private class HelpDialog : Dialog
        {
            public bool helpAsked = false;

            protected override void OnBtnHelp(object sender, EventArgs e)
            {
                helpAsked = true;
            }
        }

        private static DialogTemplate ShowTemplate()
        {
            DialogTemplate dialog = new DialogTemplate();
            dialog.Show();
            Application.DoEvents();
            return dialog;
        }

        [Fact]
        public void StaysWhereItIsPutAndClosesAtSessionEnd()
        {
            HelpDialog dialog = new HelpDialog();
            dialog.Location = new Point(123, 45);
            dialog.Show();
            Application.DoEvents();
            Assert.Equal(new Point(123, 45), dialog.Location);

            Call(dialog, "OnHelpButtonClicked", new CancelEventArgs());
            Assert.True(dialog.helpAsked);

            Call(dialog, "WndProc", new object[] { Message.Create(dialog.Handle, 0x11, IntPtr.Zero, IntPtr.Zero) });
            Assert.True(dialog.Visible);

            Call(dialog, "WndProc", new object[] { Message.Create(dialog.Handle, 0x16, (IntPtr)1, IntPtr.Zero) });
            Application.DoEvents();
            Assert.False(dialog.Visible);
        }

        [Fact]
        public void TemplateLaysItsButtonsOutFromTheBottomRightCorner()
        {
            DialogTemplate dialog = ShowTemplate();
            Button left = (Button)Field(dialog, "leftButton");
            Button right = (Button)Field(dialog, "rightButton");
            Button extended = (Button)Field(dialog, "extendedButton");
            // Off the Windows versions the frame was made for, the bottom margin is 40 at 96 dpi.
            Assert.Equal(new Point(dialog.Width - 20 - right.Width, dialog.Height - 40 - right.Height), right.Location);
            Assert.Equal(right.Left - 6, left.Right);
            Assert.Equal(left.Left - 6, extended.Right);

            dialog.LeftButtonText = "A much longer caption";
            Assert.True(left.Width > 105);
            Assert.Equal(right.Left - 6, left.Right);
            Assert.Equal(left.Left - 6, extended.Right);

            dialog.Size = new Size(500, 400);
            Application.DoEvents();
            Assert.Equal(new Point(500 - 20 - right.Width, 400 - 40 - right.Height), right.Location);

            dialog.DefaultAcceptButton = DialogTemplate.AcceptButtonEnum.LeftButton;
            Assert.Same(left, dialog.AcceptButton);
            dialog.Close();
        }

        [Fact]
        public void TemplateButtonsNeedHandlersExceptTheExtendedOne()
        {
            DialogTemplate dialog = ShowTemplate();
            Button left = (Button)Field(dialog, "leftButton");
            Button right = (Button)Field(dialog, "rightButton");
            Button extended = (Button)Field(dialog, "extendedButton");
            Assert.Throws<Exception>(delegate { left.PerformClick(); });
            Assert.Throws<Exception>(delegate { right.PerformClick(); });
            extended.PerformClick();

            int clicks = 0;
            dialog.OnLeftButtonClick += delegate { clicks++; };
            dialog.OnRightButtonClick += delegate { clicks += 10; };
            dialog.OnExtendedButtonClick += delegate { clicks += 100; };
            left.PerformClick();
            right.PerformClick();
            extended.PerformClick();
            Assert.Equal(111, clicks);

            bool closed = false;
            dialog.OnDialogClosed += delegate { closed = true; };
            dialog.Hide();
            Assert.False(closed);
            dialog.Dispose();
            Assert.True(closed);
        }
    }
}
