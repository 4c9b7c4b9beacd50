using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace WelroNix
{
    /// <summary>
    /// What the columns editor does: each add button adds a column of the type in its Tag to the
    /// grid, the list shows one row per column with the column in the row's Tag, and the property
    /// grid edits the chosen column. Every change goes straight to the grid's own columns.
    /// </summary>
    public partial class nxColumnsEditor
    {
        /// <summary>
        /// Adds a column of the type in the clicked item's Tag, named after its type and number
        /// ("nxTextColumn1") and with that name as its header, and chooses it.
        /// </summary>
        private void AddColumnBtn_Click(object sender, EventArgs e)
        {
            Type type = (Type)((ToolStripItem)sender).Tag;
            nxUserColumn column = (nxUserColumn)Utilities.CreateTypeInstance(type, fGridname, fDesignerHost);
            if (column == null)
                return;
            if (string.IsNullOrEmpty(column.Name))
                column.Name = GetName(type);
            if (string.IsNullOrEmpty(column.Header.Text))
                column.Header.Text = column.Name;
            fColumns.Add(column);
            RenderColumns();
            SelectColumn(fColumns.Count - 1);
        }

        private void ClrColumnBtn_Click(object sender, EventArgs e)
        {
            fColumns.Clear();
            RenderColumns();
            SelectColumn(-1);
        }

        private void ColumnsEditor_Shown(object sender, EventArgs e)
        {
            RenderColumns();
            SelectColumn(fColumns.Count > 0 ? 0 : -1);
        }

        private void ColumnsGrid_SelectionChanged(object sender, nxCellEventArgs e)
        {
            fSelectedColumn = e.Y < fColumns.Count ? e.Y : -1;
            pgrColumnProperties.SelectedObject = fSelectedColumn >= 0 ? fColumns[fSelectedColumn] : null;
        }

        private void DelColumnBtn_Click(object sender, EventArgs e)
        {
            if (fSelectedColumn < 0)
                return;
            int index = fSelectedColumn;
            fColumns.Remove(fColumns[index]);
            RenderColumns();
            SelectColumn(Math.Min(index, fColumns.Count - 1));
        }

        private void DownButton_Click(object sender, EventArgs e)
        {
            if (fSelectedColumn >= 0 && fSelectedColumn < fColumns.Count - 1)
                MoveColumn(fSelectedColumn, fSelectedColumn + 1);
        }

        /// <summary>
        /// Lists the column types of the loaded assemblies that have no button of their own: the
        /// public, not abstract kinds of nxUserColumn with a constructor without arguments.
        /// </summary>
        private void FillNxOther()
        {
            AddNxOther.DropDownItems.Clear();
            Type[] standard = { typeof(nxTextColumn), typeof(nxNumberColumn), typeof(nxIncrementColumn),
                typeof(nxCheckBoxColumn), typeof(nxIconColumn), typeof(nxTreeColumn), typeof(nxProgressColumn) };
            foreach (Assembly assembly in fAppDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetExportedTypes();
                }
                catch (NotSupportedException)
                {
                    continue;
                }
                foreach (Type type in types)
                {
                    if (type.IsAbstract || !type.IsSubclassOf(typeof(nxUserColumn)) || type.GetConstructor(Type.EmptyTypes) == null
                        || Array.IndexOf(standard, type) >= 0)
                        continue;
                    AddNxOther.DropDownItems.Add(type.Name, null, AddColumnBtn_Click).Tag = type;
                }
            }
        }

        /// <summary>
        /// The first name of the form type name and number that no column of the grid has yet.
        /// </summary>
        private string GetName(Type type)
        {
            int number = 1;
            while (HasColumn(type.Name + number))
                number++;
            return type.Name + number;
        }

        private bool HasColumn(string name)
        {
            for (int i = 0; i < fColumns.Count; i++)
                if (fColumns[i].Name == name)
                    return true;
            return false;
        }

        /// <summary>
        /// The button's picture from the resource "WelroNix.Resources.ColumnsEditor.&lt;item
        /// name&gt;.bmp"; without such a resource the button keeps none.
        /// </summary>
        private static void LoadResourceBitmap(Assembly asm, ToolStripItem tsi)
        {
            Stream stream = asm.GetManifestResourceStream("WelroNix.Resources.ColumnsEditor." + tsi.Name + ".bmp");
            if (stream != null)
                tsi.Image = new Bitmap(stream);
        }

        private void loadColumnsBtn_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
                return;
            fGrid.Xml = File.ReadAllText(openFileDialog1.FileName);
            RenderColumns();
            SelectColumn(fColumns.Count > 0 ? 0 : -1);
        }

        /// <summary>
        /// Quick mode lists the names alone: the header and type columns are hidden.
        /// </summary>
        private void ModeButton_Click(object sender, EventArgs e)
        {
            headerColumn.Visible = !fCheckBox.Checked;
            typeColumn.Visible = !fCheckBox.Checked;
            ColumnsGrid.Invalidate();
        }

        private void MoveColumn(int from, int to)
        {
            nxUserColumn column = fColumns[from];
            fColumns.Remove(column);
            fColumns.Insert(to, column);
            RenderColumns();
            SelectColumn(to);
        }

        /// <summary>
        /// The status line follows the property grid's selection, so it also counts the columns
        /// after adds and moves.
        /// </summary>
        private void OnPropertyGridSelectedObjectChanged(object sender, EventArgs e)
        {
            UpdateStatusBar();
        }

        /// <summary>
        /// A changed name or header shows in the list at once; the grid shows every change.
        /// </summary>
        private void pgrColumnProperties_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (fSelectedColumn >= 0)
                UpdateRow(fColumns[fSelectedColumn], fSelectedColumn);
            fGrid.Invalidate();
        }

        /// <summary>
        /// Rebuilds the list from the grid's columns, one row per column.
        /// </summary>
        private void RenderColumns()
        {
            ColumnsGrid.BeginUpdate();
            ColumnsGrid.Rows.Clear();
            for (int i = 0; i < fColumns.Count; i++)
            {
                ColumnsGrid.Rows.Add();
                UpdateRow(fColumns[i], i);
            }
            ColumnsGrid.EndUpdate();
            fGrid.Invalidate();
            UpdateStatusBar();
        }

        private void saveColumnsBtn_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                File.WriteAllText(saveFileDialog1.FileName, fGrid.Xml);
        }

        /// <summary>
        /// Chooses the column at index in the list and shows it in the property grid; -1 chooses
        /// none.
        /// </summary>
        private void SelectColumn(int index)
        {
            fSelectedColumn = index;
            if (index >= 0)
                ColumnsGrid.SelectCell(0, index, Keys.None);
            pgrColumnProperties.SelectedObject = index >= 0 ? fColumns[index] : null;
        }

        private void UpButton_Click(object sender, EventArgs e)
        {
            if (fSelectedColumn > 0)
                MoveColumn(fSelectedColumn, fSelectedColumn - 1);
        }

        private void UpdateRow(nxUserColumn column, int rowIndex)
        {
            nxGridRow row = ColumnsGrid.Rows[rowIndex];
            row.Tag = column;
            row.Cells[0].Value = column.Name;
            row.Cells[1].Value = column.Header.Text;
            row.Cells[2].Value = column.GetType().Name;
            ColumnsGrid.Invalidate();
        }

        private void UpdateStatusBar()
        {
            toolStripStatusLabel1.Text = "Total Column(s): " + fColumns.Count.ToString();
        }
    }
}
