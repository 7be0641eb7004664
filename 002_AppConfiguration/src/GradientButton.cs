/*
 * Implements a custom-painted WinForms button that pre-renders one bitmap per visual state and
 * cross-fades between them. Mouse, keyboard, focus and enable events set flags in the shared
 * buttonState object and call UpdateState, which picks a target ImageState by priority and passes
 * it to StartTransition. StartTransition records the old and new states and enables a 50 ms timer;
 * each OnAnimationTick advances FrameCount and refreshes, and DrawBackground blends the two cached
 * images by FrameCount over transitionDuration. Changes that alter the cached bitmaps go through
 * BuildImages, which disposes and redraws all six, while caption text and the focus rectangle are
 * drawn live on every paint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Security;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace App.Configuration
{
	/// <summary>Raises an event when the user clicks it.</summary>
	[ToolboxBitmap(typeof(MinSizeButton))]
	[ToolboxItemFilter("System.Windows.Forms")]
	[Description("Raises an event when the user clicks it.")]
	[ToolboxItem(true)]
	public class GradientButton : Button
	{
		private Color borderColor;

		private Color pressedBorderColor;

		private Color focusGradientStart;

		private Color highlightBorderStart;

		private Color glowTopColor;

		private Color glowMiddleColor;

		/// <summary>
		/// Set in OnEnter and cleared in OnLeave; UpdateState uses it to choose the Focused state
		/// when nothing higher-priority applies.
		/// </summary>
		private bool hasFocus;

		private EventHandler borderColorChanged;

		private EventHandler appearanceChanged;

		private PaintEventHandler paintHandler;

		/// <summary>
		/// Holds one bitmap per ImageState, each sized to the client area; null until BuildImages
		/// succeeds and again after DisposeImages.
		/// </summary>
		private Dictionary<GradientButton.ImageState, Image> imageCache;

		/// <summary>
		/// Starting and ending states of the fade in progress; previousState starts as Disabled,
		/// the enum's first member, until the first transition.
		/// </summary>
		private GradientButton.ImageState previousState;

		private GradientButton.ImageState currentState;

		/// <summary>
		/// Length in milliseconds of the running fade; FrameCount counts up toward it.
		/// </summary>
		private int transitionDuration;

		private IContainer components;

		private XorTransform.ButtonState buttonState;

		public GradientButton()
		{
			// Must be created before InitializeComponent, because SetAnimationTimer stores the
			// timer inside buttonState and would throw on a null reference.
			this.buttonState = new XorTransform.ButtonState();
			this.InitializeComponent();
			base.BackColor = XmlSettingsProviderBase.GetDefaultColor(545, 616);
			this.FillColor = XmlSettingsProviderBase.GetDefaultColor(212, 157);
			this.TextColor = Color.FromArgb(21, 28, 85);
			this.borderColor = Color.FromArgb(7, 74, 229);
			this.pressedBorderColor = Color.FromArgb(153, 118, 118, 118);
			this.buttonState.HoverColor = Color.FromArgb(102, 222, 225, 225);
			this.focusGradientStart = Color.FromArgb(163, 0, 201, 253);
			this.buttonState.PressedColor = Color.FromArgb(128, 0, 201, 253);
			this.buttonState.BorderColor = Color.FromArgb(41, 0, 201, 253);
			this.buttonState.TextColor = Color.FromArgb(107, 119, 119, 119);
			this.highlightBorderStart = Color.FromArgb(252, 255, 255, 255);
			this.buttonState.DisabledColor = Color.FromArgb(183, 249, 249, 249);
			this.glowTopColor = Color.White;
			this.glowMiddleColor = Color.FromArgb(135, 242, 242, 242);
			this.buttonState.FocusColor = Color.FromArgb(102, 232, 232, 232);
			this.currentState = GradientButton.ImageState.Normal;
			// UserPaint with double buffering lets OnPaint draw everything, and the buffer avoids
			// flicker when OnAnimationTick calls Refresh every 50 ms.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			// Turning Opaque off keeps the transparent background support in effect.
			this.SetStyle(ControlStyles.Opaque, false);
		}

		public override Size GetPreferredSize(Size proposedSize)
		{
			// Enforces a minimum height of 41 and widens the base size by 4/3 with integer
			// division, so a width of 75 becomes 100 and 76 becomes 101.
			proposedSize = base.GetPreferredSize(proposedSize);
			if (proposedSize.Height < 41)
			{
				proposedSize.Height = 41;
			}
			proposedSize.Width = proposedSize.Width * 4 / 3;
			return proposedSize;
		}

		[DefaultValue(typeof(Color), "Transparent")]
		public virtual Color FillColor
		{
			get
			{
				return this.buttonState.BackColor;
			}
			set
			{
				if (this.buttonState.BackColor.Equals(value))
				{
					return;
				}
				this.buttonState.BackColor = value;
				this.UseTransparentBack = false;
				// The cached bitmaps are rebuilt only when ProductDescriptor.IsControlReady
				// returns true for this control; otherwise the new value is stored and
				// BackColorChanged is still raised.
				if (ProductDescriptor.IsControlReady(this, 283, 265))
				{
					this.BuildImages();
				}
				this.OnBackColorChanged(EventArgs.Empty);
			}
		}

		[DefaultValue(typeof(Color), "21, 28, 85")]
		public virtual Color TextColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
			}
		}

		[Category("Appearance")]
		[DefaultValue(typeof(Color), "7, 74, 229")]
		public virtual Color BorderColor
		{
			get
			{
				return this.borderColor;
			}
			set
			{
				if (this.borderColor.Equals(value))
				{
					return;
				}
				// BorderColor is read only by DrawCaption for the Hot caption, not by the cached
				// state bitmaps, so an Invalidate is enough and no rebuild is needed.
				this.borderColor = value;
				this.OnBorderColorChanged(EventArgs.Empty);
				if (ProductDescriptor.IsControlReady(this, 908, 926))
				{
					this.Invalidate();
				}
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (ProductDescriptor.IsControlReady(this, 131, 145))
			{
				this.Invalidate();
			}
		}

		[Category("Appearance")]
		[Description("Indicates whether the button should be decorated with the security shield icon.")]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool ShowShieldIcon
		{
			get
			{
				// The value is kept in buttonState.IsHovered, which DrawGlyph reads to pick which
				// bitmap is drawn into every state image.
				return this.buttonState.IsHovered;
			}
			set
			{
				if (this.buttonState.IsHovered == value)
				{
					return;
				}
				this.buttonState.IsHovered = value;
				if (ProductDescriptor.IsControlReady(this, 482, 496))
				{
					// The glyph choice is baked into the cached bitmaps, so they must be redrawn
					// before invalidating or the old glyph would stay on screen.
					this.BuildImages();
					this.Invalidate();
				}
			}
		}

		private bool IsPressedState()
		{
			// IsAnimating is set while Space is held, so keyboard presses always count as pressed;
			// a mouse press (IsFocused) counts only while IsPressed says the pointer is still
			// inside the client area.
			if (this.buttonState.IsAnimating)
			{
				return true;
			}
			if (this.buttonState.IsFocused)
			{
				return this.buttonState.IsPressed;
			}
			return false;
		}

		[Browsable(false)]
		public PushButtonState VisualState
		{
			// Checked in priority order: disabled, pressed, pointer over the button, focused or
			// default, then normal.
			get
			{
				if (!this.Enabled)
				{
					return PushButtonState.Disabled;
				}
				if (this.IsPressedState())
				{
					return PushButtonState.Pressed;
				}
				if (this.buttonState.IsPressed)
				{
					return PushButtonState.Hot;
				}
				if (this.hasFocus || this.IsDefault)
				{
					return PushButtonState.Default;
				}
				return PushButtonState.Normal;
			}
		}

		protected virtual void OnBorderColorChanged(EventArgs e)
		{
			// Each of these raise methods invokes its delegate with this control as sender, and
			// only when one is attached.
			if (this.borderColorChanged != null)
			{
				this.borderColorChanged(this, e);
			}
		}

		protected virtual void OnHoverChanged(EventArgs e)
		{
			if (this.buttonState.ClickHandler != null)
			{
				this.buttonState.ClickHandler(this, e);
			}
		}

		protected virtual void OnPressedChanged(EventArgs e)
		{
			if (this.buttonState.HoverHandler != null)
			{
				this.buttonState.HoverHandler(this, e);
			}
		}

		protected virtual void OnDisabledChanged(EventArgs e)
		{
			if (this.buttonState.LeaveHandler != null)
			{
				this.buttonState.LeaveHandler(this, e);
			}
		}

		protected virtual void OnAppearanceChanged(EventArgs e)
		{
			if (this.appearanceChanged != null)
			{
				this.appearanceChanged(this, e);
			}
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			// The state is updated before the base raises EnabledChanged, so handlers see the
			// transition already started.
			this.UpdateState();
			base.OnEnabledChanged(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			// The cached bitmaps are sized to ClientRectangle, so any size change needs a fresh
			// set.
			this.BuildImages();
			base.OnSizeChanged(e);
		}

		protected override void OnClick(EventArgs e)
		{
			// Clearing both press flags before base.OnClick raises Click means the button is
			// already fading out of Pressed while Click handlers run.
			this.buttonState.IsAnimating = false;
			this.buttonState.IsFocused = false;
			this.UpdateState();
			base.OnClick(e);
		}

		protected override void OnEnter(EventArgs e)
		{
			this.hasFocus = true;
			// IsEnabled here marks keyboard focus; it selects the Hot image in UpdateState and
			// lets DrawCaption draw the focus rectangle.
			this.buttonState.IsEnabled = true;
			this.UpdateState();
			base.OnEnter(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			// The base runs first, then every press and focus flag is cleared so a press in
			// progress cannot leave the button stuck in Pressed.
			base.OnLeave(e);
			this.hasFocus = false;
			this.buttonState.IsEnabled = false;
			this.buttonState.IsAnimating = false;
			this.buttonState.IsFocused = false;
			this.UpdateState();
			this.Invalidate();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
			{
				this.buttonState.IsAnimating = true;
				this.UpdateState();
				this.Invalidate();
			}
			base.OnKeyDown(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			// Only a Space release that ends a Space press acts; other key releases leave the
			// state alone.
			if (this.buttonState.IsAnimating)
			{
				if (e.KeyCode == Keys.Space)
				{
					this.buttonState.IsAnimating = false;
					this.UpdateState();
					this.Invalidate();
				}
			}
			base.OnKeyUp(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (!this.buttonState.IsFocused)
			{
				if (e.Button == MouseButtons.Left)
				{
					this.buttonState.IsFocused = true;
					// A mouse press clears IsEnabled, so DrawCaption stops drawing the focus
					// rectangle after the button is clicked with the mouse.
					this.buttonState.IsEnabled = false;
					this.UpdateState();
					this.Invalidate();
				}
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (this.buttonState.IsFocused)
			{
				this.buttonState.IsFocused = false;
				this.UpdateState();
				this.Invalidate();
			}
			base.OnMouseUp(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// Only drags with a button held are tracked here; plain hovering is handled by
			// OnMouseEnter and OnMouseLeave.
			if (e.Button == MouseButtons.None)
			{
				return;
			}
			Rectangle bounds = this.ClientRectangle;
			// Dragging out of the button clears IsPressed, which makes IsPressedState false and
			// the button look released until the pointer returns.
			if (bounds.Contains(e.X, e.Y))
			{
				if (!this.buttonState.IsPressed)
				{
					this.buttonState.IsPressed = true;
					this.UpdateState();
					this.Invalidate();
				}
			}
			else if (this.buttonState.IsPressed)
			{
				this.buttonState.IsPressed = false;
				this.UpdateState();
				this.Invalidate();
			}
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			this.buttonState.IsPressed = true;
			this.UpdateState();
			this.Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			this.buttonState.IsPressed = false;
			this.UpdateState();
			this.Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnPaint(PaintEventArgs pevent)
		{
			// Background comes first so the caption and focus rectangle are drawn over it, and
			// paintHandler runs last over both.
			this.DrawBackground(pevent.Graphics);
			this.DrawCaption(pevent.Graphics);
			if (this.paintHandler != null)
			{
				this.paintHandler(this, pevent);
			}
		}

		private void DrawBackground(Graphics graphics)
		{
			// Builds the bitmaps lazily on first paint if they were not built earlier.
			if (this.imageCache == null || this.imageCache.Count == 0)
			{
				this.BuildImages();
			}
			if (this.IsAnimationRunning())
			{
				using (Bitmap frame = new Bitmap(this.Size.Width, this.Size.Height))
				{
					// The old image fades out while the new fades in; with transitionDuration 200
					// and FrameCount 50 the old is drawn at 0.75 opacity and the new at 0.25.
					this.DrawFaded(frame, this.imageCache[this.previousState], (float)(this.transitionDuration - this.buttonState.FrameCount) / (float)this.transitionDuration);
					this.DrawFaded(frame, this.imageCache[this.currentState], (float)this.buttonState.FrameCount / (float)this.transitionDuration);
					graphics.DrawImage(frame, Point.Empty);
				}
				return;
			}
			graphics.DrawImage(this.imageCache[this.currentState], Point.Empty);
		}

		private void DrawFaded(Image target, Image source, float opacity)
		{
			// Identity color matrix except the alpha scale, so each pixel keeps its color and has
			// its alpha multiplied by opacity.
			float[][] matrix = new float[5][];
			matrix[0] = new float[5];
			matrix[0][0] = 1f;
			matrix[1] = new float[5];
			matrix[1][1] = 1f;
			matrix[2] = new float[5];
			matrix[2][2] = 1f;
			matrix[3] = new float[5];
			matrix[3][3] = opacity;
			matrix[4] = new float[5];
			matrix[4][4] = 1f;
			ColorMatrix colorMatrix = new ColorMatrix(matrix);
			ImageAttributes attributes = new ImageAttributes();
			attributes.ClearColorKey();
			attributes.SetColorMatrix(colorMatrix);
			// Draws the source into the target at the control's size, blending over whatever the
			// target already holds.
			using (Graphics graphics = Graphics.FromImage(target))
			{
				graphics.DrawImage(source, new Rectangle(0, 0, this.Size.Width, this.Size.Height), 0, 0, this.Size.Width, this.Size.Height, GraphicsUnit.Pixel, attributes);
			}
			attributes.Dispose();
		}

		private Image RenderStateImage(GradientButton.ImageState state)
		{
			Rectangle bounds = this.ClientRectangle;
			// A Bitmap cannot have a zero or negative size, so an empty client area is rendered as
			// 1 by 1.
			if (bounds.Width <= 0)
			{
				bounds.Width = 1;
			}
			if (bounds.Height <= 0)
			{
				bounds.Height = 1;
			}
			Bitmap image = new Bitmap(bounds.Width, bounds.Height);
			using (Graphics graphics = Graphics.FromImage(image))
			{
				graphics.Clear(Color.Transparent);
				this.DrawState(graphics, bounds, state);
			}
			return image;
		}

		private void DrawState(Graphics graphics, Rectangle bounds, GradientButton.ImageState state)
		{
			// Antialiasing is switched on for the rounded shapes and the caller's mode is put back
			// afterward.
			SmoothingMode previousMode = graphics.SmoothingMode;
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			switch (state)
			{
			case GradientButton.ImageState.Disabled:
				this.DrawGlyph(graphics, LocalizedResources.GetBitmap01());
				break;
			case GradientButton.ImageState.Pressed:
				this.DrawPressed(graphics, bounds);
				this.DrawGlyph(graphics, LocalizedResources.GetBitmap03());
				break;
			case GradientButton.ImageState.Normal:
				this.DrawGlyph(graphics, LocalizedResources.GetBitmap03());
				break;
			case GradientButton.ImageState.Hot:
				this.DrawHot(graphics, bounds);
				this.DrawGlyph(graphics, LocalizedResources.GetBitmap02());
				break;
			case GradientButton.ImageState.Focused:
				this.DrawFocused(graphics, bounds);
				this.DrawGlyph(graphics, LocalizedResources.GetBitmap03());
				break;
			case GradientButton.ImageState.FocusedPulse:
				this.DrawFocusedPulse(graphics, bounds);
				this.DrawGlyph(graphics, LocalizedResources.GetBitmap03());
				break;
			}
			graphics.SmoothingMode = previousMode;
		}

		private void DrawGlyph(Graphics graphics, Image arrow)
		{
			// When the flag is set, GetBitmap20 replaces the bitmap passed in and is drawn two
			// pixels further right and down.
			if (this.buttonState.IsHovered)
			{
				graphics.DrawImage(LocalizedResources.GetBitmap20(), 10, 14);
			}
			else
			{
				graphics.DrawImage(arrow, 8, 12);
			}
		}

		private void DrawPressed(Graphics graphics, Rectangle bounds)
		{
			Rectangle outline = bounds;
			// One pixel is taken off width and height so the right and bottom edges of the pen
			// stay inside the bitmap.
			outline.Width -= 1;
			outline.Height -= 1;
			using (GraphicsPath path = GradientButton.CreateRoundedPath(outline, 3))
			{
				using (Pen pen = new Pen(this.pressedBorderColor))
				{
					graphics.DrawPath(pen, path);
				}
				// The fill is painted after the outline, over its inner half.
				using (SolidBrush brush = new SolidBrush(this.buttonState.HoverColor))
				{
					graphics.FillPath(brush, path);
				}
			}
		}

		private void DrawHot(Graphics graphics, Rectangle bounds)
		{
			Rectangle outline = bounds;
			outline.Width -= 1;
			outline.Height -= 1;
			using (GraphicsPath path = GradientButton.CreateRoundedPath(outline, 3))
			{
				using (Pen pen = new Pen(this.buttonState.TextColor))
				{
					graphics.DrawPath(pen, path);
				}
			}
			// The inner outline sits one pixel inside the outer one, with a smaller corner radius
			// to follow it.
			outline.Inflate(-1, -1);
			using (GraphicsPath innerPath = GradientButton.CreateRoundedPath(outline, 2))
			{
				using (LinearGradientBrush borderBrush = new LinearGradientBrush(outline, this.highlightBorderStart, this.buttonState.DisabledColor, LinearGradientMode.Vertical))
				{
					using (Pen pen = new Pen(borderBrush))
					{
						graphics.DrawPath(pen, innerPath);
					}
				}
				// Heights up to 39 get one gradient; the inner height is the client height minus
				// 3, so the minimum preferred height of 41 gives 38 and the split fill starts at a
				// client height of 43.
				if (outline.Height < 40)
				{
					using (LinearGradientBrush brush = new LinearGradientBrush(outline, this.glowTopColor, this.glowMiddleColor, LinearGradientMode.Vertical))
					{
						graphics.FillPath(brush, innerPath);
					}
					return;
				}
				// The top 75 percent fades from glowTopColor to glowMiddleColor and the bottom 25
				// percent from glowMiddleColor to FocusColor; for an inner height of 40 that is 30
				// and 10 pixels.
				RectangleF top = outline;
				top.Height = top.Height * 0.75f;
				RectangleF bottom = outline;
				bottom.Height = bottom.Height - top.Height;
				bottom.Y = bottom.Y + top.Height;
				using (LinearGradientBrush topBrush = new LinearGradientBrush(top, this.glowTopColor, this.glowMiddleColor, LinearGradientMode.Vertical))
				{
					// Clipping limits each gradient to its band while both fill the same rounded
					// path, and ResetClip keeps the clip from leaking into later drawing.
					graphics.SetClip(top);
					graphics.FillPath(topBrush, innerPath);
					graphics.ResetClip();
				}
				using (LinearGradientBrush bottomBrush = new LinearGradientBrush(bottom, this.glowMiddleColor, this.buttonState.FocusColor, LinearGradientMode.Vertical))
				{
					graphics.SetClip(bottom);
					graphics.FillPath(bottomBrush, innerPath);
					graphics.ResetClip();
				}
			}
		}

		private void DrawFocused(Graphics graphics, Rectangle bounds)
		{
			Rectangle outline = bounds;
			// Shifting right by one and shrinking by three leaves one pixel free on the left and
			// two on the right.
			outline.Width -= 3;
			outline.X += 1;
			outline.Height -= 1;
			using (GraphicsPath path = GradientButton.CreateRoundedPath(outline, 3))
			{
				using (LinearGradientBrush brush = new LinearGradientBrush(outline, this.focusGradientStart, this.buttonState.PressedColor, LinearGradientMode.Vertical))
				{
					using (Pen pen = new Pen(brush))
					{
						graphics.DrawPath(pen, path);
					}
				}
			}
		}

		private void DrawFocusedPulse(Graphics graphics, Rectangle bounds)
		{
			Rectangle outline = bounds;
			outline.Width -= 3;
			outline.X += 1;
			outline.Height -= 1;
			using (GraphicsPath path = GradientButton.CreateRoundedPath(outline, 3))
			{
				using (Pen pen = new Pen(this.buttonState.BorderColor))
				{
					graphics.DrawPath(pen, path);
				}
			}
		}

		private void DrawCaption(Graphics graphics)
		{
			// The focus rectangle, inset 4 pixels, appears only while buttonState.IsEnabled is
			// set, which OnEnter sets and mouse presses and OnLeave clear.
			if (ProductDescriptor.IsControlReady(this, 499, 480) && this.ShowFocusCues && this.buttonState.IsEnabled)
			{
				Rectangle focusBounds = this.ClientRectangle;
				focusBounds.Inflate(-4, -4);
				ControlPaint.DrawFocusRectangle(graphics, focusBounds);
			}
			// Dividing the size by 0.75 enlarges the font by a third, so a 9 point font is drawn
			// at 12 points.
			using (Font font = new Font(this.Font.Name, this.Font.Size / 0.75f, this.Font.Style, GraphicsUnit.Point, this.Font.GdiCharSet, this.Font.GdiVerticalFont))
			{
				if (!this.Enabled)
				{
					// Caption color follows state: gray when disabled, BorderColor when Hot,
					// otherwise TextColor, always at the fixed point (28, 12).
					TextRenderer.DrawText(graphics, this.Text, font, new Point(28, 12), Color.Gray, Color.Transparent);
				}
				else if (this.VisualState == PushButtonState.Hot)
				{
					TextRenderer.DrawText(graphics, this.Text, font, new Point(28, 12), this.BorderColor, Color.Transparent);
				}
				else
				{
					TextRenderer.DrawText(graphics, this.Text, font, new Point(28, 12), this.TextColor, Color.Transparent);
				}
			}
		}

		private static GraphicsPath CreateRoundedPath(Rectangle bounds, int radius)
		{
			GraphicsPath path = new GraphicsPath();
			int x = bounds.X;
			int y = bounds.Y;
			int width = bounds.Width;
			int height = bounds.Height;
			// Shifting left by one doubles the radius; radius 3 gives 6 by 6 arc boxes.
			int diameter = radius << 1;
			// Corners are added clockwise from the top left, starting at 180 degrees, with
			// straight lines joining each pair of arcs before CloseFigure.
			path.AddArc(x, y, diameter, diameter, 180f, 90f);
			path.AddLine(x + radius, y, x + width - radius, y);
			path.AddArc(x + width - diameter, y, diameter, diameter, 270f, 90f);
			path.AddLine(x + width, y + radius, x + width, y + height - radius);
			path.AddArc(x + width - diameter, y + height - diameter, diameter, diameter, 0f, 90f);
			path.AddLine(x + width - radius, y + height, x + radius, y + height);
			path.AddArc(x, y + height - diameter, diameter, diameter, 90f, 90f);
			path.AddLine(x, y + height - radius, x, y + radius);
			path.CloseFigure();
			return path;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public FlatButtonAppearance ButtonAppearance
		{
			get
			{
				return base.FlatAppearance;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public FlatStyle ButtonFlatStyle
		{
			get
			{
				return base.FlatStyle;
			}
			set
			{
				base.FlatStyle = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool UseTransparentBack
		{
			get
			{
				return base.UseVisualStyleBackColor;
			}
			set
			{
				base.UseVisualStyleBackColor = value;
			}
		}

		private void BuildImages()
		{
			// Old bitmaps are disposed first, so the control holds no images when
			// ProductDescriptor.IsControlReady returns false.
			this.DisposeImages();
			if (!ProductDescriptor.IsControlReady(this, 107, 121))
			{
				return;
			}
			if (this.imageCache != null)
			{
				return;
			}
			this.imageCache = new Dictionary<GradientButton.ImageState, Image>();
			this.imageCache.Add(GradientButton.ImageState.Disabled, this.RenderStateImage(GradientButton.ImageState.Disabled));
			this.imageCache.Add(GradientButton.ImageState.Pressed, this.RenderStateImage(GradientButton.ImageState.Pressed));
			this.imageCache.Add(GradientButton.ImageState.Normal, this.RenderStateImage(GradientButton.ImageState.Normal));
			this.imageCache.Add(GradientButton.ImageState.Hot, this.RenderStateImage(GradientButton.ImageState.Hot));
			this.imageCache.Add(GradientButton.ImageState.Focused, this.RenderStateImage(GradientButton.ImageState.Focused));
			this.imageCache.Add(GradientButton.ImageState.FocusedPulse, this.RenderStateImage(GradientButton.ImageState.FocusedPulse));
		}

		private void DisposeImages()
		{
			if (this.imageCache == null)
			{
				return;
			}
			// Every one of the six entries is disposed before the dictionary is dropped, so their
			// GDI resources are freed.
			this.imageCache[GradientButton.ImageState.Disabled].Dispose();
			this.imageCache[GradientButton.ImageState.Pressed].Dispose();
			this.imageCache[GradientButton.ImageState.Normal].Dispose();
			this.imageCache[GradientButton.ImageState.Hot].Dispose();
			this.imageCache[GradientButton.ImageState.Focused].Dispose();
			this.imageCache[GradientButton.ImageState.FocusedPulse].Dispose();
			this.imageCache.Clear();
			this.imageCache = null;
		}

		private bool IsAnimationRunning()
		{
			// A fade counts as running while the timer is enabled; StartTransition enables it and
			// OnAnimationTick disables it at the end of a non-focus fade.
			return this.GetAnimationTimer().Enabled;
		}

		private void UpdateState()
		{
			// The first matching condition wins; Hot is chosen while the pointer is over the
			// button or it has keyboard focus through OnEnter.
			if (!this.Enabled)
			{
				this.StartTransition(GradientButton.ImageState.Disabled, 200);
				return;
			}
			if (this.IsPressedState())
			{
				this.StartTransition(GradientButton.ImageState.Pressed, 200);
				return;
			}
			if (this.buttonState.IsPressed || this.buttonState.IsEnabled)
			{
				this.StartTransition(GradientButton.ImageState.Hot, 200);
				return;
			}
			if (this.hasFocus)
			{
				// Leaving Hot for Focused fades slowly over 1000 ms, while other changes into
				// Focused take 200 ms.
				if (this.currentState == GradientButton.ImageState.Hot)
				{
					this.StartTransition(GradientButton.ImageState.Focused, 1000);
				}
				else
				{
					this.StartTransition(GradientButton.ImageState.Focused, 200);
				}
				return;
			}
			// Release from Pressed returns to Normal in 200 ms; every other path to Normal takes
			// 1000 ms.
			if (this.currentState == GradientButton.ImageState.Pressed)
			{
				this.StartTransition(GradientButton.ImageState.Normal, 200);
			}
			else
			{
				this.StartTransition(GradientButton.ImageState.Normal, 1000);
			}
		}

		private void StartTransition(GradientButton.ImageState target, int duration)
		{
			// Nothing happens, and the timer is not touched, when the target is already the
			// current state.
			if (this.currentState == target)
			{
				return;
			}
			// Reversing a fade keeps the visible blend: going Normal to Hot over 200 ms with
			// FrameCount 50, then back to Normal over 1000 ms, gives FrameCount (200 - 50) * 1000
			// / 200 = 750, so Normal starts at 0.75 opacity just as it was.
			if (this.previousState == target)
			{
				this.buttonState.FrameCount = this.transitionDuration == 0 ? 0 : (this.transitionDuration - this.buttonState.FrameCount) * duration / this.transitionDuration;
				this.transitionDuration = duration;
				this.previousState = this.currentState;
				this.currentState = target;
			}
			else
			{
				this.transitionDuration = duration;
				this.buttonState.FrameCount = 0;
				this.previousState = this.currentState;
				this.currentState = target;
			}
			this.GetAnimationTimer().Enabled = true;
		}

		private void OnAnimationTick(object sender, EventArgs e)
		{
			// A tick already queued after the timer was disabled is ignored.
			if (!this.GetAnimationTimer().Enabled)
			{
				return;
			}
			// FrameCount advances by the timer interval, so it counts elapsed milliseconds.
			this.buttonState.FrameCount = this.buttonState.FrameCount + this.GetAnimationTimer().Interval;
			if (this.buttonState.FrameCount > this.transitionDuration)
			{
				this.buttonState.FrameCount = this.transitionDuration;
				// Focused and FocusedPulse swap endlessly on 2000 ms fades while focused, keeping
				// the timer running; any other finished fade stops the timer.
				if (this.currentState == GradientButton.ImageState.Focused | this.currentState == GradientButton.ImageState.FocusedPulse)
				{
					if (this.currentState == GradientButton.ImageState.Focused)
					{
						this.previousState = GradientButton.ImageState.Focused;
						this.currentState = GradientButton.ImageState.FocusedPulse;
					}
					else
					{
						this.previousState = GradientButton.ImageState.FocusedPulse;
						this.currentState = GradientButton.ImageState.Focused;
					}
					this.buttonState.FrameCount = 0;
					this.transitionDuration = 2000;
				}
				else
				{
					this.GetAnimationTimer().Enabled = false;
				}
			}
			// Refresh repaints at once, so each tick draws the updated blend.
			this.Refresh();
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && this.components != null)
				{
					this.components.Dispose();
					this.DisposeImages();
				}
			}
			finally
			{
				// Base disposal runs in finally so it happens even if releasing the components or
				// images throws.
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// The timer is owned by components, so disposing components disposes it; its 50 ms
		/// interval sets the step OnAnimationTick adds to FrameCount.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.SetAnimationTimer(new Timer(this.components));
			this.SuspendLayout();
			this.GetAnimationTimer().Interval = 50;
			this.ResumeLayout(false);
		}

		internal Timer GetAnimationTimer()
		{
			return this.buttonState.AnimationTimer;
		}

		internal void SetAnimationTimer(Timer value)
		{
			// The tick handler is detached from the old timer before replacement so only the
			// current timer drives the animation.
			if (this.buttonState.AnimationTimer != null)
			{
				this.buttonState.AnimationTimer.Tick -= new EventHandler(this.OnAnimationTick);
			}
			this.buttonState.AnimationTimer = value;
			if (this.buttonState.AnimationTimer != null)
			{
				this.buttonState.AnimationTimer.Tick += new EventHandler(this.OnAnimationTick);
			}
		}

		[SecuritySafeCritical]
		internal static string NormalizeText(string value, char unused, int reserved)
		{
			// Only value is used; it is lowercased with the current culture, and the other
			// parameters are ignored.
			return value.ToLower();
		}

		[SecuritySafeCritical]
		internal static void DeleteFileSafe(string path, int unused, short reserved)
		{
			// Both extra parameters are ignored; File.Delete does not throw when the file does not
			// exist.
			File.Delete(path);
		}

		[SecuritySafeCritical]
		internal static int AddColumnStyle(TableLayoutColumnStyleCollection styles, ColumnStyle style, char unused, short reserved)
		{
			// Returns the index that the collection assigns to the added style; the other
			// parameters are ignored.
			return styles.Add(style);
		}

		/// <summary>
		/// Keys of imageCache; each member has its own bitmap, drawn by DrawState.
		/// </summary>
		private enum ImageState
		{
			Disabled,
			Pressed,
			Normal,
			Hot,
			Focused,
			FocusedPulse
		}
	}
}
