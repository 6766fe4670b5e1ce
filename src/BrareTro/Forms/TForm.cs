/*
 * Provides a borderless window that draws its own frame and rebuilds the moving, resizing and
 * title-button behaviour that the system frame would normally supply. The image and line-border
 * properties feed OnPaintBackground. It tiles the edge images, stamps the corner images over them
 * and draws an inset line border on top, and those setters call Refresh so a change shows at once.
 * WndProc answers the non-client hit test itself: a band ResizeBorderSize pixels wide along the
 * client edges becomes resize handles, and the rest of the free client area becomes a drag
 * caption. Three PictureBox buttons are created in the constructor, placed against the top-right
 * corner by OnResize, and wired to minimize, toggle maximize and close. DrawShadow is read only
 * through CreateParams, so it matters when the window handle is created.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrareTro.Forms
{
    /// <summary>
    /// Derived forms set the border properties, through code or the designer, and get painting, hit
    /// testing and title buttons from the overrides below.
    /// </summary>
    public class TForm : Form
    {
        // Border images

        private Image BorderTopImage_ = null;
        /// <summary>
        /// A null image means that edge is skipped when painting, and the null DefaultValue lets
        /// the designer leave an unset image out. Each image setter below stores the value and then
        /// calls Refresh, so the window repaints immediately with the new border.
        /// </summary>
        [DefaultValue((string)null)]
        public Image BorderTopImage
        {
            get
            {
                return this.BorderTopImage_;
            }
            set
            {
                this.BorderTopImage_ = value;
                base.Refresh();
            }
        }

        private Image BorderRightImage_ = null;
        [DefaultValue((string)null)]
        public Image BorderRightImage
        {
            get
            {
                return this.BorderRightImage_;
            }
            set
            {
                this.BorderRightImage_ = value;
                base.Refresh();
            }
        }

        private Image BorderBottomImage_ = null;
        [DefaultValue((string)null)]
        public Image BorderBottomImage
        {
            get
            {
                return this.BorderBottomImage_;
            }
            set
            {
                this.BorderBottomImage_ = value;
                base.Refresh();
            }
        }

        private Image BorderLeftImage_ = null;
        [DefaultValue((string)null)]
        public Image BorderLeftImage
        {
            get
            {
                return this.BorderLeftImage_;
            }
            set
            {
                this.BorderLeftImage_ = value;
                base.Refresh();
            }
        }

        /// <summary>
        /// Corner images are painted after all four edges, so a corner covers the first or last
        /// edge tile wherever the two overlap.
        /// </summary>
        private Image BorderTopLeftCornerImage_ = null;
        [DefaultValue((string)null)]
        public Image BorderTopLeftCornerImage
        {
            get
            {
                return this.BorderTopLeftCornerImage_;
            }
            set
            {
                this.BorderTopLeftCornerImage_ = value;
                base.Refresh();
            }
        }

        private Image BorderTopRightCornerImage_ = null;
        [DefaultValue((string)null)]
        public Image BorderTopRightCornerImage
        {
            get
            {
                return this.BorderTopRightCornerImage_;
            }
            set
            {
                this.BorderTopRightCornerImage_ = value;
                base.Refresh();
            }
        }

        private Image BorderBottomRightCornerImage_ = null;
        [DefaultValue((string)null)]
        public Image BorderBottomRightCornerImage
        {
            get
            {
                return this.BorderBottomRightCornerImage_;
            }
            set
            {
                this.BorderBottomRightCornerImage_ = value;
                base.Refresh();
            }
        }

        private Image BorderBottomLeftCornerImage_ = null;
        [DefaultValue((string)null)]
        public Image BorderBottomLeftCornerImage
        {
            get
            {
                return this.BorderBottomLeftCornerImage_;
            }
            set
            {
                this.BorderBottomLeftCornerImage_ = value;
                base.Refresh();
            }
        }

        // Line border properties

        private int LineBorderSize_ = 0;
        /// <summary>
        /// Number of one-pixel rectangles drawn inward from the client edge; zero or a negative
        /// value makes the drawing loop run no passes, so no line border appears.
        /// </summary>
        [DefaultValue(0)]
        public int LineBorderSize
        {
            get
            {
                return this.LineBorderSize_;
            }
            set
            {
                this.LineBorderSize_ = value;
                base.Refresh();
            }
        }

        private Color LineBorderColor_ = Color.Black;
        /// <summary>
        /// Colour used for every pass of the line border; the setter repaints so the change is
        /// visible at once.
        /// </summary>
        [DefaultValue(typeof(Color), "Black")]
        public Color LineBorderColor
        {
            get
            {
                return this.LineBorderColor_;
            }
            set
            {
                this.LineBorderColor_ = value;
                base.Refresh();
            }
        }

        // Misc properties

        private int ResizeBorderSize_ = 5;
        /// <summary>
        /// Width in pixels of the band along each client edge that WndProc treats as a resize
        /// handle; the setter does not repaint because the value is only read during hit testing.
        /// </summary>
        [DefaultValue(5)]
        public int ResizeBorderSize
        {
            get
            {
                return this.ResizeBorderSize_;
            }
            set
            {
                this.ResizeBorderSize_ = value;
            }
        }

        /// <summary>
        /// When false, WndProc skips every resize test but still turns free client area into
        /// caption, so the window can be dragged but not resized.
        /// </summary>
        private bool IsSizeable_ = true;
        [DefaultValue(true)]
        public bool IsSizeable
        {
            get
            {
                return this.IsSizeable_;
            }
            set
            {
                this.IsSizeable_ = value;
            }
        }

        /// <summary>
        /// Read only inside CreateParams, which WinForms consults when it creates the window
        /// handle, so changing it on a live window has no effect until the handle is recreated.
        /// </summary>
        private bool DrawShadow_ = true;
        [DefaultValue(true)]
        public bool DrawShadow
        {
            get
            {
                return this.DrawShadow_;
            }
            set
            {
                this.DrawShadow_ = value;
            }
        }

        /// <summary>
        /// When false, WndProc drops the non-client double-click message before the base handler
        /// sees it. Because free client area is reported as caption, this also stops double-clicks
        /// on the background from maximizing.
        /// </summary>
        private bool DoubleClickMaximize_ = true;
        [DefaultValue(true)]
        public bool DoubleClickMaximize
        {
            get
            {
                return this.DoubleClickMaximize_;
            }
            set
            {
                this.DoubleClickMaximize_ = value;
            }
        }

        /// <summary>
        /// Public so derived forms can set images, visibility or starting locations; OnResize
        /// overwrites their locations on every resize.
        /// </summary>
        public PictureBox MinimizeButton = new PictureBox();
        public PictureBox WindowStateButton = new PictureBox();
        public PictureBox ExitButton = new PictureBox();

        /// <summary>
        /// With no system border, resizing and moving fall entirely to WndProc. ResizeRedraw
        /// repaints the whole background on each resize, so the right and bottom tiles and the line
        /// border follow the new size. The buttons get sizes here but no usable positions; OnResize
        /// places them.
        /// </summary>
        public TForm()
        {
            base.FormBorderStyle = FormBorderStyle.None;
            base.DoubleBuffered = true;
            base.ResizeRedraw = true;

            this.Controls.Add(this.MinimizeButton);
            this.Controls.Add(this.WindowStateButton);
            this.Controls.Add(this.ExitButton);

            this.ExitButton.BackgroundImageLayout = ImageLayout.Stretch;
            this.ExitButton.Cursor = Cursors.Hand;
            this.ExitButton.Size = new Size(28, 28);
            this.ExitButton.Margin = new Padding(0);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.TabIndex = 14;
            this.ExitButton.TabStop = false;
            this.ExitButton.Anchor = AnchorStyles.None;

            this.ExitButton.Click += new EventHandler(this.ExitButton_Click);

            this.WindowStateButton.BackgroundImageLayout = ImageLayout.Stretch;
            this.WindowStateButton.Cursor = Cursors.Hand;
            this.WindowStateButton.Size = new Size(28, 28);
            this.WindowStateButton.Margin = new Padding(0);
            this.WindowStateButton.Name = "WindowStateButton";
            this.WindowStateButton.TabIndex = 13;
            this.WindowStateButton.TabStop = false;
            this.WindowStateButton.Anchor = AnchorStyles.None;

            this.WindowStateButton.Click += new EventHandler(this.WindowStateButton_Click);

            this.MinimizeButton.BackgroundImageLayout = ImageLayout.Stretch;
            this.MinimizeButton.Cursor = Cursors.Hand;
            this.MinimizeButton.Size = new Size(28, 28);
            this.MinimizeButton.Margin = new Padding(0);
            this.MinimizeButton.Name = "MinimizeButton";
            this.MinimizeButton.TabIndex = 12;
            this.MinimizeButton.TabStop = false;
            this.MinimizeButton.Anchor = AnchorStyles.None;

            this.MinimizeButton.Click += new EventHandler(this.MinimizeButton_Click);
        }

        /// <summary>
        /// Lays the buttons out right to left from the top-right corner, 22 pixels in from the
        /// right edge and 5 pixels down. With a client width of 709 and 28-pixel buttons,
        /// ExitButton lands at x 659, WindowStateButton at 631 and MinimizeButton at 603.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Button location

            this.ExitButton.Location = new Point(this.ClientSize.Width - (this.ExitButton.Width + 22), 5);
            this.WindowStateButton.Location = new Point(this.ExitButton.Location.X - this.WindowStateButton.Width, 5);
            this.MinimizeButton.Location = new Point(this.WindowStateButton.Location.X - this.MinimizeButton.Width, 5);
        }

        /// <summary>
        /// Paints the base background first, then edges, corners and the line border in that order,
        /// each later layer over the earlier ones.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            // ClientRectangle starts at 0,0, so its width and height double as the right and
            // bottom coordinates used below.
            Rectangle clientRectangle = base.ClientRectangle;

            // Draw border images

            if (this.BorderTopImage_ != null)
            {
                Image TopImage = this.BorderTopImage_;
                e.Graphics.DrawImageUnscaledAndClipped(TopImage, new Rectangle(0, 0, TopImage.Width, TopImage.Height));

                // Tiles the top edge from x 0 rightward at native size, without stretching. With a
                // 100-pixel tile on a 709-pixel client, tiles go at 0, 100 … 700 and the loop
                // stops at 800; the last tile is clipped by the window.
                int NextWidth = TopImage.Width;
                while (clientRectangle.Width > NextWidth)
                {
                    e.Graphics.DrawImageUnscaledAndClipped(TopImage, new Rectangle(NextWidth, 0, TopImage.Width, TopImage.Height));
                    NextWidth += TopImage.Width;
                }
            }
            if (this.BorderBottomImage_ != null)
            {
                Image BottomImage = this.BorderBottomImage_;
                // The bottom row is aligned so the image's lower edge meets the client bottom: y =
                // height − image height. For example, 477 − 20 = 457 with a 20-pixel image.
                e.Graphics.DrawImageUnscaledAndClipped(BottomImage, new Rectangle(0, clientRectangle.Height - BottomImage.Height, BottomImage.Width, BottomImage.Height));

                int NextWidth = BottomImage.Width;
                while (clientRectangle.Width > NextWidth)
                {
                    e.Graphics.DrawImageUnscaledAndClipped(BottomImage, new Rectangle(NextWidth, clientRectangle.Height - BottomImage.Height, BottomImage.Width, BottomImage.Height));
                    NextWidth += BottomImage.Width;
                }
            }
            if (this.BorderLeftImage_ != null)
            {
                Image LeftImage = this.BorderLeftImage_;
                // Tiles downward from y 0 in the same way as the top edge, so the first left tile
                // overlaps the first top tile at the origin.
                e.Graphics.DrawImageUnscaledAndClipped(LeftImage, new Rectangle(0, 0, LeftImage.Width, LeftImage.Height));

                int NextHeight = LeftImage.Height;
                while (clientRectangle.Height > NextHeight)
                {
                    e.Graphics.DrawImageUnscaledAndClipped(LeftImage, new Rectangle(0, NextHeight, LeftImage.Width, LeftImage.Height));
                    NextHeight += LeftImage.Height;
                }
            }
            if (this.BorderRightImage_ != null)
            {
                Image RightImage = this.BorderRightImage_;
                // The right column is aligned so the image's right edge meets the client edge: x =
                // width − image width.
                e.Graphics.DrawImageUnscaledAndClipped(RightImage, new Rectangle(clientRectangle.Width - RightImage.Width, 0, RightImage.Width, RightImage.Height));

                int NextHeight = RightImage.Height;
                while (clientRectangle.Height > NextHeight)
                {
                    e.Graphics.DrawImageUnscaledAndClipped(RightImage, new Rectangle(clientRectangle.Width - RightImage.Width, NextHeight, RightImage.Width, RightImage.Height));
                    NextHeight += RightImage.Height;
                }
            }

            if (this.BorderTopLeftCornerImage_ != null)
            {
                Image TopLeftCornerImage = this.BorderTopLeftCornerImage_;
                e.Graphics.DrawImageUnscaledAndClipped(TopLeftCornerImage, new Rectangle(0, 0, TopLeftCornerImage.Width, TopLeftCornerImage.Height));
            }
            if (this.BorderTopRightCornerImage_ != null)
            {
                Image TopRightCornerImage = this.BorderTopRightCornerImage_;
                e.Graphics.DrawImageUnscaledAndClipped(TopRightCornerImage, new Rectangle(clientRectangle.Width - TopRightCornerImage.Width, 0, TopRightCornerImage.Width, TopRightCornerImage.Height));
            }
            if (this.BorderBottomLeftCornerImage_ != null)
            {
                Image BottomLeftCornerImage = this.BorderBottomLeftCornerImage_;
                e.Graphics.DrawImageUnscaledAndClipped(BottomLeftCornerImage, new Rectangle(0, clientRectangle.Height - BottomLeftCornerImage.Height, BottomLeftCornerImage.Width, BottomLeftCornerImage.Height));
            }
            if (this.BorderBottomRightCornerImage_ != null)
            {
                Image BottomRightCornerImage = this.BorderBottomRightCornerImage_;
                e.Graphics.DrawImageUnscaledAndClipped(BottomRightCornerImage, new Rectangle(clientRectangle.Width - BottomRightCornerImage.Width, clientRectangle.Height - BottomRightCornerImage.Height, BottomRightCornerImage.Width, BottomRightCornerImage.Height));
            }

            // Draw line border, one rectangle per pixel of its size.
            for (int LineCursor = 0; LineCursor < this.LineBorderSize_; LineCursor++)
            {
                // A new pen is created for each pass and disposed by the using block when that
                // pass ends.
                using (Pen pen = new Pen(this.LineBorderColor_))
                {
                    // Each pass moves in by LineCursor on every side. The size subtracts 1 +
                    // 2×LineCursor because DrawRectangle covers width + 1 pixels. With size 5 on a
                    // 709×477 client, pass 0 outlines x 0..708 and y 0..476, and pass 4 draws at
                    // (4,4) sized 700×468, giving a solid 5-pixel frame.
                    e.Graphics.DrawRectangle(pen, clientRectangle.X + LineCursor, clientRectangle.Y + LineCursor, clientRectangle.Width - (1 + LineCursor * 2), clientRectangle.Height - (1 + LineCursor * 2));
                }
            }
        }

        /// <summary>
        /// Intercepts the non-client double click (0xA3) and the non-client hit test (0x84). The
        /// hit-test result tells Windows which part of the window lies under the cursor. Every
        /// other message goes to the base handler unchanged, and so does hit testing while
        /// maximized.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Disable double click maximize.
            if (m.Msg == 0xA3 && !this.DoubleClickMaximize_)
                return;

            // Resize when not maximized.
            if (m.Msg == 0x84 && this.WindowState != FormWindowState.Maximized)
            {
                // Every test below also requires ClientSize.Height >= ResizeBorderSize, so a
                // window shorter than the band gets no resize handles at all.
                if (this.IsSizeable)
                {
                    // LParam packs screen coordinates with x in the low 16 bits and y in the high
                    // 16. The casts to short keep them signed for positions left of or above the
                    // primary screen: 0x0064FFF6 gives x −10 and y 100 before conversion to client
                    // coordinates.
                    Point lp = this.PointToClient(new Point((short)(m.LParam.ToInt64() & 0xFFFF), (short)((m.LParam.ToInt64() & 0xFFFF0000) >> 16)));

                    // Bottom Right Corner:
                    if (lp.X >= this.ClientSize.Width - this.ResizeBorderSize_ && lp.Y >= this.ClientSize.Height - this.ResizeBorderSize_ && this.ClientSize.Height >= this.ResizeBorderSize_)
                    {
                        // Corners are tested before edges, so a point inside two bands gets a
                        // diagonal resize. IsMirrored swaps the left and right codes for
                        // right-to-left layouts. Example: with size 5 on a 709×477 client, the
                        // point (706, 474) passes x >= 704 and y >= 472.
                        m.Result = (IntPtr)(this.IsMirrored ? 16 : 17); // HitTest Result: HTBOTTOMRIGHT 
                        return;
                    }

                    // Bottom Left Corner:
                    else if (lp.X <= this.ResizeBorderSize_ && lp.Y >= this.ClientSize.Height - this.ResizeBorderSize_ && this.ClientSize.Height >= this.ResizeBorderSize_)
                    {
                        m.Result = (IntPtr)(this.IsMirrored ? 17 : 16); // HitTest Result: HTBOTTOMLEFT
                        return;
                    }
                    // Top Left Corner:
                    else if (lp.X <= this.ResizeBorderSize_ && lp.Y <= this.ResizeBorderSize_ && this.ClientSize.Height >= this.ResizeBorderSize_)
                    {
                        m.Result = (IntPtr)(this.IsMirrored ? 14 : 13); // HitTest Result: HTTOPLEFT 
                        return;
                    }
                    // Top Right Corner:
                    else if (lp.X >= this.ClientSize.Width - this.ResizeBorderSize_ && lp.Y <= this.ResizeBorderSize_ && this.ClientSize.Height >= this.ResizeBorderSize_)
                    {
                        m.Result = (IntPtr)(this.IsMirrored ? 13 : 14); // HitTest Result: HTTOPRIGHT
                        return;
                    }
                    // Top Border:
                    else if (lp.Y <= this.ResizeBorderSize_ && this.ClientSize.Height >= this.ResizeBorderSize_)
                    {
                        // Top and bottom have no mirrored counterpart, so these codes are used as
                        // they are.
                        m.Result = (IntPtr)12; // HitTest Result: HTTOP
                        return;
                    }
                    // Bottom Border:
                    else if (lp.Y >= this.ClientSize.Height - this.ResizeBorderSize_ && this.ClientSize.Height >= this.ResizeBorderSize_)
                    {
                        m.Result = (IntPtr)15; // HitTest Result: HTBOTTOM
                        return;
                    }
                    // Left Border:
                    else if (lp.X <= this.ResizeBorderSize_ && this.ClientSize.Height >= this.ResizeBorderSize_)
                    {
                        m.Result = (IntPtr)(this.IsMirrored ? 11 : 10); // HitTest Result: HTLEFT
                        return;
                    }
                    // Right Border:
                    else if (lp.X >= this.ClientSize.Width - this.ResizeBorderSize_ && this.ClientSize.Height >= this.ResizeBorderSize_)
                    {
                        m.Result = (IntPtr)(this.IsMirrored ? 10 : 11); // HitTest Result: HTRIGHT
                        return;
                    }
                }

                // Reached when no band matched or IsSizeable is false. The base handler classifies
                // the point, and points over child controls are answered by those controls, so the
                // buttons still receive clicks.
                base.WndProc(ref m);

                // Only the client result (1) is rewritten; any other result from the base handler
                // passes through untouched.
                if ((int)m.Result == 0x01) m.Result = (IntPtr)0x02; // Change from client to caption
                return;
            }

            // While maximized, the custom hit test is skipped, so the background neither resizes
            // nor drags the window.
            base.WndProc(ref m);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                // Starts from the base parameters so the settings WinForms derives from form
                // properties are kept, then ORs in the extra bits.
                CreateParams cp = base.CreateParams;

                if (this.DrawShadow_) cp.ClassStyle |= 0x00020000; // Enable drop shadow.
                cp.Style |= 0x00020000 | 0x02000000; // Enable minimize box and clip children.

                return cp;
            }
        }

        private void MinimizeButton_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Any state other than Maximized, including Minimized, switches to Maximized; only a
        /// maximized window goes back to Normal.
        /// </summary>
        private void WindowStateButton_Click(object sender, EventArgs e)
        {
            this.WindowState = this.WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
        }

        /// <summary>
        /// Close raises the usual closing events, so a derived form can still cancel it.
        /// </summary>
        private void ExitButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
