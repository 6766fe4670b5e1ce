/*
 * Drives LauncherForm through its tiles. The tests check its look on creation, the hover swap of
 * one tile, which program each tile starts and whether the form then closes. Click points
 * Program.path at a stubs folder found by walking up from the test's base folder. The programs
 * there append their name and arguments to started.log, which Click polls. Protected handlers such
 * as OnClick are called by reflection through Raise. The assembly attribute runs tests one at a
 * time, since they share Program.path and the log file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BrareTro.Forms;
using RA1MPLauncher.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RA1MPLauncher.Tests
{
    public class LauncherFormTests
    {
        // The stand-ins of stubs/, found above the test's own folder, log their starts there.
        static readonly string Stubs = FindStubs(AppDomain.CurrentDomain.BaseDirectory);
        static readonly string Log = Path.Combine(Stubs, "started.log");

        static string FindStubs(string folder)
        {
            string stubs = Path.Combine(folder, "stubs");
            // The result ends in a separator because Program.path is prefixed to file names with
            // none. Trimming the trailing separator makes GetDirectoryName step up one folder
            // instead of returning the same one. If no stubs folder exists up to the root,
            // GetDirectoryName gives null and Path.Combine throws while the type initialises.
            return Directory.Exists(stubs) ? stubs + Path.DirectorySeparatorChar : FindStubs(Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar)));
        }

        internal static void Raise(Control control, string method)
        {
            // Works for protected On* handlers taking one EventArgs, inherited ones included. It
            // runs the handler as if the event had happened, with no real mouse or window message.
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        static TPictureBox Tile(Form form, string name)
        {
            // The string indexer finds a control by its Name and gives null when none matches.
            return (TPictureBox)form.Controls[name];
        }

        static Color Center(Image image)
        {
            // Only the centre pixel is compared, enough to tell the single-colour-dominated
            // resource images apart when the instances differ.
            return ((Bitmap)image).GetPixel(image.Width / 2, image.Height / 2);
        }

        // Clicks the tile on a shown launcher and returns what the stand-in logged, and whether
        // the launcher closed.
        static string Click(string tile, out bool closed)
        {
            Program.path = Stubs;
            // Deleting the log first keeps an entry from an earlier click from passing this one.
            File.Delete(Log);
            LauncherForm form = new LauncherForm();
            // The form is shown, so closing it disposes it, which is how closed is read below.
            form.Show();
            Raise(Tile(form, tile), "OnClick");
            string log = null;
            // Polls at most 50 times, 100 ms apart, so about 5 s. A tile that starts nothing, such
            // as Exit, waits the full time and returns null.
            for (int wait = 0; wait < 50 && string.IsNullOrEmpty(log); wait++)
            {
                Thread.Sleep(100);
                log = File.Exists(Log) ? File.ReadAllText(Log) : null;
            }
            closed = form.IsDisposed;
            if (!closed)
                form.Dispose();
            return log;
        }

        [Fact]
        public void OpensWithSixGrayTilesAndHiddenCaptionButtons()
        {
            using (LauncherForm form = new LauncherForm())
            {
                Assert.Equal("Red Alert 1 Multiplayer Launcher", form.Text);
                Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
                Assert.Equal(FormStartPosition.CenterScreen, form.StartPosition);
                Assert.False(form.IsSizeable);
                Assert.False(form.DoubleClickMaximize);
                Assert.Equal(5, form.LineBorderSize);
                Assert.Equal(Color.DarkGreen, form.LineBorderColor);
                // 709 by 477 for the designed 6 by 13 font, scaled for this machine's default font.
                SizeF font = form.CurrentAutoScaleDimensions;
                // For example, a 7 by 15 default font gives 709 × 7 / 6 ≈ 827 and 477 × 15 / 13 ≈
                // 550.
                Assert.Equal(new Size((int)Math.Round(709 * font.Width / 6), (int)Math.Round(477 * font.Height / 13)), form.ClientSize);
                Assert.Equal(Center(Resources.RedAlertIcon.ToBitmap()), Center(form.Icon.ToBitmap()));
                Assert.Equal(Center(Resources.Background), Center(form.BackgroundImage));
                // The TForm caption buttons are all hidden on the launcher.
                Assert.False(form.MinimizeButton.Visible || form.WindowStateButton.Visible || form.ExitButton.Visible);

                string[] labels = { "Play Online", "Skirmish", "Settings", "RA Editor", "Original Editor", "Exit" };
                Image[] grays = { Resources.PlayOnlineButtonGray, Resources.SkirmishButtonGray, Resources.ConfigButtonGray, Resources.raedButtonGray, Resources.edwinButtonGray, Resources.ExitButtonGray };
                // Ordering by TabIndex lines the tiles up with the labels and gray images by
                // position.
                TPictureBox[] tiles = form.Controls.OfType<TPictureBox>().OrderBy(tile => tile.TabIndex).ToArray();
                Assert.Equal(labels, tiles.Select(tile => tile.LabelText));
                for (int i = 0; i < tiles.Length; i++)
                {
                    // While the mouse is away, the base shows the very object held in
                    // TBackgroundImage.
                    Assert.Same(tiles[i].TBackgroundImage, tiles[i].BackgroundImage);
                    Assert.Equal(Center(grays[i]), Center(tiles[i].BackgroundImage));
                }
            }
        }

        [Fact]
        public void TileShowsHoverImageAndColoursWhileTheMouseIsOverIt()
        {
            using (LauncherForm form = new LauncherForm())
            {
                TPictureBox tile = Tile(form, "SkirmishButton");
                Bitmap shot = new Bitmap(tile.Width, tile.Height);
                // Scans all columns of the rows from half the height down to two rows above the
                // bottom; for a tile 100 high that is rows 50 to 98.
                Func<Color, bool> labelIn = colour => Enumerable.Range(0, tile.Width).Any(x => Enumerable.Range(tile.Height / 2, tile.Height / 2 - 1).Any(y => shot.GetPixel(x, y).ToArgb() == colour.ToArgb()));

                Raise(tile, "OnMouseEnter");
                Assert.Same(tile.TBackgroundImageHover, tile.BackgroundImage);
                Assert.Equal(Center(Resources.SkirmishButton), Center(tile.BackgroundImage));
                tile.DrawToBitmap(shot, tile.ClientRectangle);
                // Pixel (0,0) lies on the border, so it shows the border colour: Lime while
                // hovering and DarkGreen after leaving.
                Assert.Equal(Color.Lime.ToArgb(), shot.GetPixel(0, 0).ToArgb());
                Assert.True(labelIn(Color.Lime));

                Raise(tile, "OnMouseLeave");
                Assert.Same(tile.TBackgroundImage, tile.BackgroundImage);
                tile.DrawToBitmap(shot, tile.ClientRectangle);
                Assert.Equal(Color.DarkGreen.ToArgb(), shot.GetPixel(0, 0).ToArgb());
                Assert.True(labelIn(Color.Silver));
                // No Lime pixel is left, so the hover colours are gone from both border and label.
                Assert.False(labelIn(Color.Lime));
            }
        }

        [Fact]
        public void PlayOnlineStartsTheClientAndCloses()
        {
            bool closed;
            // Each log entry is the program name, a space, its arguments and a newline, so no
            // arguments leaves a trailing space.
            Assert.Equal("cncnet5.exe \n", Click("PlayOnlineButton", out closed));
            Assert.True(closed);
        }

        [Fact]
        public void SkirmishSkipsTheUpdateOnlyWithSpawn1Mix()
        {
            bool closed;
            Assert.Equal("cncnet5.exe -skirmish\n", Click("SkirmishButton", out closed));
            Assert.True(closed);
            // An empty spawn1.mix is enough to add -noupdate. The finally block removes it so
            // later clicks see the folder without it.
            File.WriteAllText(Stubs + "spawn1.mix", "");
            try
            {
                Assert.Equal("cncnet5.exe -skirmish -noupdate\n", Click("SkirmishButton", out closed));
            }
            finally
            {
                File.Delete(Stubs + "spawn1.mix");
            }
        }

        [Fact]
        public void SettingsStartsTheConfigAndStaysOpen()
        {
            bool closed;
            Assert.Equal("RedAlertConfig.exe \n", Click("SettingsButton", out closed));
            // Settings starts its program but leaves the launcher open.
            Assert.False(closed);
        }

        [Fact]
        public void RaEditorStartsItsLauncherAndCloses()
        {
            bool closed;
            Assert.Equal("RedAlertEditorLauncher.exe \n", Click("MapEditor1Button", out closed));
            Assert.True(closed);
        }

        [Fact]
        public void OriginalEditorStartsEdwinAndCloses()
        {
            bool closed;
            Assert.Equal("edwin.exe \n", Click("MapEditor2Button", out closed));
            Assert.True(closed);
        }

        [Fact]
        public void ExitCloses()
        {
            bool closed;
            Assert.Null(Click("Exit1Button", out closed));
            Assert.True(closed);
        }
    }
}
