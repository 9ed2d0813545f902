/*
 * A Button that paints its own text. While the base paint runs, Text reads as empty, so the base
 * draws only the background, border and image. OnPaint then draws the stored text with a
 * StringFormat built from TextAlign. The constructor sets image-left, text-centered,
 * image-before-text layout. The redeclared ImageAlign and TextImageRelation carry matching
 * DefaultValue attributes, so the designer treats those settings as defaults.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Toolbox
{
	[ToolboxBitmap(typeof(Button))]
	public class BButton : Button
	{
		private string _text;
		/// <summary>
		/// True only while base.OnPaint runs; the Text getter reads it to hide the text from the
		/// base painter.
		/// </summary>
		private bool _basePainting;

		[
		Description("Ruft die Ausrichtung des Bilds auf dem Schaltflächen-Steuerelement ab oder legt diese fest."), 
		Category("Appearance"), 
		DefaultValue(ContentAlignment.MiddleLeft), 
		Localizable(true)
		]
		public new ContentAlignment ImageAlign
		{
			get { return base.ImageAlign; }
			set { base.ImageAlign = value; }
		}

		[
		Description("Ruft die Position von Text und Bild im Verhältnis zueinander ab oder legt diese fest."), 
		Category("Appearance"), 
		DefaultValue(TextImageRelation.ImageBeforeText), 
		Localizable(true)
		]
		public new TextImageRelation TextImageRelation
		{
			get { return base.TextImageRelation; }
			set { base.TextImageRelation = value; }
		}

		[
		Browsable(true), 
		Bindable(true), 
		Category("Appearance"), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
		]
		public override string Text
		{
			get
			{
				if (_basePainting)
				{
					return "";
				}
				return _text;
			}
			set
			{
				// The value is stored only in _text, and base.Text is never assigned; setting an
				// equal value raises no TextChanged.
				if (_text != value)
				{
					_text = value;
					// Raises TextChanged, whose base handler also repaints the button.
					this.OnTextChanged(EventArgs.Empty);
				}
			}
		}

		public BButton()
		{
			base.ImageAlign = ContentAlignment.MiddleLeft;
			base.TextAlign = ContentAlignment.MiddleCenter;
			base.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.UseVisualStyleBackColor = true;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			_basePainting = true;
			base.OnPaint(e);
			// Cleared right after the base call so Text returns the stored value again outside
			// base painting.
			_basePainting = false;

			using (StringFormat fmt = new StringFormat())
			{
				// Rows of TextAlign select the vertical LineAlignment and columns select the
				// horizontal Alignment, so BottomRight gives Far and Far, and MiddleLeft gives
				// Center and Near.
				switch(this.TextAlign)
				{
					case ContentAlignment.TopLeft:
					case ContentAlignment.TopCenter:
					case ContentAlignment.TopRight:
						fmt.LineAlignment = StringAlignment.Near;
						break;
					case ContentAlignment.MiddleLeft:
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.MiddleRight:
						fmt.LineAlignment = StringAlignment.Center;
						break;
					case ContentAlignment.BottomLeft:
					case ContentAlignment.BottomCenter:
					case ContentAlignment.BottomRight:
						fmt.LineAlignment = StringAlignment.Far;
						break;
				}
				switch (this.TextAlign)
				{
					case ContentAlignment.TopCenter:
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.BottomCenter:
						fmt.Alignment = StringAlignment.Center;
						break;
					case ContentAlignment.TopLeft:
					case ContentAlignment.MiddleLeft:
					case ContentAlignment.BottomLeft:
						fmt.Alignment = StringAlignment.Near;
						break;
					case ContentAlignment.TopRight:
					case ContentAlignment.MiddleRight:
					case ContentAlignment.BottomRight:
						fmt.Alignment = StringAlignment.Far;
						break;
				}

				// With an image, the text area starts after the image width plus a 4 pixel gap,
				// whatever ImageAlign is. A 16 pixel image on a 100 pixel wide button leaves X =
				// 20 and Width = 80.
				Rectangle rect = this.ClientRectangle;
				if (this.Image != null)
				{
					int imageOffset = this.Image.Width+4;
					rect.X += imageOffset;
					rect.Width -= imageOffset;
				}
				using (SolidBrush brush = new SolidBrush(this.ForeColor))
				{
					e.Graphics.DrawString(_text, this.Font, brush, rect, fmt);
				}
			}
		}
	}
}
