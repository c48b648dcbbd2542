using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElmeVel
{
	/// <summary>
	/// Palette that ColorPickCtrl pops up below itself: a grid of colour swatches. A click on a
	/// swatch gives its colour to the owning ColorPickCtrl, raises its ColorChange event and closes
	/// the palette; clicking elsewhere closes it with no change.
	/// </summary>
	public class ColorPaletteDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Screen position of the palette's top-left corner, set by the owner before Show.
		/// </summary>
		public Point m_objDlgPosition;
		private ColorPickCtrl m_objColorPickCtrl;
		private const int SWATCH_SIZE = 18;
		private const int SWATCH_COLUMNS = 8;
		private static readonly Color[] m_aPaletteColors = new Color[]
		{
			Color.Black, Color.Maroon, Color.Green, Color.Olive, Color.Navy, Color.Purple, Color.Teal, Color.Gray,
			Color.Silver, Color.Red, Color.Lime, Color.Yellow, Color.Blue, Color.Fuchsia, Color.Aqua, Color.White,
			Color.Orange, Color.Brown, Color.Pink, Color.Gold, Color.SkyBlue, Color.Violet, Color.Turquoise, Color.LightGreen,
			Color.DarkOrange, Color.Chocolate, Color.HotPink, Color.Khaki, Color.DodgerBlue, Color.Orchid, Color.SpringGreen, Color.DarkGray
		};

		public ColorPaletteDialog(ColorPickCtrl p_objOwner)
		{
			m_objColorPickCtrl = p_objOwner;
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.ClientSize = new Size(SWATCH_COLUMNS * SWATCH_SIZE + 4,
				(m_aPaletteColors.Length / SWATCH_COLUMNS) * SWATCH_SIZE + 4);

			for (int i = 0; i < m_aPaletteColors.Length; i++)
			{
				Button objSwatch = new Button();
				objSwatch.FlatStyle = FlatStyle.Flat;
				objSwatch.BackColor = m_aPaletteColors[i];
				objSwatch.Size = new Size(SWATCH_SIZE, SWATCH_SIZE);
				objSwatch.Location = new Point(2 + (i % SWATCH_COLUMNS) * SWATCH_SIZE, 2 + (i / SWATCH_COLUMNS) * SWATCH_SIZE);
				objSwatch.Click += new EventHandler(Swatch_Click);
				this.Controls.Add(objSwatch);
			}
			this.Deactivate += new EventHandler(ColorPaletteDialog_Deactivate);
		}

		protected override void OnLoad(EventArgs e)
		{
			this.Location = m_objDlgPosition;
			base.OnLoad(e);
		}

		private void Swatch_Click(object sender, EventArgs e)
		{
			m_objColorPickCtrl.SetButtonColor(((Button) sender).BackColor);
			m_objColorPickCtrl.FireColorChangeEvent();
			Close();
		}

		private void ColorPaletteDialog_Deactivate(object sender, EventArgs e)
		{
			Close();
		}
	}
}
