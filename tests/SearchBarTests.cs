/*
 * Exercises SearchBar, whose chunk image moves along a track. The tests either call its timer
 * handler directly through Tick or let the real timer run through Pump, and read the pos field to
 * follow the chunk's offset. They check the painted track and chunk pixels and the step and wrap
 * rules, both forward and with Reverse. They also check the minimum size, and that Suspend and
 * Resume stop and restart the movement.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Framework.UIComponent.Tests
{
    public class SearchBarTests : ControlTest
    {
        private static void Tick(SearchBar bar)
        {
            Call(bar, "timerProc", null, EventArgs.Empty);
        }

        [Fact]
        public void MovesItsChunkAlongTheTrackAndWraps()
        {
            Common.SkinStyle = Common.SkinEnum.Commercial;
            SearchBar bar = new SearchBar();
            // Suspending before painting keeps the chunk still while its pixels are checked.
            bar.Suspend();
            Form form = Host(bar);
            Assert.Equal(new Size(107, 20), bar.Size);
            int chunk = Argb(SearchBarRes.SerachChunk);
            Bitmap bmp = Paint(bar);
            // The chunk starts 5 pixels in, the track shows past it.
            Assert.Equal(chunk, bmp.GetPixel(10, 10).ToArgb());
            Assert.Equal(Argb(SearchBarRes.SearchBar_M), bmp.GetPixel(60, 2).ToArgb());
            Assert.Equal(Argb(SearchBarRes.SearchBar_L), bmp.GetPixel(1, 10).ToArgb());

            Tick(bar);
            Assert.Equal(5, (int)Field(bar, "pos"));
            bar.Step = 40;
            Tick(bar);
            Tick(bar);
            // 85: 15 pixels fit before the end, the other 15 are drawn from the start.
            Assert.Equal(85, (int)Field(bar, "pos"));
            bmp = Paint(bar);
            Assert.Equal(chunk, bmp.GetPixel(95, 10).ToArgb());
            Assert.Equal(chunk, bmp.GetPixel(5, 10).ToArgb());
            Assert.NotEqual(chunk, bmp.GetPixel(40, 10).ToArgb());
            Tick(bar);
            // 85 + 40 = 125 passes the end, and pos restarts at 0 rather than at 25.
            Assert.Equal(0, (int)Field(bar, "pos"));

            bar.Reverse = true;
            bar.Step = 5;
            // In Reverse, stepping back from 0 wraps to 100, the far end, and then goes down by
            // Step.
            Tick(bar);
            Assert.Equal(100, (int)Field(bar, "pos"));
            Tick(bar);
            Assert.Equal(95, (int)Field(bar, "pos"));
            form.Close();
        }

        [Fact]
        public void NeverShrinksBelowItsMinimum()
        {
            SearchBar bar = new SearchBar();
            bar.Size = new Size(50, 60);
            // Width is raised to at least 107, and height is forced to 20 whatever is asked.
            Assert.Equal(new Size(107, 20), bar.Size);
            bar.Size = new Size(300, 60);
            Assert.Equal(new Size(300, 20), bar.Size);
            bar.Dispose();
        }

        [Fact]
        public void SuspendStopsTheTimerAndResumeGoesOnFromThere()
        {
            SearchBar bar = new SearchBar();
            bar.UpdateInterval = 10;
            Form form = Host(bar);
            bar.Suspend();
            int pos = (int)Field(bar, "pos");
            Pump(200);
            Assert.Equal(pos, (int)Field(bar, "pos"));
            bar.Resume();
            Pump(200);
            Assert.NotEqual(pos, (int)Field(bar, "pos"));
            form.Close();
        }

        private static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                // DoEvents handles pending window messages on this thread between short sleeps, so
                // a timer that runs on the message loop can fire during the wait.
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
        }
    }
}
