namespace ZenbeNia.Ord.Control.SizePanel
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// The input color panel.
    /// </summary>
    public class InputColorPanel : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Whether changed or not.
        /// </summary>
        private bool isChanged;

        /// <summary>
        /// Column's name.
        /// </summary>
        private string displayMember;

        /// <summary>
        /// Column's value.
        /// </summary>
        private string valueMember;

        /// <summary>
        /// data source.
        /// </summary>
        private object cmbDataSource;

        /// <summary>
        /// CMB display member.
        /// </summary>
        private string cmbDisplayMember;

        /// <summary>
        /// CMB value member.
        /// </summary>
        private string cmbValueMember;
        

        /// <summary>
        /// The width of the field.
        /// </summary>
        private int fieldWidth = 80;
        

        /// <summary>
        /// Initializes a new instance of the <see cref="InputColorPanel"/> class.
        /// </summary>
        public InputColorPanel()
        {           
            // Rows stacked past the panel height become reachable by scrolling.
            this.AutoScroll = true;
        }

        /// <summary>
        /// Clear.
        /// </summary>
        public void Clear()
        {
            // Removing from the end keeps the remaining indices valid during the loop.
            int count = this.Controls.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                Control item = this.Controls[i];
                this.Controls.RemoveAt(i);
                item.Dispose();
            }

            GC.Collect();
            // With no rows left, there is nothing unsaved to report.
            this.isChanged = false;
        }

        /// <summary>
        /// Focus the Item.
        /// </summary>
        public void FocusItem()
        {
            if (this.Controls.Count > 0)
            {
                // This does nothing when the panel has no rows.
                this.Controls[0].Focus();
            }
        }

        /// <summary>
        /// Gets or sets the width of the field.
        /// </summary>
        /// <value>The width of the field.</value>
        public int FieldWidth
        {
            get
            {
                return fieldWidth;
            }

            set
            {
                fieldWidth = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is changed.
        /// </summary>
        /// <value>
        /// true if this instance is changed; otherwise, false.
        /// </value>
        public bool IsChanged
        {
            get
            {
                return isChanged;
            }
        }

        /// <summary>
        /// Gets or sets the display member.
        /// </summary>
        /// <value>The display member.</value>
        public string DisplayMember
        {
            get
            {
                return displayMember;
            }

            set
            {
                displayMember = value;
            }
        }

        /// <summary>
        /// Gets or sets the value member.
        /// </summary>
        /// <value>The value member.</value>
        public string ValueMember
        {
            get
            {
                return valueMember;
            }

            set
            {
                valueMember = value;
            }
        }

        /// <summary>
        /// Gets or sets the CMB data source.
        /// </summary>
        /// <value>The CMB data source.</value>
        public object CMBDataSource
        {
            get
            {
                return cmbDataSource;
            }

            set
            {
                cmbDataSource = value;
            }
        }

        /// <summary>
        /// Gets or sets the CMB display member.
        /// </summary>
        /// <value>The CMB display member.</value>
        public string CMBDisplayMember
        {
            get
            {
                return cmbDisplayMember;
            }

            set
            {
                cmbDisplayMember = value;
            }
        }

        /// <summary>
        /// Gets or sets the CMB value member.
        /// </summary>
        /// <value>The CMB value member.</value>
        public string CMBValueMember
        {
            get
            {
                return cmbValueMember;
            }

            set
            {
                cmbValueMember = value;
            }
        }

        /// <summary>
        /// Sets the data source.
        /// </summary>
        /// <typeparam name="T">Object.</typeparam>
        /// <param name="dataSource">The data source.</param>
        public void SetDataSource<T>(List<T> dataSource)
        {
            // Clear removes the previous rows and resets the change flag before the new list is
            // built.
            this.Clear();
            int x = 1;
            int y = 1;
            // Rows are 30 pixels apart, so row n sits at y = 1 + 30n. The third row is at y = 61.
            int offset = 30;

            foreach (T t in dataSource)
            {
                ColorItem item = new ColorItem();
                item.CMBDisplayMember = this.CMBDisplayMember;
                item.CMBValueMember = this.CMBValueMember;
                item.CMBDataSource = this.CMBDataSource;
                item.CMBSelectIndex = 0;
                // DisplayMember and ValueMember must name public readable properties of each item.
                // A missing property, or a null property value, throws here.
                item.DisplayText = t.GetType().GetProperty(this.DisplayMember).GetValue(t, null).ToString();
                item.ValueText = t.GetType().GetProperty(this.ValueMember).GetValue(t, null).ToString();
                // Tag keeps the original object so that GetDataSource writes edits back into it.
                item.Tag = t;

                // Any text edit in any row marks the whole panel as changed.
                item.TextChanger += (obj, ex) => isChanged = true;

                item.BackColor = this.BackColor;
                item.Location = new System.Drawing.Point(x, y);
                // Row width is fixed from the panel width at binding time. A later resize of the
                // panel does not change it.
                item.Width = this.Width - 22;
                this.Controls.Add(item);
                y += offset;
            }

            // The flag is cleared after building so that only edits made afterwards count.
            isChanged = false;
        }

        /// <summary>
        /// Gets the data source.
        /// </summary>
        /// <typeparam name="T">Object.</typeparam>
        /// <returns>list of objects.</returns>
        public List<T> GetDataSource<T>()
        {
            List<T> dataList = new List<T>();

            // Every child must be a ColorItem, and its Tag must be of type T; otherwise the casts
            // throw.
            foreach (ColorItem item in this.Controls)
            {
                T t = (T)item.Tag;                
                // Both texts are written back as strings into the objects given to SetDataSource,
                // so both properties must be writable and of string type.
                t.GetType().GetProperty(this.DisplayMember).SetValue(t, item.DisplayText, null);
                t.GetType().GetProperty(this.ValueMember).SetValue(t, item.ValueText, null);
                // The list order follows the row order, which is the order of the list given to
                // SetDataSource.
                dataList.Add(t);
            }

            return dataList;
        }
    }
}
