/*
 * Shows text in one of two states: a full multi-line box when expanded, or a single bold line at a
 * fixed low height when collapsed, with a link that switches between them. Each switch runs
 * through UpdateLabel, whether it comes from a click or from setting State. On collapse the
 * control remembers its current height. On expand it returns to that height. If OtherCtrl has been
 * set, the neighbouring control is moved or resized so that the gap measured when it was set stays
 * the same.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Design.UIBinding.Controls {
    public partial class CollapsibleLabel : UserControl {
        
        public enum CollapsedState
        {
            Collapsed,
            Expanded,
            /// <summary>
            /// normal has the same value as Expanded, so the two compare equal.
            /// </summary>
            normal = Expanded
        }

        /// <summary>
        /// Expanded height. It is taken after InitializeComponent, refreshed on every collapse and
        /// restored on expand.
        /// </summary>
        int height;
       
        /// <summary>
        /// Collapsed height. The constructor replaces 22 with the height of richTextBoxHide.
        /// </summary>
        int minHeight = 22;

        CollapsedState state = CollapsedState.Expanded;

        Control otherCtrl;

        /// <summary>
        /// Gap in pixels between this control and otherCtrl. It is measured once, in the OtherCtrl
        /// setter, and kept on every toggle.
        /// </summary>
        int controlDist;

        public CollapsibleLabel() {
            InitializeComponent();
            height = this.Size.Height;
            minHeight = this.richTextBoxHide.Height;

        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text {
            get {
                return this.richTextBoxShow.Text;
            }
            set {
                this.richTextBoxShow.Text = value;
            }
        }

        /// <summary>
        /// The text that gets displayed when the control is collapsed
        /// </summary>
        [Category("Appearance"),
        Description("Text to display when control is collapsed"),
        Browsable(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string HideText {
            get {
                return this.richTextBoxHide.Text;
            }
            set {
                this.richTextBoxHide.Text = value;
            }
        }

        public override Color BackColor {
            get {
                return base.BackColor;
            }
            set {
                base.BackColor = value;
                richTextBoxHide.BackColor = value;
                richTextBoxShow.BackColor = value;
            }
        }

        /// <summary>
        /// Provides access to the RichTextBox (displayed when CollapsibleLabel is expanded)
        /// </summary>
        public RichTextBox RichTextBox {
            get {
                return richTextBoxShow;
            }
        }

        void linkLabelHide_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            UpdateLabel();
            // UpdateLabel has already flipped the link text, so "Hide" now means the control was
            // just expanded.
            state = (linkLabelHide.Text.Equals("Hide") ? CollapsedState.Expanded : CollapsedState.Collapsed);
        }

        /// <summary>
        /// Decides which way to switch from the link text, not from state. The link text starts as
        /// "Hide", which matches the initial Expanded state.
        /// </summary>
        void UpdateLabel()
        {
            if (linkLabelHide.Text.Equals("Hide")) {
                linkLabelHide.Text = "Show";
                richTextBoxHide.Visible = true;
                richTextBoxShow.Visible = false;
                // Saves the height before shrinking, so a resize made while expanded is what
                // expand restores.
                height = this.Size.Height;
                this.Size = new Size(this.Size.Width, minHeight);

                if (otherCtrl != null) {
                    // With otherCtrl above, the control moves down by height - minHeight so its
                    // bottom edge stays put. For example, Y 100, height 56 and minHeight 22 give Y
                    // 134.
                    if (otherCtrl.Location.Y < this.Location.Y) {
                        this.Location = new Point(this.Location.X, this.Location.Y + height - minHeight);
                    }
                }

            } else {
                linkLabelHide.Text = "Hide";
                richTextBoxHide.Visible = false;
                richTextBoxShow.Visible = true;
                this.Size = new Size(this.Size.Width, height);

                if (otherCtrl != null) {
                    if (otherCtrl.Location.Y < this.Location.Y) {
                        this.Location = new Point(this.Location.X, this.Location.Y - height + minHeight);
                    }
                }
            }
            
            // Resizes otherCtrl to fill or give up the space this control freed or took.
            if (otherCtrl != null) {
                int delta1;
                int delta2;
                if (otherCtrl.Location.Y < this.Location.Y) {
                    // otherCtrl is above, so its height runs to this control's top minus the gap.
                    // For example, 134 - 20 - 10 gives 104.
                    delta1 = this.Location.Y - otherCtrl.Location.Y - controlDist;
                    otherCtrl.Size = new Size(otherCtrl.Size.Width, delta1); 
                } else {
                    // otherCtrl is below, so it moves to this control's new bottom plus the gap
                    // while its own bottom edge stays fixed.
                    delta1 = otherCtrl.Location.Y + otherCtrl.Size.Height; //old bottom
                    int newY = this.Location.Y + this.Size.Height + controlDist; //new location y
                    otherCtrl.Location = new Point(otherCtrl.Location.X, newY);
                    delta2 = delta1 - otherCtrl.Location.Y; //new height           
                    otherCtrl.Size = new Size(otherCtrl.Size.Width, delta2); 
                }
            }      
  
        }

        public CollapsedState State {
            get {
                return state;
            }
            set {
                // Only a real change toggles, because UpdateLabel always flips the current view.
                if (value != state) {
                    state = value;
                    UpdateLabel();
                }
            }
        }

        /// <summary>
        /// Used so that the label can resize the control that
        /// may overlap the label when expanded.  If otherCtrl is located below
        /// this control, then this label will push otherCtrl down when it expands
        /// and adjusts its height. If otherCtrl is above this control, this label
        /// moves itself and adjusts the height of otherCtrl.
        /// </summary>
        public Control OtherCtrl {
            set {
                this.otherCtrl = value;
                // The value must not be null, since its location is read at once. Set it once both
                // controls are in their final places. For example, this.Y 100 and other at Y 20
                // with height 70 give a gap of 10.
                if (otherCtrl.Location.Y < this.Location.Y) {
                    controlDist = this.Location.Y - (otherCtrl.Location.Y + otherCtrl.Size.Height);
                } else {
                    controlDist = otherCtrl.Location.Y - (this.Location.Y + this.Size.Height);
                }
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
