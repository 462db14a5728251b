/*
 * Shows a small top-most message window with a bold caption, a body text and an OK button that
 * closes it, all drawn over a gradient-filled panel. InitializeComponent builds the controls,
 * places both labels and the button inside the nested GradientPanel, and docks that panel to fill
 * the form. The form's caption, text and gradient-color properties pass straight through to the
 * labels and the panel. GradientPanel keeps its look in seven private fields: each setter stores a
 * value and invalidates, and OnPaint reads them all to rebuild the brush on every paint.
 */
using Startup;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ProgressDemo
{
    internal partial class MessageBoxForm : Form
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MessageBoxForm()
        {
            InitHelper.EmptyHook();
            MessageBoxForm.PrepareForm(this);
            // The caption, text and gradient properties below dereference controls that
            // InitializeComponent creates, so it has to finish before any of them are used.
            this.InitializeComponent();
        }

        /// <summary>
        /// Snag_Caption and MessageBoxCaption both read and write label1.Text, so a value set
        /// through one is returned by the other.
        /// </summary>
        public string Snag_Caption
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.label1.Text;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.label1.Text = value;
            }
        }

        public string MessageBoxCaption
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.label1.Text;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.label1.Text = value;
            }
        }

        /// <summary>
        /// Snag_Text and MessageBoxText share label2.Text in the same way; label2 is anchored on
        /// all four sides, so long text gets the space that is left above the button.
        /// </summary>
        public string Snag_Text
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.label2.Text;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.label2.Text = value;
            }
        }

        public string MessageBoxText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.label2.Text;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.label2.Text = value;
            }
        }

        /// <summary>
        /// Gradient_Begin and MessageBoxGradientBegin are two names for the panel's start color;
        /// setting either one goes through SetGradientBegin and repaints the panel.
        /// </summary>
        public Color Gradient_Begin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.panel1.GetGradientBegin();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.panel1.SetGradientBegin(value);
            }
        }

        public Color MessageBoxGradientBegin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.panel1.GetGradientBegin();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.panel1.SetGradientBegin(value);
            }
        }

        /// <summary>
        /// MessageBoxGradientEnd and Gradient_End both map to the panel's end color, with the same
        /// repaint on set.
        /// </summary>
        public Color MessageBoxGradientEnd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.panel1.GetGradientEnd();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.panel1.SetGradientEnd(value);
            }
        }

        public Color Gradient_End
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.panel1.GetGradientEnd();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.panel1.SetGradientEnd(value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit Dispose, not during
            // finalization, when other managed objects may already be gone.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Overrides the panel's constructor defaults with a White start and a light blue end. With
        /// vertical and blended both true and diagonal false, OnPaint draws a top-to-bottom fade
        /// from white to blue; reversed is true but has no effect because diagonal is false. Layout
        /// is suspended while the controls are added and sized, then resumed once without forcing
        /// an immediate layout pass. The OK button is anchored to the bottom-right, so it stays in
        /// the corner if the client size changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.panel1 = new MessageBoxForm.GradientPanel();
            this.label2 = new Label();
            this.label1 = new Label();
            this.button1 = new Button();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.panel1.SetGradientBegin(Color.White);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.button1);
            this.panel1.SetDiagonal(false);
            this.panel1.SetReversed(true);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.SetGradientEnd(Color.FromArgb(157, 211, 252));
            this.panel1.SetVerticalGradient(true);
            this.panel1.SetBlended(true);
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.SetUseBellShape(false);
            this.panel1.Size = new Size(282, 154);
            this.panel1.TabIndex = 0;
            this.label2.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(8, 32);
            this.label2.Name = "label2";
            this.label2.Size = new Size(268, 88);
            this.label2.TabIndex = 2;
            this.label2.Text = "label2";
            this.label1.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(0, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(280, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "label1";
            this.label1.TextAlign = ContentAlignment.TopCenter;
            this.button1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);
            this.button1.BackColor = SystemColors.Control;
            this.button1.Location = new Point(200, 127);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 20);
            this.button1.TabIndex = 0;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += this.button1_Click;
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(282, 154);
            base.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "MessageBoxForm";
            base.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            base.TopMost = true;
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button1_Click(object sender, EventArgs e)
        {
            // Closing is the only way the OK button dismisses the window; it returns no dialog
            // result.
            base.Close();
        }

        private IContainer components;

        private MessageBoxForm.GradientPanel panel1;

        private Button button1;

        private Label label1;

        private Label label2;

        internal partial class GradientPanel : Panel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public Color GetGradientBegin()
            {
                return this.gradientBegin;
            }

            /// <summary>
            /// Every setter in this class stores the value and then calls Invalidate, so the change
            /// appears at the next paint; without that call the old gradient would stay until
            /// something else forced a repaint.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void SetGradientBegin(Color e)
            {
                this.gradientBegin = e;
                this.Invalidate();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public bool GetUseBellShape()
            {
                return this.useBellShape;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void SetUseBellShape(bool e)
            {
                this.useBellShape = e;
                this.Invalidate();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public bool GetVerticalGradient()
            {
                return this.verticalGradient;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void SetVerticalGradient(bool e)
            {
                this.verticalGradient = e;
                this.Invalidate();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public bool GetDiagonal()
            {
                return this.diagonal;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void SetDiagonal(bool e)
            {
                this.diagonal = e;
                this.Invalidate();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public bool GetReversed()
            {
                return this.reversed;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void SetReversed(bool e)
            {
                this.reversed = e;
                this.Invalidate();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public bool GetBlended()
            {
                return this.blended;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void SetBlended(bool e)
            {
                this.blended = e;
                this.Invalidate();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public Color GetGradientEnd()
            {
                return this.gradientEnd;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void SetGradientEnd(Color e)
            {
                this.gradientEnd = e;
                this.Invalidate();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public GradientPanel()
            {
                InitHelper.EmptyHook();
                GradientPanel.PreparePanel(this);
                // ResizeRedraw makes a resize repaint the whole surface, because the brush spans
                // the full size and every pixel changes. Double buffering, painting only in
                // WM_PAINT and user painting let OnPaint fill the surface in one pass without a
                // separate background erase, which avoids flicker.
                this.SetStyle(ControlStyles.ResizeRedraw, true);
                this.SetStyle(ControlStyles.DoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.ContainerControl, true);
                // These defaults hold only until the owner overrides them; MessageBoxForm replaces
                // both colors right after construction.
                this.gradientBegin = SystemColors.ActiveCaption;
                this.gradientEnd = SystemColors.Control;
                this.verticalGradient = true;
                this.blended = true;
                this.diagonal = false;
                this.useBellShape = false;
                this.reversed = true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void OnPaint(PaintEventArgs e)
            {
                // Picks the two colors and the gradient direction from the fields, then fills the
                // whole client area with a single linear brush.
                Color color = this.gradientBegin;
                Color color2 = this.gradientEnd;
                LinearGradientMode linearGradientMode;
                if (this.verticalGradient)
                {
                    linearGradientMode = LinearGradientMode.Vertical;
                }
                else
                {
                    linearGradientMode = LinearGradientMode.Horizontal;
                }
                // With blending off, the colors are only swapped, so the fill is still a smooth
                // gradient running the other way; for example White-to-blue becomes blue-to-White.
                if (!this.blended)
                {
                    color = this.gradientEnd;
                    color2 = this.gradientBegin;
                }
                // Diagonal overrides the vertical or horizontal choice made above, and reversed
                // chooses between forward and backward diagonal only here; when diagonal is false,
                // reversed is ignored.
                if (this.diagonal)
                {
                    if (this.reversed)
                    {
                        linearGradientMode = LinearGradientMode.ForwardDiagonal;
                    }
                    else
                    {
                        linearGradientMode = LinearGradientMode.BackwardDiagonal;
                    }
                }
                // Returns before any brush is built, because a gradient brush cannot be made over
                // a rectangle with zero or negative width or height, for example while the panel
                // is collapsed.
                if (this.Width <= 0)
                {
                    return;
                }
                if (this.Height <= 0)
                {
                    return;
                }
                Rectangle rectangle = new Rectangle(0, 0, this.Width, this.Height);
                using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rectangle, color, color2, linearGradientMode))
                {
                    if (this.useBellShape)
                    {
                        // The bell shape puts the end color at 70% of the way along the gradient
                        // and fades back toward the start color on both sides, instead of running
                        // linearly from one end to the other.
                        linearGradientBrush.SetSigmaBellShape(0.7f);
                    }
                    e.Graphics.FillRectangle(linearGradientBrush, rectangle);
                }
            }

            private Color gradientBegin;

            private Color gradientEnd;

            private bool verticalGradient;

            private bool blended;

            private bool diagonal;

            /// <summary>
            /// Read only in OnPaint and only when diagonal is true.
            /// </summary>
            private bool reversed;

            private bool useBellShape;
        }
    }
}
