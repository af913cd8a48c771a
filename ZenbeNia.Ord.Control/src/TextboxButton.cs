/*
 * Combines a text box with a "..." button and re-exposes the inner box's properties and events as
 * its own. The inner box's Validating, Validated and text changes are forwarded to DataValidating,
 * DataValidated and ValueChanged, and the button click goes to ButtonClick. Key presses and focus
 * loss are raised again on this control. Forwarded events carry the inner text box or button as
 * sender, not this control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenbeNia.Ord.Control
{
    public partial class TextboxButton : UserControl
    {
        private System.ComponentModel.CancelEventHandler dataValidating;
        public event System.ComponentModel.CancelEventHandler DataValidating
        {
            add { dataValidating += value; }
            remove { dataValidating -= value; }
        }

        private System.EventHandler dataValidated;
        public event System.EventHandler DataValidated
        {
            add { dataValidated += value; }
            remove { dataValidated -= value; }
        }

        private System.EventHandler buttonClick;
        public event System.EventHandler ButtonClick
        {
            add { buttonClick += value; }
            remove { buttonClick -= value; }
        }

        /// <summary>
        /// Uses the parameterless delegate from the SizePanel namespace, so handlers get no sender
        /// or arguments.
        /// </summary>
        private SizePanel.ValueChangedHandler valueChanged;
        public event SizePanel.ValueChangedHandler ValueChanged
        {
            add { valueChanged += value; }
            remove { valueChanged -= value; }
        }

        public int MaxLength
        {
            get { return this.textboxEx1.MaxLength; }
            set { this.textboxEx1.MaxLength = value; }
        }

        public bool ReadOnly
        {
            get { return this.textboxEx1.ReadOnly; }
            set { this.textboxEx1.ReadOnly = value; }
        }

        /// <summary>
        /// Reads and writes the inner text box, not the UserControl's own text.
        /// </summary>
        public override string Text
        {
            get { return this.textboxEx1.Text; }
            set { this.textboxEx1.Text = value; }
        }

        public InputType InputType
        {
            get { return this.textboxEx1.InputType; }
            set { this.textboxEx1.InputType = value; }
        }

        public bool ButtonVisible
        {
            // Hiding the button leaves the Fill-docked text box across the whole width.
            get { return this.button1.Visible; }
            set { this.button1.Visible = value; }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        public TextboxButton()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (this.buttonClick != null)
            {
                this.buttonClick(sender, e);
            }
        }

        private void textboxEx1_KeyDown(object sender, KeyEventArgs e)
        {
            // Raises KeyDown on this control, so its handlers also receive keys typed into the
            // inner box, with the same KeyEventArgs instance.
            this.OnKeyDown(e);
        }

        private void textboxEx1_LostFocus(object sender, EventArgs e)
        {
            this.OnLostFocus(e);
        }
        private void textboxEx1_Validating(object sender, CancelEventArgs e)
        {
            if (this.dataValidating != null)
            {
                // Passing the same CancelEventArgs lets a DataValidating handler cancel the inner
                // box's validation.
                this.dataValidating(sender, e);
            }
        }

        private void textboxEx1_Validated(object sender, EventArgs e)
        {
            if (this.dataValidated != null)
            {
                this.dataValidated(sender, e);
            }
        }

        private void textboxEx1_TextChanged(object sender, EventArgs e)
        {
            if (this.valueChanged != null)
            {
                this.valueChanged();
            }
        }
    }
}
