/*
 * Draws a Windows Forms button as a gradient-filled rounded shape with a border, text and an
 * optional image. Its input handlers move a private draw state between normal, hot, pressed,
 * focused and disabled, and swap the border brush between the normal and focus colours. Each state
 * change repaints the control. OnPaint first copies the parent's background into the button so
 * that the area outside the rounded shape matches the parent. It then fills the shape and draws
 * the text and then the image on top. Mouse-up raises a custom ButtonClickEvent that carries the
 * pointer position.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Reflection;

namespace ElmeVel
{
  /// <summary>
  /// Gradient Button Control
  /// </summary>
  public class GradientButton : System.Windows.Forms.Button
  {
    #region Enums

    /// <summary>
    /// The value is cast to int and passed to Utility.GetRoundedPath, so Left to Circle travel as 0
    /// to 4.
    /// </summary>
    private enum e_ButtonAllign
    {
      Left,
      Top,
      Right,
      Down,
      Circle
    }

    /// <summary>
    /// Numbering starts at 1, so 0 is not a defined member. DrawBevelButton singles out only
    /// Pressed, so every other change of state matters only because it triggers a repaint.
    /// </summary>
    private enum e_ButtonState
    {
      Normal = 1,
      Hot = 2,
      Pressed = 3,
      Disabled = 4,
      Focused = 5
    }
    #endregion

    #region Properties

    /// <summary>
    /// When true, the fill colours follow m_bUseToggleColor, which flips on each enabled mouse
    /// down, and the Pressed state no longer sets them.
    /// </summary>
    [Category("Is Toggle type button")]
    [Description("Indicates whether the button is a toggle type button.")]
    public bool IsToggleType
    {
      get { return m_bIsToggleType; }
      set
      {
        m_bIsToggleType = value;
        Invalidate();
      }
    }

    /// <summary>
    /// Any value is stored here; the drawing methods clamp it against the control's size each time
    /// they paint.
    /// </summary>
    [Description("This specifies the radius of curvature at the button corners.")]
    [Category("Corner radius")]
    public int CornerRadius
    {
      get { return m_nCornerRadius; }
      set
      {
        m_nCornerRadius = value;
        Invalidate();
      }
    }

    /// <summary>
    /// Any int is cast to the enum without a range check, so values outside 0 to 4 are stored as
    /// they are.
    /// </summary>
    [Category("Button Allignment")]
    [Description("This specifies the allignment of the button.")]
    public int ButtonAllign
    {
      get { return (int)m_ButtonAllign; }
      set
      {
        m_ButtonAllign = (e_ButtonAllign)value;
        Invalidate();
      }
    }

    [Description("This color is the gradient start color in normal state")]
    [Category("Gradient color")]
    public Color GradientLightColor
    {
      get { return m_objNormalStateGradientColor1; }
      set
      {
        m_objNormalStateGradientColor1 = value;
        Invalidate();
      }
    }

    [Description("This color is the gradient end color in normal state")]
    [Category("Gradient color")]
    public Color GradientDarkColor
    {
      get { return m_objNormalStateGradientColor2; }
      set
      {
        m_objNormalStateGradientColor2 = value;
        Invalidate();
      }
    }

    [Description("This color is the gradient start color in mouse down state")]
    [Category("Gradient color")]
    public Color MouseDownLightColor
    {
      get { return m_objClickStateGradientColor1; }
      set
      {
        m_objClickStateGradientColor1 = value;
        Invalidate();
      }
    }

    [Description("This color is the gradient end color in mouse down state")]
    [Category("Gradient color")]
    public Color MouseDownDarkColor
    {
      get { return m_objClickStateGradientColor2; }
      set
      {
        m_objClickStateGradientColor2 = value;
        Invalidate();
      }
    }

    [Description("Border color for button in its normal state")]
    [Category("Button border color")]
    public Color BorderColor
    {
      get { return m_objBorderColor; }
      set
      {
        m_objBorderColor = value;
        Invalidate();
      }
    }

    [Description("Border color for button when focused")]
    [Category("Button border color")]
    public Color FocusBorderColor
    {
      get { return m_objFocusBorderColor; }
      set
      {
        m_objFocusBorderColor = value;
        Invalidate();
      }
    }

    [Description("Gradient mode for the button.")]
    [Category("Linear gradient mode")]
    public LinearGradientMode GradientMode
    {
      get { return m_objGradientMode; }
      set
      {
        m_objGradientMode = value;
        Invalidate();
      }
    }

    /// <summary>
    /// The setter ignores values that are not defined members and values equal to the current
    /// state, so it calls Invalidate only on a real change.
    /// </summary>
    private e_ButtonState ButtonDrawState
    {
      get { return m_ButtonDrawState; }
      set
      {
        if (Enum.IsDefined(typeof(e_ButtonState), value))
        {
          if (m_ButtonDrawState.Equals(value))
            return;
          m_ButtonDrawState = value;
          Invalidate();
        }
      }
    }

    /// <summary>
    /// Offsetting Bounds by -Left and -Top gives a rectangle at 0,0 of the control's own size,
    /// which is the client-coordinate space that mouse positions use.
    /// </summary>
    private Region ControlRegion
    {
      get
      {
        Rectangle regionRectangle = Bounds;

        regionRectangle.Offset(-Left, -Top);

        return new Region(regionRectangle);
      }
    }
    #endregion

    #region Constructors

    /// <summary>
    /// DoubleBuffer draws each paint off screen before showing it, and ResizeRedraw repaints the
    /// whole control when its size changes.
    /// </summary>
    public GradientButton()
    {
      InitializeComponent();

      SetStyle(ControlStyles.DoubleBuffer, true);
      SetStyle(ControlStyles.ResizeRedraw, true);

      // Initialize properties.
      m_objNormalStateGradientColor1 = Color.FromArgb(64, 132, 203);
      m_objNormalStateGradientColor2 = Color.FromArgb(166, 210, 255);

      m_objClickStateGradientColor1 = Color.FromArgb(255, 203, 127);
      m_objClickStateGradientColor2 = Color.FromArgb(205, 122, 0);

      m_objBorderColor = Color.FromArgb(64, 132, 203);

      m_objFocusBorderColor = Color.FromArgb(205, 122, 0);

      m_objGradientMode = LinearGradientMode.Vertical;

      m_nCornerRadius = 0;

      // Other initializations.
      m_bIsKeyDown = false;

      m_bIsToggleType = false;
      m_bUseToggleColor = false;

      m_ButtonDrawState = e_ButtonState.Normal;

      // The brush is built from ClientRectangle at construction time, and DrawBevelButton builds a
      // new one on every paint.
      m_objGradBrush = new LinearGradientBrush(ClientRectangle,
          m_objNormalStateGradientColor1,
          m_objNormalStateGradientColor2, m_objGradientMode);

      m_objBorderBrush = new SolidBrush(m_objBorderColor);
    }
    #endregion

    #region Methods

    /// <summary>
    /// The shown code only ever assigns null to components, so in practice this passes straight on
    /// to the base Dispose.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// It adds a MouseMove handler that runs alongside the OnMouseMove override.
    /// </summary>
    private void InitializeComponent()
    {
      this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GradientButton_MouseMove);

    }

    /// <summary>
    /// The order sets the layering: the parent's background goes down first, then the shape and
    /// border, then the text, and the image last, so an image overlapping the text covers it.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      Rectangle rect = new Rectangle(0, 0, Width, Height);

      // The text rectangle sits 4 pixels inside every edge, and DrawButtonText removes 2 more.
      rect.Inflate(-4, -4);

      DrawParentBackground(e.Graphics);

      DrawBevelButton(e.Graphics);

      DrawButtonText(e.Graphics, rect);

      DrawButtonImage(e.Graphics);
    }

    protected override void OnBackColorChanged(EventArgs e)
    {
      base.OnBackColorChanged(e);
      Invalidate();
    }

    /// <summary>
    /// Space (0x20) shows the pressed look and sets m_bIsKeyDown, which stops the mouse handlers
    /// from switching to the hot state while the key is held.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e)
    {
      base.OnKeyDown(e);

      if (!Enabled)
        return;

      if (e.KeyValue == 0x20) // Space
      {
        m_bIsKeyDown = true;
        ButtonDrawState = e_ButtonState.Pressed;
      }
    }

    /// <summary>
    /// There is no Enabled check here, so releasing Space always clears the flag and requests the
    /// focused state.
    /// </summary>
    protected override void OnKeyUp(KeyEventArgs e)
    {
      base.OnKeyUp(e);

      if (e.KeyValue == 0x20) // Space
      {
        m_bIsKeyDown = false;
        ButtonDrawState = e_ButtonState.Focused;
      }
    }

    /// <summary>
    /// The border brush switches to the focus colour even when the button is disabled or the key is
    /// held.
    /// </summary>
    protected override void OnMouseEnter(EventArgs e)
    {
      base.OnMouseEnter(e);

      if (Enabled && !m_bIsKeyDown)
      {
        ButtonDrawState = e_ButtonState.Hot;
      }
      m_objBorderBrush = new SolidBrush(m_objFocusBorderColor);
    }

    /// <summary>
    /// A default button falls back to the focused look instead of the normal one.
    /// </summary>
    protected override void OnMouseLeave(EventArgs e)
    {
      base.OnMouseLeave(e);

      if (Enabled && !m_bIsKeyDown)
      {
        if (this.IsDefault == true)
        {
          ButtonDrawState = e_ButtonState.Focused;
        }
        else
        {
          ButtonDrawState = e_ButtonState.Normal;
        }
      }
      m_objBorderBrush = new SolidBrush(m_objBorderColor);
    }

    /// <summary>
    /// The toggle flag flips for any mouse button, while only the left button shows the pressed
    /// state.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);

      if (!Enabled)
        return;

      if (e.Button == MouseButtons.Left)
      {
        ButtonDrawState = e_ButtonState.Pressed;
      }
      m_bUseToggleColor = !m_bUseToggleColor;
    }

    /// <summary>
    /// Only the state change depends on Enabled; ButtonClickEvent is raised with the release
    /// position in every case.
    /// </summary>
    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);

      if (Enabled)
      {
        ButtonDrawState = e_ButtonState.Focused;
      }
      FireButtonClickEvent(new Point(e.X, e.Y));
    }

    /// <summary>
    /// Holding the left button over the control keeps it pressed. Otherwise, while Space is not
    /// held, moving the pointer sets the hot state and the focus border.
    /// </summary>
    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);

      if (!Enabled)
        return;

      if (ControlRegion.IsVisible(e.X, e.Y) && e.Button == MouseButtons.Left)
      {
        ButtonDrawState = e_ButtonState.Pressed;
        return;
      }

      if (m_bIsKeyDown)
        return;
      ButtonDrawState = e_ButtonState.Hot;
      m_objBorderBrush = new SolidBrush(m_objFocusBorderColor);
    }

    /// <summary>
    /// Whether or not the control is enabled, gaining focus selects the focus border brush.
    /// </summary>
    protected override void OnGotFocus(EventArgs e)
    {
      base.OnGotFocus(e);

      if (Enabled)
        ButtonDrawState = e_ButtonState.Focused;

      m_objBorderBrush = new SolidBrush(m_objFocusBorderColor);
    }

    protected override void OnLostFocus(EventArgs e)
    {
      base.OnLostFocus(e);

      if (Enabled)
        ButtonDrawState = e_ButtonState.Normal;

      m_objBorderBrush = new SolidBrush(m_objBorderColor);
    }

    /// <summary>
    /// The visual state follows Enabled, and the text and image drawing also check Enabled
    /// directly.
    /// </summary>
    protected override void OnEnabledChanged(EventArgs e)
    {
      base.OnEnabledChanged(e);

      if (Enabled)
        ButtonDrawState = e_ButtonState.Normal;
      else
        ButtonDrawState = e_ButtonState.Disabled;
    }

    protected override void OnChangeUICues(UICuesEventArgs e)
    {
      base.OnChangeUICues(e);
    }

    /// <summary>
    /// Calling base.OnLostFocus directly skips this class's override, so the draw state stays as
    /// OnMouseUp left it.
    /// </summary>
    protected override void OnClick(EventArgs e)
    {
      base.OnClick(e);

      base.OnLostFocus(EventArgs.Empty);
    }

    protected override void OnDoubleClick(EventArgs e)
    {
      base.OnDoubleClick(e);

      base.OnLostFocus(EventArgs.Empty);
    }

    /// <summary>
    /// The button paints a copy of its parent's background, so it subscribes to the new parent's
    /// Resize event in order to repaint when that parent changes size.
    /// </summary>
    protected override void OnParentChanged(EventArgs e)
    {
      base.OnParentChanged(e);

      m_objParent = this.Parent;

      if (m_objParent != null)
        m_objParent.Resize += new EventHandler(m_objParent_Resize);
    }

    /// <summary>
    /// Builds the rounded path and clips the control to it, then fills the gradient and draws the
    /// border. The corner length comes from CornerRadius, clamped to the control's size.
    /// </summary>
    private void DrawBevelButton(Graphics g)
    {
      Rectangle buttonRect = new Rectangle(0, 0, Width, Height);

      int curveLength = m_nCornerRadius;

      // For example, with Height 30 and Width 100, a radius of 0 or of 50 becomes 28. With Height
      // 30 and Width 20, a radius of 0 becomes 28 and is then cut to 18.
      if (curveLength <= 0)
      {
        curveLength = Height - 2;
      }

      if (curveLength >= Height)
      {
        curveLength = Height - 2;
      }

      if (curveLength >= Width)
      {
        curveLength = Width - 2;
      }

      GraphicsPath buttonPath = Utility.GetRoundedPath(buttonRect,
        curveLength, (int)m_ButtonAllign);

      // Setting Region clips the window to the rounded shape, so pixels outside it show whatever
      // lies beneath rather than this control.
      Region = new Region(buttonPath);

      g.SmoothingMode = SmoothingMode.AntiAlias;
      g.InterpolationMode = InterpolationMode.HighQualityBicubic;
      g.CompositingQuality = CompositingQuality.GammaCorrected;

      Color buttonColor1;
      Color buttonColor2;
      // A normal button uses the mouse-down colours only while the state is Pressed, whereas a
      // toggle button keeps them until the next mouse down flips the flag back.
      if (IsToggleType == false)
      {
        if (ButtonDrawState == e_ButtonState.Pressed)
        {
          buttonColor1 = MouseDownLightColor;
          buttonColor2 = MouseDownDarkColor;
        }
        else
        {
          buttonColor1 = GradientLightColor;
          buttonColor2 = GradientDarkColor;
        }
      }
      else
      {
        if (m_bUseToggleColor == true)
        {
          buttonColor1 = MouseDownLightColor;
          buttonColor2 = MouseDownDarkColor;
        }
        else
        {
          buttonColor1 = GradientLightColor;
          buttonColor2 = GradientDarkColor;
        }
      }
      // Create a new linear gradient with the current states...
      m_objGradBrush = new LinearGradientBrush(buttonRect,
        buttonColor1, buttonColor2, GradientMode);

      // Record current blend...
      m_objGradBrush.LinearColors = new Color[] { buttonColor2, buttonColor1 };

      // Draw filled button.
      buttonRect.Inflate(-1, -1);
      // The fill path is rebuilt 1 pixel inside the full rectangle so that the border widened from
      // it stays mostly within the clipped region.
      buttonPath = Utility.GetRoundedPath(buttonRect,
        curveLength, (int)m_ButtonAllign);
      g.FillPath(m_objGradBrush, buttonPath);

      // Draw border.
      buttonPath.Widen(new Pen(m_objBorderBrush, 3.0f));
      // Widen turns the fill outline into a band 3 pixels wide, and filling that band with the
      // current border brush draws the border.
      g.FillPath(m_objBorderBrush, buttonPath);

      m_objGradBrush.GammaCorrection = true;
      buttonPath.Dispose();
    }

    /// <summary>
    /// Corner alignments move the text inward by half the clamped corner length so that it clears
    /// the curve, and disabled text is drawn in the embossed disabled style.
    /// </summary>
    private void DrawButtonText(Graphics g, Rectangle r)
    {
      SolidBrush sb = new SolidBrush(ForeColor);
      if (!Enabled)
        sb.Color = SystemColors.GrayText;

      StringFormat format = new StringFormat();
      // The clamp here uses half the size. With Height 30 and a radius of 20, 20 >= 15 gives 13,
      // so the indent is 6.
      int curveLength = m_nCornerRadius;
      if (curveLength >= this.Height / 2)
        curveLength = this.Height / 2 - 2;

      if (curveLength >= this.Width / 2)
        curveLength = this.Width / 2 - 2;

      int indent = curveLength / 2;
      bool indentOn = true;
      // Only the four corner alignments indent, and the default branch covers BottomRight.
      // Inflate(-indent, 0) narrows the rectangle on both the left and the right.
      switch (TextAlign)
      {
        case ContentAlignment.TopLeft:
          format.Alignment = StringAlignment.Near;
          format.LineAlignment = StringAlignment.Near;
          if (indentOn)
          {
            r.Inflate(-indent, 0);
          }
          break;
        case ContentAlignment.TopCenter:
          format.Alignment = StringAlignment.Center;
          format.LineAlignment = StringAlignment.Near;
          break;
        case ContentAlignment.TopRight:
          format.Alignment = StringAlignment.Far;
          format.LineAlignment = StringAlignment.Near;
          if (indentOn)
          {
            r.Inflate(-indent, 0);
          }
          break;
        case ContentAlignment.MiddleLeft:
          format.Alignment = StringAlignment.Near;
          format.LineAlignment = StringAlignment.Center;
          break;
        case ContentAlignment.MiddleCenter:
          format.Alignment = StringAlignment.Center;
          format.LineAlignment = StringAlignment.Center;
          break;
        case ContentAlignment.MiddleRight:
          format.Alignment = StringAlignment.Far;
          format.LineAlignment = StringAlignment.Center;
          break;
        case ContentAlignment.BottomLeft:
          format.Alignment = StringAlignment.Near;
          format.LineAlignment = StringAlignment.Far;
          if (indentOn)
          {
            r.Inflate(-indent, 0);
          }
          break;
        case ContentAlignment.BottomCenter:
          format.Alignment = StringAlignment.Center;
          format.LineAlignment = StringAlignment.Far;
          break;
        default:
          format.Alignment = StringAlignment.Far;
          format.LineAlignment = StringAlignment.Far;
          if (indentOn)
          {
            r.Inflate(-indent, 0);
          }
          break;
      }

      r.Inflate(-2, -2);
      if (Enabled)
      {
        g.DrawString(Text, Font, sb, r, format);
      }
      else
      {
        ControlPaint.DrawStringDisabled(g, Text, Font, BackColor, r, format);
      }
    }

    /// <summary>
    /// The image is placed 7 pixels from the edges it aligns to, corner placements move inward by
    /// the same indent the text uses, and a disabled button draws it greyed.
    /// </summary>
    private void DrawButtonImage(Graphics g)
    {
      if (Image == null)
        return;

      int curveLength = m_nCornerRadius;
      if (curveLength >= this.Height / 2)
        curveLength = this.Height / 2 - 2;

      if (curveLength >= this.Width / 2)
        curveLength = this.Width / 2 - 2;

      int indent = curveLength / 2;
      bool indentOn = true;
      Point imgPt = new Point(0);
      // For example, with Width 100, an image 16 wide and an indent of 6, TopRight gives an X of
      // 100 - 16 - 7 - 6 = 71.
      switch (ImageAlign)
      {
        case ContentAlignment.TopLeft:
          imgPt.X = 7;
          imgPt.Y = 7;
          if (indentOn)
            imgPt.Offset(indent, 0);
          break;
        case ContentAlignment.TopCenter:
          imgPt.X = Width / 2 - Image.Width / 2;
          imgPt.Y = 7;
          break;
        case ContentAlignment.TopRight:
          imgPt.X = Width - Image.Width - 7;
          imgPt.Y = 7;
          if (indentOn)
            imgPt.Offset(-indent, 0);
          break;
        case ContentAlignment.MiddleLeft:
          imgPt.X = 7;
          imgPt.Y = Height / 2 - Image.Height / 2;
          break;
        case ContentAlignment.MiddleCenter:
          imgPt.X = Width / 2 - Image.Width / 2;
          imgPt.Y = Height / 2 - Image.Height / 2;
          break;
        case ContentAlignment.MiddleRight:
          imgPt.X = Width - Image.Width - 7;
          imgPt.Y = Height / 2 - Image.Height / 2;
          break;
        case ContentAlignment.BottomLeft:
          imgPt.X = 7;
          imgPt.Y = Height - Image.Height - 7;
          if (indentOn)
            imgPt.Offset(indent, 0);
          break;
        case ContentAlignment.BottomCenter:
          imgPt.X = Width / 2 - Image.Width / 2;
          imgPt.Y = Height - Image.Height - 7;
          break;
        default:
          imgPt.X = Width - Image.Width - 7;
          imgPt.Y = Height - Image.Height - 7;
          if (indentOn)
            imgPt.Offset(-indent, 0);
          break;
      }

      if (Enabled)
      {
        g.DrawImage(Image, imgPt.X, imgPt.Y);
      }
      else
      {
        ControlPaint.DrawImageDisabled(g, Image, imgPt.X, imgPt.Y, BackColor);
      }
    }

    /// <summary>
    /// Renders the parent's background into a bitmap of the parent's size, then copies the part
    /// under this button's Bounds to 0,0 so that the button looks see-through.
    /// </summary>
    private void DrawParentBackground(Graphics g)
    {
      Bitmap bmp = new Bitmap(Parent.Width, Parent.Height);
      Graphics bmpGraph = System.Drawing.Graphics.FromImage(bmp);
      bmpGraph.Clear(Parent.BackColor);

      // Draw back ground image...
      if (Parent.BackgroundImage != null)
      {
        TextureBrush backgroundBrush = new TextureBrush(Parent.BackgroundImage);
        bmpGraph.FillRectangle(backgroundBrush, 0, 0, bmp.Width, bmp.Height);
        backgroundBrush.Dispose();
      }


      // The parent's public properties are scanned for any property of type PictureBoxSizeMode and
      // for one named Image, and the scan stops once both are found.
      PropertyInfo[] parentProperties = Parent.GetType().GetProperties();
      bool hasSizeMode = false;
      bool hasImage = false;
      Bitmap parentImage = null;
      PictureBoxSizeMode parentSizeMode = PictureBoxSizeMode.Normal;
      foreach (PropertyInfo pi in parentProperties)
      {
        if (pi.PropertyType == typeof(PictureBoxSizeMode))
          hasSizeMode = true;
        else if (pi.Name == "Image")
          hasImage = true;

        if (hasSizeMode && hasImage)
          break;
      }

      if (hasImage)
      {
        try
        {
          // A failing read, such as an Image that is not a Bitmap, is swallowed and leaves
          // parentImage null.
          parentImage = new Bitmap((Bitmap)Parent.GetType().InvokeMember("Image",
              BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public,
              null, Parent, null));
        }
        catch
        {
        }
      }

      if (hasSizeMode)
      {
        try
        {
          // The value is read by the name SizeMode, and any exception here, including one from a
          // null parentImage in the CenterImage branch, is swallowed.
          parentSizeMode = (PictureBoxSizeMode)Parent.GetType().InvokeMember("SizeMode",
              BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public,
              null, Parent, null);

          if (parentSizeMode == PictureBoxSizeMode.CenterImage)
          {
            bmpGraph.DrawImage(parentImage, bmp.Width / 2 - parentImage.Width / 2,
                bmp.Height / 2 - parentImage.Height / 2);
          }
          else if (parentSizeMode == PictureBoxSizeMode.StretchImage)
            parentImage = new Bitmap(parentImage, Parent.Size);
        }
        catch
        {
        }
      }

      // The centred case has already drawn its image, so it is skipped here; every other mode
      // draws the possibly stretched image at the origin.
      if ((parentImage != null) && (parentSizeMode != PictureBoxSizeMode.CenterImage))
        bmpGraph.DrawImage(parentImage, 0, 0);

      // Bounds is in the parent's coordinates, which match the bitmap's, so this copies exactly
      // the strip of background behind the button.
      g.DrawImage(bmp, 0, 0, Bounds, GraphicsUnit.Pixel);

      bmp.Dispose();
      bmpGraph.Dispose();
    }

    /// <summary>
    /// Any resize of the parent moves its background relative to the button, so the button
    /// repaints.
    /// </summary>
    private void m_objParent_Resize(object sender, EventArgs e)
    {
      Invalidate();
    }

    /// <summary>
    /// Adds the pixels of bitmap2 channel by channel onto bitmap1 at offset X, Y, with each sum
    /// capped at 255, for example 200 + 100 gives 255. It writes the given alpha and returns
    /// bitmap1 itself, now modified.
    /// </summary>
    private Bitmap trueColorMix(Bitmap bitmap1, Bitmap bitmap2, int X, int Y, byte alpha)
    {
      int r, g, b;

      for (int x = 0; x < bitmap2.Width; x++)
      {
        for (int y = 0; y < bitmap2.Height; y++)
        {
          Color color1 = bitmap1.GetPixel(x + X, y + Y);
          Color color2 = bitmap2.GetPixel(x, y);
          r = color1.R + color2.R;
          if (r > 255)
          {
            r = 255;
          }
          g = color1.G + color2.G;
          if (g > 255)
          {
            g = 255;
          }
          b = color1.B + color2.B;
          if (b > 255)
          {
            b = 255;
          }

          bitmap1.SetPixel(x + X, y + Y, Color.FromArgb(alpha, (byte)r, (byte)g, (byte)b));
        }
      }

      return bitmap1;

    }

    /// <summary>
    /// Stores the pointer position in the X and Y fields and repaints on every move.
    /// </summary>
    private void GradientButton_MouseMove(object sender, MouseEventArgs e)
    {
      X = e.X;
      Y = e.Y;
      Invalidate();
    }

    /// <summary>
    /// Like the ButtonAllign setter, this casts without a range check and repaints.
    /// </summary>
    public void SetButtonAllign(int p_nAllign)
    {
      m_ButtonAllign = (e_ButtonAllign)p_nAllign;
      Invalidate();
    }

    /// <summary>
    /// The click point is exposed through a property named ButtonClickEvent, the same name as the
    /// event.
    /// </summary>
    public class ButtonClickEventHandlerArgs : EventArgs
    {
      private Point m_nPoint;

      public ButtonClickEventHandlerArgs(Point p_nPoint)
      {
        m_nPoint = p_nPoint;
      }

      public Point ButtonClickEvent
      {
        get { return m_nPoint; }
        set { m_nPoint = value; }
      }
    }

    public delegate void ButtonClickEventHandler(object sender,
      ButtonClickEventHandlerArgs e);

    public event ButtonClickEventHandler ButtonClickEvent;

    /// <summary>
    /// Exceptions thrown by subscribers are caught and discarded, so a failing handler neither
    /// reaches the mouse-up code nor leads to a report.
    /// </summary>
    private void FireButtonClickEvent(Point p_Point)
    {
      ButtonClickEventHandlerArgs e = new
        ButtonClickEventHandlerArgs(p_Point);
      try
      {
        if (ButtonClickEvent != null)
        {
          this.ButtonClickEvent(this, e);
        }
      }
      catch
      {
      }
    }
    #endregion

    #region Fields

    private Container components = null; // Required designer variable.

    private LinearGradientBrush m_objGradBrush;
    private SolidBrush m_objBorderBrush;

    private Color m_objNormalStateGradientColor1;
    private Color m_objNormalStateGradientColor2;

    private Color m_objClickStateGradientColor1;
    private Color m_objClickStateGradientColor2;

    private Color m_objBorderColor;

    private Color m_objFocusBorderColor;

    /// <summary>
    /// Holds the current parent so that OnParentChanged can attach the Resize handler to it.
    /// </summary>
    public Control m_objParent;

    private LinearGradientMode m_objGradientMode;

    private int m_nCornerRadius;

    /// <summary>
    /// This is true between a Space key down and the matching key up.
    /// </summary>
    private bool m_bIsKeyDown;
    private bool m_bIsToggleType;
    /// <summary>
    /// Only DrawBevelButton reads this flag, and only when IsToggleType is true.
    /// </summary>
    private bool m_bUseToggleColor;

    private e_ButtonState m_ButtonDrawState;

    private e_ButtonAllign m_ButtonAllign;

    /// <summary>
    /// These are set by GradientButton_MouseMove.
    /// </summary>
    private int X;
    private int Y;
    #endregion
  }
}
