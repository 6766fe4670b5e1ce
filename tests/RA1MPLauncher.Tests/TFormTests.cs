/*
 * Checks TForm's paint order, caption buttons and window-message handling. The paint and button
 * tests use a plain TForm. The message tests use ProbeForm, which calls the protected WndProc
 * directly, records what falls through to DefWndProc and exposes the protected CreateParams.
 * Single-colour bitmaps from Flat make each paint layer recognisable by one pixel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BrareTro.Forms;
using Xunit;

namespace RA1MPLauncher.Tests
{
    public class TFormTests
    {
        // Hands window messages and CreateParams to the test, and records what reaches the base
        // window procedure's default handling.
        class ProbeForm : TForm
        {
            public List<int> Unhandled = new List<int>();

            public IntPtr Send(int msg, Point client)
            {
                Point screen = this.PointToScreen(client);
                // The lParam packs the screen point as a hit test reads it, X in the low 16 bits
                // and Y in the high 16. Reading Handle creates the window if it does not exist
                // yet.
                Message m = Message.Create(this.Handle, msg, IntPtr.Zero, (IntPtr)((screen.Y << 16) | screen.X));
                this.WndProc(ref m);
                return m.Result;
            }

            protected override void DefWndProc(ref Message m)
            {
                this.Unhandled.Add(m.Msg);
                // After recording, the message still gets its default handling.
                base.DefWndProc(ref m);
            }

            public CreateParams Params
            {
                get
                {
                    return this.CreateParams;
                }
            }
        }

        static Bitmap Flat(int width, int height, Color colour)
        {
            Bitmap image = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(image))
                g.Clear(colour);
            return image;
        }

        [Fact]
        public void PaintsEdgeTilesThenCornersThenLineBorder()
        {
            using (TForm form = new TForm())
            {
                form.ClientSize = new Size(60, 40);
                form.BackColor = Color.White;
                form.BorderTopImage = Flat(16, 6, Color.Red);
                form.BorderBottomImage = Flat(16, 6, Color.Blue);
                form.BorderLeftImage = Flat(6, 16, Color.Yellow);
                form.BorderRightImage = Flat(6, 16, Color.Magenta);
                // Edges are 6 pixels thick and corners 8 by 8. Each corner therefore overlaps both
                // edges that meet there, which lets the asserts tell which was drawn last.
                form.BorderTopLeftCornerImage = form.BorderTopRightCornerImage = form.BorderBottomLeftCornerImage = form.BorderBottomRightCornerImage = Flat(8, 8, Color.Green);
                form.LineBorderSize = 2;
                form.LineBorderColor = Color.Black;
                Bitmap shot = new Bitmap(60, 40);
                form.DrawToBitmap(shot, new Rectangle(0, 0, 60, 40));
                Func<int, int, Color> at = (x, y) => Color.FromArgb(shot.GetPixel(x, y).ToArgb());

                // Edge tiles reach the far ends: the last, clipped tile of each edge.
                Assert.Equal(Color.Red.ToArgb(), at(50, 3).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), at(50, 36).ToArgb());
                Assert.Equal(Color.Yellow.ToArgb(), at(3, 30).ToArgb());
                Assert.Equal(Color.Magenta.ToArgb(), at(56, 26).ToArgb());
                // Corners over the edges, the line border over everything, one pixel a pass.
                foreach (Point corner in new[] { new Point(3, 3), new Point(56, 3), new Point(3, 36), new Point(56, 36) })
                    Assert.Equal(Color.Green.ToArgb(), at(corner.X, corner.Y).ToArgb());
                // A 2-pixel line on a 60 by 40 form covers columns 0, 1, 58, 59 and rows 0, 1, 38,
                // 39.
                foreach (Point line in new[] { new Point(0, 0), new Point(1, 20), new Point(58, 20), new Point(30, 39) })
                    Assert.Equal(Color.Black.ToArgb(), at(line.X, line.Y).ToArgb());
                // One pixel inside the line the left edge tile shows again, and the middle keeps
                // BackColor.
                Assert.Equal(Color.Yellow.ToArgb(), at(2, 20).ToArgb());
                Assert.Equal(Color.White.ToArgb(), at(30, 20).ToArgb());
            }
        }

        [Fact]
        public void CaptionButtonsLineUpAndMinimizeToggleAndClose()
        {
            TForm form = new TForm();
            form.ClientSize = new Size(300, 200);
            // On a 300-wide client the buttons sit at y 5, each 28 pixels left of the next.
            Assert.Equal(new Point(250, 5), form.ExitButton.Location);
            Assert.Equal(new Point(222, 5), form.WindowStateButton.Location);
            Assert.Equal(new Point(194, 5), form.MinimizeButton.Location);

            LauncherFormTests.Raise(form.MinimizeButton, "OnClick");
            Assert.Equal(FormWindowState.Minimized, form.WindowState);
            // From Minimized the window-state button maximizes; from Maximized it restores to
            // Normal.
            LauncherFormTests.Raise(form.WindowStateButton, "OnClick");
            Assert.Equal(FormWindowState.Maximized, form.WindowState);
            LauncherFormTests.Raise(form.WindowStateButton, "OnClick");
            Assert.Equal(FormWindowState.Normal, form.WindowState);
            LauncherFormTests.Raise(form.ExitButton, "OnClick");
            // Exit disposes the form, so it is not wrapped in a using block.
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void HitTestAnswersResizeZonesOnlyWhileSizeable()
        {
            using (ProbeForm form = new ProbeForm())
            {
                form.ClientSize = new Size(200, 100);
                // Showing the form gives PointToScreen a real window position to convert from.
                form.Show();
                // Each point lies within the default 5 pixels of its edge or corner.
                Assert.Equal((IntPtr)17, form.Send(0x84, new Point(197, 97)));
                Assert.Equal((IntPtr)16, form.Send(0x84, new Point(3, 97)));
                Assert.Equal((IntPtr)13, form.Send(0x84, new Point(3, 3)));
                Assert.Equal((IntPtr)14, form.Send(0x84, new Point(197, 3)));
                Assert.Equal((IntPtr)12, form.Send(0x84, new Point(100, 3)));
                Assert.Equal((IntPtr)15, form.Send(0x84, new Point(100, 97)));
                Assert.Equal((IntPtr)10, form.Send(0x84, new Point(3, 50)));
                Assert.Equal((IntPtr)11, form.Send(0x84, new Point(197, 50)));

                // Not sizeable, an edge answers as the bare client area does.
                form.IsSizeable = false;
                // Not sizeable, the right edge answers the same as the centre.
                Assert.Equal(form.Send(0x84, new Point(100, 50)), form.Send(0x84, new Point(197, 50)));
            }
        }

        [Fact]
        public void DoubleClickReachesTheBaseOnlyWhenItMaximizes()
        {
            using (ProbeForm form = new ProbeForm())
            {
                // 0xA3 is a double click on the non-client area. Reaching DefWndProc lets Windows
                // maximize or restore; with DoubleClickMaximize false it is consumed earlier.
                form.Send(0xA3, Point.Empty);
                Assert.Contains(0xA3, form.Unhandled);
                form.Unhandled.Clear();
                form.DoubleClickMaximize = false;
                form.Send(0xA3, Point.Empty);
                Assert.DoesNotContain(0xA3, form.Unhandled);
            }
        }

        [Fact]
        public void CreateParamsAddShadowOnlyWhenAskedAndAlwaysMinimizeBoxAndClipChildren()
        {
            using (ProbeForm form = new ProbeForm())
            {
                // Params rebuilds CreateParams on every read, so a DrawShadow change shows at
                // once. Only the 0x00020000 class-style bit follows DrawShadow; the minimize-box
                // and clip-children style bits stay set either way.
                Assert.Equal(0x00020000, form.Params.ClassStyle & 0x00020000);
                Assert.Equal(0x00020000 | 0x02000000, form.Params.Style & (0x00020000 | 0x02000000));
                form.DrawShadow = false;
                Assert.Equal(0, form.Params.ClassStyle & 0x00020000);
                Assert.Equal(0x00020000 | 0x02000000, form.Params.Style & (0x00020000 | 0x02000000));
            }
        }
    }
}
