/*
 * Extends DataGrid so that cells of columns listed in FieldTypeCollection are edited through a
 * TextboxEx placed over the cell. A mouse press on a cell or row header, or a key press, flags the
 * next current-cell change as user-driven; OnCurrentCellChanged then asks IsModify whether the
 * column is editable, and the matching release calls InitEdit, which raises EditBefore, records
 * the old value and shows the editor. The editor's Validating handler raises EditValidating; its
 * Validated handler raises EditValidated, parses the text in SetValue, writes it to the remembered
 * cell and raises EditedCell on a change. Backspace raises DeleteBefore and DeletedRow around row
 * removal.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using ZenbeNia.Ord.Control;

namespace ZenbeNia.Ord.Control
{
    public class DataGridEx : DataGrid
    {
        /// <summary>
        /// One editable column: FieldsName is matched case-insensitively against the first table
        /// style's mapping names, FieldsType picks how SetValue parses the text, ReadOnly excludes
        /// the column and NullValue is stored when parsing fails.
        /// </summary>
        public class FieldType
        {
            public FieldType() { }
            public FieldType(string fieldname, InputType fieldtype)
            {
                _fieldname = fieldname;
                _type = fieldtype;
            }
            private string _fieldname;

            public string FieldsName
            {
                get { return _fieldname; }
                set { _fieldname = value; }
            }
            private InputType _type;

            public InputType FieldsType
            {
                get { return _type; }
                set { _type = value; }
            }
            bool isreadonly;

            public bool ReadOnly
            {
                get { return isreadonly; }
                set { isreadonly = value; }
            }
            public override string ToString()
            {
                return _fieldname;
            }
            object nullvalue;

            public object NullValue
            {
                get { return nullvalue; }
                set { nullvalue = value; }
            }
        }

        /// <summary>
        /// The in-cell editor; it becomes a child of the grid the first time the grid gets focus,
        /// guarded by bindSource.
        /// </summary>
        private TextboxEx _editBox = null;

        private bool bindSource;
        private bool boolDelete;
        /// <summary>
        /// Set on mouse down or key down and read in OnCurrentCellChanged; boolDoEdit then marks an
        /// edit that the following mouse up or key up opens.
        /// </summary>
        private bool boolMouseDriver;
        private bool boolKeyDriver;
        private bool boolDoEdit;
        /// <summary>
        /// Outcome of the last editor validation; InitEdit and the arrow-key replay go ahead only
        /// while it is true.
        /// </summary>
        private bool ValidEdit;

        /// <summary>
        /// Cell being edited and its value at open; SetValue and RestoreValue write to this cell,
        /// not to CurrentCell.
        /// </summary>
        private System.Windows.Forms.DataGridCell _currentCell;
        private object _oldValue;

        private bool _readonly;

        /// <summary>
        /// Text of that cell at open, compared trimmed with the edited text to set ischangevalue.
        /// </summary>
        private string _ov;
        private bool ischangevalue;
        bool validSuccess;
        public bool ValidSuccess
        {
            get { return this.validSuccess; }
            set { this.validSuccess = value; }
        }

        public int TextMaxLength
        {
            get { return this._editBox.MaxLength; }
            set { this._editBox.MaxLength = value; }
        }

        public string XinToChar
        {
            set
            {
                this._editBox.XinhaotoChar = value;
            }
        }


        /// <summary>
        /// Also true while the editor has focus, so the grid counts as focused during an edit.
        /// </summary>
        public override bool Focused
        {
            get
            {
                return base.Focused || this._editBox.Focused;
            }
        }

        public bool ReadOnly
        {
            get { return _readonly; }
            set { _readonly = value; }
        }

        /// <summary>
        /// Read inside an EditedCell handler, it is true when the trimmed edited text differs from
        /// the text at open.
        /// </summary>
        public bool IsChangeCurrentValue
        {
            get { return ischangevalue; }
        }

        public bool CanDelete
        {
            get { return boolDelete; }
            set { boolDelete = value; }
        }

        List<FieldType> ft;

        public List<FieldType> FieldTypeCollection
        {
            get { return ft; }
        }

        /// <summary>
        /// Handlers of EditBefore, EditValidating and DeleteBefore can set Cancel; EditValidating
        /// and EditValidated handlers can replace Text, which is copied back into the editor.
        /// </summary>
        CellEventHandler editbefore;
        public event CellEventHandler EditBefore
        {
            add { this.editbefore += value; }
            remove { this.editbefore -= value; }
        }

        CellEventHandler editvalidating;
        public event CellEventHandler EditValidating
        {
            add { this.editvalidating += value; }
            remove { this.editvalidating -= value; }
        }

        CellEventHandler editvalidated;
        public event CellEventHandler EditValidated
        {
            add { this.editvalidated += value; }
            remove { this.editvalidated -= value; }
        }

        CellEventHandler editedcell;
        public event CellEventHandler EditedCell
        {
            add { this.editedcell += value; }
            remove { this.editedcell -= value; }
        }

        CellEventHandler deletebefore;
        public event CellEventHandler DeleteBefore
        {
            add { this.deletebefore += value; }
            remove { this.deletebefore -= value; }
        }

        CellEventHandler deletedrow;
        public event CellEventHandler DeletedRow
        {
            add { this.deletedrow += value; }
            remove { this.deletedrow -= value; }
        }

        #region Event
        /// <summary>
        /// Keeps the visible editor over the current cell by recomputing its bounds from
        /// GetCellBounds.
        /// </summary>
        void DataGridEx_ValueChanged(object sender, EventArgs e)
        {
            if (this._editBox.Visible)
                this._editBox.Bounds = this.GetCellBounds(this.CurrentCell.RowNumber,
                    this.CurrentCell.ColumnNumber);
        }

        /// <summary>
        /// Sizes each column of the first table style to its header text width plus 8 pixels; cell
        /// contents are not measured.
        /// </summary>
        public void AutoSizeColumn()
        {
            if (this.TableStyles.Count <= 0) return;
            float sWidth;
            using (Graphics MyGraph = this.CreateGraphics())
            {
                DataGridTableStyle dtStyle = this.TableStyles[0];
                foreach (DataGridColumnStyle dcs in dtStyle.GridColumnStyles)
                {
                    sWidth = MyGraph.MeasureString(dcs.HeaderText, this.Font).Width;
                    dcs.Width = Convert.ToInt32(sWidth + 8);
                }
            }
        }

        private void _editBox_Validating(object sender,
            System.ComponentModel.CancelEventArgs e)
        {
            if (this.editvalidating != null)
            {
                CellEventArgs cea = new CellEventArgs();
                cea.RowIndex = this.CurrentCell.RowNumber;
                cea.ColIndex = this.CurrentCell.ColumnNumber;
                cea.Text = this._editBox.Text;
                this.editvalidating(cea);
                this._editBox.Text = cea.Text;

                e.Cancel = cea.Cancel;
            }

            // Both flags follow the outcome, so with no EditValidating handler validation always
            // passes.
            validSuccess = !e.Cancel;
            this.ValidEdit = !e.Cancel;
        }

        /// <summary>
        /// Runs validation only when the editor holds focus; otherwise ValidSuccess keeps its last
        /// value.
        /// </summary>
        public void EndEdit()
        {
            if (this._editBox.Focused) this._editBox.Valid();
        }


        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (this.bindSource) return;
            this.Controls.Add(this._editBox);
            this.bindSource = true;
        }

        private void _editBox_Validated(object sender, EventArgs e)
        {
            validSuccess = true;
            // The current cell is captured first and set back at the end, so handlers and the cell
            // write leave the grid on the edited cell.
            DataGridCell cell = this.CurrentCell;

            if (this.editvalidated != null)
            {
                CellEventArgs cea = new CellEventArgs();
                cea.RowIndex = this.CurrentCell.RowNumber;
                cea.ColIndex = this.CurrentCell.ColumnNumber;
                cea.Text = this._editBox.Text;
                cea.OldText = this._oldValue == null ? string.Empty : this._oldValue.ToString();
                this.editvalidated(cea);
                this._editBox.Text = cea.Text;
            }

            // Letter case is ignored, so editing "abc" to "ABC" counts as unchanged: SetValue only
            // hides the editor and EditedCell is not raised.
            bool isChange = this._editBox.Text.ToLower() !=
                (this._oldValue == null ? string.Empty : this._oldValue.ToString().ToLower());

            // The column of CurrentCell is used only to find a NullValue if parsing fails.
            SetValue(isChange, this.CurrentCell.ColumnNumber);

            if (this._editBox.Text.Trim() != _ov)
                this.ischangevalue = true;

            if (this.editedcell != null)
            {
                if (isChange)
                {
                    CellEventArgs cea = new CellEventArgs();
                    cea.RowIndex = this.CurrentCell.RowNumber;
                    cea.ColIndex = this.CurrentCell.ColumnNumber;
                    cea.Text = this._editBox.Text;
                    cea.OldText = this._oldValue == null ? string.Empty : this._oldValue.ToString();
                    this.editedcell(cea);
                }
            }

            // Cleared before returning, so IsChangeCurrentValue is true only during EditedCell
            // handlers.
            this.ischangevalue = false;

            this.CurrentCell = cell;
        }

        /// <summary>
        /// F2 moves focus to the next control. Back deletes the row when CanDelete is set.
        /// Any other key on a valid cell marks the next cell change as keyboard-driven.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs kea)
        {
            if (kea.KeyValue == (int)Keys.F2)
            {
                // Moves forward through tab stops, including nested controls, and wraps.
                this.Parent.SelectNextControl(this, true, true, false, true);
                return;
            }
            else if (this.boolDelete && kea.KeyValue == (int)Keys.Back && this.CurrentRowIndex >= 0)
            {
                CellEventArgs cea = new CellEventArgs();
                cea.RowIndex = this.CurrentCell.RowNumber;
                cea.ColIndex = this.CurrentCell.ColumnNumber;
                cea.Text = this[cea.RowIndex, cea.ColIndex].ToString();

                if (this.DataSource != null && this.DataSource is BindingSource)
                {
                    // With a BindingSource the user confirms with Yes or No first; DeleteBefore
                    // may then cancel, RemoveCurrent drops the current item and DeletedRow
                    // follows.
                    if (!cea.Cancel && MessageBox.Show("是否删除当前行?(Y/N)", "提示",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        if (this.deletebefore != null)
                        {
                            this.deletebefore(cea);
                        }
                        if (!cea.Cancel)
                            ((BindingSource)this.DataSource).RemoveCurrent();

                        if (!cea.Cancel && this.deletedrow != null)
                        {
                            this.deletedrow(cea);
                        }
                    }
                }
                else
                {
                    // Without a BindingSource there is no confirmation and the grid removes
                    // nothing; only the events are raised.
                    if (this.deletebefore != null)
                    {
                        this.deletebefore(cea);
                    }

                    if (!cea.Cancel && this.deletedrow != null)
                    {
                        this.deletedrow(cea);
                    }
                }
            }
            else if (this.CurrentRowIndex != -1)
            {
                // The flag is set before base.OnKeyDown because the base moves the current cell
                // and raises OnCurrentCellChanged while handling the key.
                DataGridCell cell = this.CurrentCell;
                if (cell.RowNumber != -1)
                    if (this.CurrentCell.ColumnNumber != -1) this.boolKeyDriver = true;
            }

            base.OnKeyDown(kea);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Opens the edit prepared during the key's cell change, then clears the flag so later
            // changes made in code reset state.
            if (this.boolDoEdit) this.InitEdit();
            this.boolKeyDriver = false;
            base.OnKeyUp(e);
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            // Only user-driven changes can prepare an edit; any other change, such as setting
            // CurrentCell in code, clears all three flags.
            if (this.boolMouseDriver || this.boolKeyDriver)
            {
                if (this.IsModify()) this.boolDoEdit = true;
            }
            else
                this.ResetVar();

            base.OnCurrentCellChanged(e);
        }

        protected override void OnMouseUp(MouseEventArgs mea)
        {
            // The edit opens on release, after the press has moved the current cell.
            if (this.boolDoEdit) this.InitEdit();
            this.boolMouseDriver = false;
            base.OnMouseUp(mea);
        }

        protected override void OnMouseDown(MouseEventArgs mea)
        {
            // Set before base.OnMouseDown for the same reason as in OnKeyDown; clicks outside
            // cells and row headers leave the flag false.
            if (this.DataSource != null && this.CurrentRowIndex != -1) this.boolMouseDriver =
                this.HitTest(mea.X, mea.Y).Type == HitTestType.Cell ||
                this.HitTest(mea.X, mea.Y).Type == HitTestType.RowHeader;
            base.OnMouseDown(mea);
        }

        /// <summary>
        /// Arrow keys hand focus back to the grid and replay the key so the grid moves cells, but
        /// only after a validation that passed. F5 reverts the cell.
        /// </summary>
        private void _editBox_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyValue)
            {
                case (int)Keys.Left:
                case (int)Keys.Up:
                case (int)Keys.Right:
                case (int)Keys.Down:
                    // Focusing the grid moves focus off the editor, which in WinForms runs its
                    // validation, so ValidEdit reflects this edit when checked.
                    this.Focus();
                    if (this.ValidEdit)
                    {
                        // Replaying the key sets the key-driven flag, lets the base grid move the
                        // cell and opens the editor there if that column is editable.
                        this.OnKeyDown(e);
                        this.OnKeyUp(e);
                    }
                    break;
                case (int)Keys.F5:
                    // Puts the value captured at open back into both the cell and the editor.
                    this.RestoreValue();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Expects IsModify to have run for this cell's column, since that call sets the editor's
        /// InputType.
        /// </summary>
        private void InitEdit()
        {
            DataGridCell cell = this.CurrentCell;
            if (this.editbefore != null)
            {
                CellEventArgs cea = new CellEventArgs();
                cea.RowIndex = cell.RowNumber;
                cea.ColIndex = cell.ColumnNumber;
                cea.Text = this[cell.RowNumber, cell.ColumnNumber].ToString();
                this.editbefore(cea);

                // A cancelled EditBefore drops the pending edit.
                if (cea.Cancel)
                {
                    this.boolDoEdit = false;
                    return;
                }
            }

            // If the last validation failed, boolDoEdit stays true and the editor is not moved.
            if (this.ValidEdit)
            {
                this._editBox.Bounds = this.GetCellBounds(cell.RowNumber,
                    cell.ColumnNumber);
                this._editBox.Text = this[cell.RowNumber, cell.ColumnNumber].ToString();
                this._ov = this[cell.RowNumber, cell.ColumnNumber].ToString();
                // The raw object is kept for RestoreValue and the change test; _ov holds its
                // string form.
                this._oldValue = this[cell.RowNumber, cell.ColumnNumber];
                this._editBox.Visible = true;
                this._editBox.Focus();
                this._currentCell = cell;
                this.boolDoEdit = false;
            }
        }

        /// <summary>
        /// A column is editable when the grid is not ReadOnly and a non-read-only FieldType matches
        /// its mapping name ignoring case; the first match also sets the editor's InputType. A null
        /// or empty collection, or no table style or columns, means not editable.
        /// </summary>
        protected virtual bool IsModify(int column)
        {
            if (this.ReadOnly) return false;

            if (this.FieldTypeCollection == null || this.FieldTypeCollection.Count == 0 ||
                this.TableStyles.Count == 0 || this.TableStyles[0].GridColumnStyles.Count == 0 ||
                this.FieldTypeCollection.Count == 0) return false;

            string mn = this.TableStyles[0].GridColumnStyles[column].MappingName.ToUpper();

            foreach (FieldType _f in this.FieldTypeCollection)
                if (!_f.ReadOnly && _f.FieldsName.ToUpper() == mn)
                {
                    this._editBox.InputType = _f.FieldsType;
                    return true;
                }

            return false;
        }

        /// <summary>
        /// Ends a pending edit and reports whether the last validation passed.
        /// </summary>
        public bool ValidControl()
        {
            EndEdit();
            return ValidSuccess;
        }
        #endregion

        #region Method
        private bool IsModify()
        {
            return this.IsModify(this.CurrentCell.ColumnNumber);
        }

        private void SetValue(bool changed, int columnIndex)
        {
            // Returns at once once the editor is hidden, so a second call after the edit closed
            // writes nothing.
            if (!this._editBox.Visible) return;

            if (changed)
            {
                object _value = null;
                try
                {
                    // Money parses to decimal; Number and String store the text as is; for any
                    // other InputType the name is prefixed with "System." and that type's static
                    // Parse(string) is invoked by reflection.
                    switch (this._editBox.InputType)
                    {
                        case ZenbeNia.Ord.Control.InputType.Money: _value = decimal.Parse(this._editBox.Text); break;
                        case ZenbeNia.Ord.Control.InputType.Number:
                        case ZenbeNia.Ord.Control.InputType.String: _value = this._editBox.Text; break;
                        default:
                            MethodInfo parseinvoke = Type.GetType("System." + this._editBox.InputType.ToString()).
                                GetMethod("Parse", new Type[] { typeof(string) });

                            _value = parseinvoke.Invoke(null, new object[] { this._editBox.Text
                        });
                            break;
                    }
                }
                catch
                {
                    // If parsing or the type lookup throws, the matching FieldType's NullValue is
                    // used; with no match or no table style the value stays null.
                    if (this.TableStyles.Count > 0)
                    {
                        string _mn = this.TableStyles[0].GridColumnStyles[columnIndex].MappingName.ToLower();
                        FieldType found = ft.Find(
                            delegate(FieldType _f)
                            {
                                return _mn == _f.FieldsName.ToLower();
                            }
                        );

                        if (found != null) _value = found.NullValue;
                    }
                }

                // A null value is stored as DBNull.Value.
                this[_currentCell.RowNumber, _currentCell.ColumnNumber] = _value == null ? DBNull.Value : _value;
            }

            this._editBox.Visible = false;
        }

        private void RestoreValue()
        {
            this[_currentCell.RowNumber, _currentCell.ColumnNumber] = this._oldValue;
            this._editBox.Text = this._oldValue.ToString();
            this._editBox.SelectAll();
        }

        private void ResetVar()
        {
            this.boolKeyDriver = false;
            this.boolMouseDriver = false;
            this.boolDoEdit = false;
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Setting CurrentCell here sets no driver flag, so OnCurrentCellChanged only resets state
        /// and InitEdit is called directly instead of on a release.
        /// </summary>
        public void EditCell(int row, int col)
        {
            if (this.IsModify(col))
            {
                this.CurrentCell = new DataGridCell(row, col);
                this.Focus();
                this.InitEdit();
            }
        }

        /// <summary>
        /// Finds the column index by case-insensitive mapping name in the first table style and
        /// stops at the first match, even when that column is not editable.
        /// </summary>
        public void EditCell(int row, string columnName)
        {
            if (this.TableStyles.Count > 0 && this.TableStyles[0].GridColumnStyles.Count > 0)
            {
                int i = 0;
                foreach (DataGridColumnStyle dstyle in this.TableStyles[0].GridColumnStyles)
                {
                    if (dstyle.MappingName.ToLower() == columnName.ToLower())
                    {
                        if (this.IsModify(i))
                        {
                            this.CurrentCell = new DataGridCell(row, i);
                            this.Focus();
                            this.InitEdit();
                        }
                        break;
                    }

                    ++i;
                }
            }
        }

        /// <summary>
        /// Only with a BindingSource: the longest trimmed cell text by character count is measured
        /// in the grid font and the width set to that plus 10 pixels. For "ab", "abcd" and "xyz",
        /// "abcd" is measured; ties keep the earlier row, and an all-empty column keeps its width.
        /// </summary>
        public void AutoColumnWidth(int iColumnIndex)
        {
            if (iColumnIndex >= 0 && this.TableStyles.Count > 0 &&
                this.TableStyles[0].GridColumnStyles.Count > 0
                && this.DataSource != null && this.DataSource is BindingSource)
            {
                int RowCount = ((BindingSource)this.DataSource).Count;

                string strMax = string.Empty;
                string strData;

                for (int i = 0; i < RowCount; i++)
                {
                    strData = this[i, iColumnIndex].ToString().Trim();
                    if (strMax.Length < strData.Length) strMax = strData;
                }

                if (strMax.Length > 0)
                    using (Graphics g = this.CreateGraphics())
                        this.TableStyles[0].GridColumnStyles[iColumnIndex].Width = 10 +
                            Convert.ToInt32(g.MeasureString(strMax, this.Font).Width);
            }
        }

        /// <summary>
        /// Sets the width directly when both arguments are non-negative.
        /// </summary>
        public void AutoColumnWidth(int iColumnIndex, int Width)
        {
            if (iColumnIndex >= 0 && Width >= 0 && this.TableStyles.Count > 0 &&
                this.TableStyles[0].GridColumnStyles.Count > 0)
                this.TableStyles[0].GridColumnStyles[iColumnIndex].Width = Width;
        }
        #endregion
    }
}
