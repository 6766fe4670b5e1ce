/*
 * Extends PictureBox into a tile that swaps between a normal and a hover set of background image,
 * border colour and label colour while the mouse is over it. OnMouseEnter and OnMouseLeave flip
 * the shared Hover_ flag and copy the matching image into the base BackgroundImage. OnPaint reads
 * the same flag to pick the border and label colours, then draws them over what the base painted.
 * The image setters write through to the base only when their own set is the one showing. Colour,
 * font and text setters repaint at once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BrareTro.Forms
{
    /// <summary>
    /// Tile with a label and a border, each in a normal colour and image and a hover colour and
    /// image; the hover ones show while the mouse is over it.
    /// </summary>
    public class TPictureBox : PictureBox
    {
        /// <summary>
        /// Set only by the mouse enter and leave handlers; every paint and both image setters read
        /// it to choose the normal or the hover value.
        /// </summary>
        private bool Hover_ = false;

        private Color BorderColor_ = Color.Black;
        [DefaultValue(typeof(Color), "Black")]
        public Color BorderColor
        {
            get
            {
                return this.BorderColor_;
            }
            set
            {
                this.BorderColor_ = value;
                // Refresh repaints now, so a colour change shows even when no image changes.
                base.Refresh();
            }
        }

        private Color BorderColorHover_ = Color.Black;
        [DefaultValue(typeof(Color), "Black")]
        public Color BorderColorHover
        {
            get
            {
                return this.BorderColorHover_;
            }
            set
            {
                this.BorderColorHover_ = value;
                base.Refresh();
            }
        }

        private Color LabelColor_ = Color.Black;
        [DefaultValue(typeof(Color), "Black")]
        public Color LabelColor
        {
            get
            {
                return this.LabelColor_;
            }
            set
            {
                this.LabelColor_ = value;
                base.Refresh();
            }
        }

        private Color LabelColorHover_ = Color.Black;
        [DefaultValue(typeof(Color), "Black")]
        public Color LabelColorHover
        {
            get
            {
                return this.LabelColorHover_;
            }
            set
            {
                this.LabelColorHover_ = value;
                base.Refresh();
            }
        }

        /// <summary>
        /// Has no DefaultValue attribute, unlike the other properties.
        /// </summary>
        private Font LabelFont_ = Control.DefaultFont;
        public Font LabelFont
        {
            get
            {
                return this.LabelFont_;
            }
            set
            {
                this.LabelFont_ = value;
                base.Refresh();
            }
        }

        private string LabelText_ = null;
        [DefaultValue((string)null)]
        public string LabelText
        {
            get
            {
                return this.LabelText_;
            }
            set
            {
                this.LabelText_ = value;
                base.Refresh();
            }
        }

        private Image TBackgroundImage_ = null;
        /// <summary>
        /// Shown as the background image while the mouse is not over the tile.
        /// </summary>
        [DefaultValue((string)null)]
        public Image TBackgroundImage
        {
            get
            {
                return this.TBackgroundImage_;
            }
            set
            {
                this.TBackgroundImage_ = value;
                // While hovering, only store the image; OnMouseLeave puts it in place when the
                // mouse leaves.
                if (!this.Hover_) base.BackgroundImage = value;
            }
        }

        private Image TBackgroundImageHover_ = null;
        [DefaultValue((string)null)]
        public Image TBackgroundImageHover
        {
            get
            {
                return this.TBackgroundImageHover_;
            }
            set
            {
                this.TBackgroundImageHover_ = value;
                // Mirror of the normal-image setter: it goes on screen only while the mouse is
                // over the tile.
                if (this.Hover_) base.BackgroundImage = value;
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // The base handler runs first, so MouseEnter subscribers see the tile before it
            // switches to hover.
            base.OnMouseEnter(e);

            this.Hover_ = true;
            base.BackgroundImage = this.TBackgroundImageHover_;
            // The border and label colours come from Hover_ in OnPaint, so the whole tile is
            // queued for repainting.
            base.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            this.Hover_ = false;
            // Restores whatever TBackgroundImage holds at this moment, including a value set while
            // the mouse was over the tile.
            base.BackgroundImage = this.TBackgroundImage_;
            base.Invalidate();
        }

        /// <summary>
        /// The border runs along the edge of the tile, and the label is centred 10 pixels above its
        /// bottom edge.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The base draws the background image first, so the border and label land on top of
            // it.
            base.OnPaint(e);

            ControlPaint.DrawBorder(e.Graphics, base.ClientRectangle, this.Hover_ ? this.BorderColorHover_ : this.BorderColor_, ButtonBorderStyle.Solid);
            // With TextFormatFlags.Bottom the text sits on this rectangle's lower edge; for a tile
            // 100 pixels high the rectangle ends at y 90.
            Rectangle labelRectangle = new Rectangle(0, 0, base.ClientSize.Width, base.ClientSize.Height - 10);
            TextRenderer.DrawText(e.Graphics, this.LabelText_, this.LabelFont_, labelRectangle, this.Hover_ ? this.LabelColorHover_ : this.LabelColor_, TextFormatFlags.HorizontalCenter | TextFormatFlags.Bottom);
        }
    }
}
