/*
 * Builds a dialog form whose content is a grid of control pairs, each pair set side by side in one
 * column group, with _RowCount groups across each table row. SetRows throws away any earlier
 * TableLayoutPanel and builds a new one: 5-pixel padding columns and rows around the content, one
 * table row per set of pairs, then an OK/Cancel button row. When asked, SwapRows first reorders
 * the pairs so they fill down each group before moving to the next one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace norlevio
{
    public class GenericGrid : Form
    {
        /// <summary>
        /// One entry of the grid: Left goes in the first column of its group and Right in the
        /// second, and either may be null.
        /// </summary>
        public class Row
        {
            public Row() { }

            public Control Left { get; set; }
            public Control Right { get; set; }
            public RowStyle Style { get; set; }
        }

        /// <summary>
        /// The number of pairs placed across each table row, which is also the number of column
        /// groups.
        /// </summary>
        private int _RowCount;
        private TableLayoutPanel _Panel;

        public GenericGrid() : this(1) { }
        public GenericGrid(int rowCount) : this(rowCount, true) { }

        private bool _DoubleLine = false;
        /// <summary>
        /// doubleLine adds a 1-pixel separator column between neighbouring groups.
        /// </summary>
        public GenericGrid(int rowCount, bool doubleLine)
        {
            _RowCount = rowCount;
            _DoubleLine = doubleLine;
        }

        /// <summary>
        /// Always uses columns 1 and 2, which are the first group, and puts the controls in the row
        /// at the panel's current RowCount, then raises RowCount so the next row goes below it.
        /// </summary>
        private void AddRow(Control left, Control right, RowStyle rowStyle)
        {
            _Panel.RowStyles.Add(rowStyle);
            if (left != null)
                _Panel.Controls.Add(left, 1, _Panel.RowCount);
            if (right != null)
                _Panel.Controls.Add(right, 2, _Panel.RowCount);
            _Panel.RowCount++;
        }

        private Queue<Row> SwapRows(IEnumerable<Row> rows)
        {
            var aRows = new List<Row>(rows);
            //first create an array...
            var tRows = new Row[aRows.Count + _RowCount];

            //Then find the height we want to go down...
            int mH = aRows.Count / _RowCount;
            // Rounds up, so mH is the number of table rows needed.
            if (mH * _RowCount < aRows.Count) mH++;

            //Next go down the aRows array and place in the Trows...
            for (int i = 0; i < aRows.Count; ++i)
            {
                int newY = i / mH;
                int newX = i % mH;
                // With 5 rows and _RowCount 2, mH is 3, so i = 0..4 go to slots 0, 2, 4, 1, 3 and
                // the queue order becomes 0, 3, 1, 4, 2.
                int newIndex = (newX * _RowCount) + (newY);
                tRows[newIndex] = aRows[i];
            }

            //Last make it a queue...
            var ret = new Queue<Row>();
            // Slots that nothing was written to stay null and are skipped.
            for (int i = 0; i < tRows.Length; ++i)
                if (tRows[i] != null)
                    ret.Enqueue(tRows[i]);

            return ret;
        }

        public void SetRows(IEnumerable<Row> rows, bool swapped)
        {
            var q = swapped ? SwapRows(rows) : new Queue<Row>(rows);

            // Lets repeated calls replace the grid rather than stack a second panel on the form.
            if (_Panel != null) Controls.Remove(_Panel);

            _Panel = new TableLayoutPanel();
            _Panel.SuspendLayout();
            _Panel.Dock = DockStyle.Fill;
            _Panel.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;

            // For example, _RowCount 2 with doubleLine gives 7 columns: pad, 50%, 50%, separator,
            // 50%, 50%, pad.
            if (_DoubleLine)
                _Panel.ColumnCount = 2 + (_RowCount * 2) + (_RowCount - 1);
            else
                _Panel.ColumnCount = 2 + (_RowCount * 2);

            _Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5));

            for (int i = 0; i < _RowCount; ++i)
            {
                _Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
                _Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
                if (_DoubleLine)
                    if(i != _RowCount - 1)
                        _Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1));
            }

            _Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5));

            //Add pad line
            AddRow(null, null, new RowStyle(SizeType.Absolute, 5));

            int groupWidth = _DoubleLine ? 3 : 2;
            // Each pass fills one table row with up to _RowCount pairs, and the last row may be
            // only partly filled.
            while (q.Count > 0)
            {
                _Panel.RowStyles.Add(new RowStyle(SizeType.Percent, 5));
                for (int i = 0; i < _RowCount; ++i)
                {
                    if (q.Count > 0)
                    {
                        var row = q.Dequeue();
                        if (row.Left != null)
                            _Panel.Controls.Add(row.Left, (i * groupWidth) + 1, _Panel.RowCount);
                        if (row.Right != null)
                            _Panel.Controls.Add(row.Right, (i * groupWidth) + 2, _Panel.RowCount);
                    }
                }
                _Panel.RowCount++;
            }

            //Add OK/Cancel
            AddRow(new Button { Dock = DockStyle.Fill, Text = "BTNOK", DialogResult = System.Windows.Forms.DialogResult.OK },
                   new Button { Dock = DockStyle.Fill, Text = "BTNCANCEL", DialogResult = System.Windows.Forms.DialogResult.Cancel },
                   new RowStyle(SizeType.Absolute, 30));
            
            //Add pad line
            AddRow(null, null, new RowStyle(SizeType.Absolute, 5));

            _Panel.ResumeLayout();
            Controls.Add(_Panel);
        }
    }
}
