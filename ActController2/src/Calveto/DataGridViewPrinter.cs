using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace ActController2.Calveto
{
    /// <summary>
    /// Prints the visible columns and rows of one or more grids through a print preview. Each grid
    /// starts on a new page; columns are scaled down to fit the page width. While a page is
    /// prepared, GridCount is the index of the grid being printed and m_intIndx the first row
    /// printed on the page (0 on a grid's first page). BeforePrintPage lets the caller draw
    /// titles and page numbers and narrow the vertical range used by the table.
    /// </summary>
    public class DataGridViewPrinter
    {
        public class BeforePrintPageEventArgs : EventArgs
        {
            public Graphics Graphics { get; set; }
            public Rectangle MarginBounds { get; set; }
            public int PageNum { get; set; }
            public int VirticalStartPosition { get; set; }
            public int VirticalEndPosition { get; set; }
        }

        public delegate void BeforePrintPageHandler(object sender, BeforePrintPageEventArgs e);

        public event BeforePrintPageHandler BeforePrintPage;

        /// <summary>Draws the cells' colours; otherwise black on white.</summary>
        public bool DrawColor { get; set; } = true;

        /// <summary>Index of the next row to print in the current grid.</summary>
        public int m_intIndx;

        /// <summary>Index of the grid being printed.</summary>
        public int GridCount { get; private set; }

        private readonly List<DataGridView> grids = new List<DataGridView>();
        private int pageNum;

        public void AddDataGridView(DataGridView grid)
        {
            grids.Add(grid);
        }

        public void Preview(string title)
        {
            using (var document = new PrintDocument { DocumentName = title })
            using (var dialog = new SelectedWindowPrintPreviewDialog { Document = document, Text = title, Width = 800, Height = 900 })
            {
                document.BeginPrint += (s, e) => { GridCount = 0; m_intIndx = 0; pageNum = 0; };
                document.PrintPage += PrintPage;
                dialog.ShowDialog();
            }
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            if (GridCount >= grids.Count)
            {
                e.HasMorePages = false;
                return;
            }
            var args = new BeforePrintPageEventArgs
            {
                Graphics = e.Graphics,
                MarginBounds = e.MarginBounds,
                PageNum = ++pageNum,
                VirticalStartPosition = e.MarginBounds.Top,
                VirticalEndPosition = e.MarginBounds.Bottom,
            };
            BeforePrintPage?.Invoke(this, args);

            var grid = grids[GridCount];
            var columns = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            var rows = grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).ToList();
            float totalWidth = Math.Max(1, columns.Sum(c => c.Width));
            float scale = Math.Min(1F, e.MarginBounds.Width / totalWidth);
            var baseFont = grid.DefaultCellStyle.Font ?? grid.Font;
            using (var font = new Font(baseFont.FontFamily, baseFont.SizeInPoints * scale, baseFont.Style, GraphicsUnit.Point))
            {
                float y = args.VirticalStartPosition;
                int headerLines = columns.Select(c => (c.HeaderText ?? string.Empty).Split('\n').Length).DefaultIfEmpty(1).Max();
                float headerHeight = Math.Max(grid.ColumnHeadersHeight * scale, headerLines * font.GetHeight(e.Graphics) + 4);
                float x = e.MarginBounds.Left;
                foreach (var column in columns)
                {
                    DrawCell(e.Graphics, column.HeaderText, font, new RectangleF(x, y, column.Width * scale, headerHeight),
                        DrawColor ? grid.ColumnHeadersDefaultCellStyle.BackColor : Color.White, Color.Black);
                    x += column.Width * scale;
                }
                y += headerHeight;

                int printed = 0;
                while (m_intIndx < rows.Count)
                {
                    var row = rows[m_intIndx];
                    float rowHeight = Math.Max(row.Height * scale, font.GetHeight(e.Graphics) + 2);
                    // At least one row goes on each page, so a page too short for any row still
                    // makes progress.
                    if (printed > 0 && y + rowHeight > args.VirticalEndPosition)
                    {
                        break;
                    }
                    x = e.MarginBounds.Left;
                    foreach (var column in columns)
                    {
                        var cell = row.Cells[column.Index];
                        var style = cell.InheritedStyle;
                        DrawCell(e.Graphics, cell.FormattedValue?.ToString() ?? string.Empty, font, new RectangleF(x, y, column.Width * scale, rowHeight),
                            DrawColor ? style.BackColor : Color.White, DrawColor ? style.ForeColor : Color.Black);
                        x += column.Width * scale;
                    }
                    y += rowHeight;
                    m_intIndx++;
                    printed++;
                }
            }
            if (m_intIndx >= rows.Count)
            {
                GridCount++;
                m_intIndx = 0;
            }
            e.HasMorePages = GridCount < grids.Count;
        }

        private static void DrawCell(Graphics g, string text, Font font, RectangleF rect, Color back, Color fore)
        {
            using (var brush = new SolidBrush(back.A == 0 ? Color.White : back))
            {
                g.FillRectangle(brush, rect);
            }
            using (var brush = new SolidBrush(fore.A == 0 ? Color.Black : fore))
            using (var format = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap })
            {
                g.DrawString(text, font, brush, new RectangleF(rect.X + 2, rect.Y, rect.Width - 4, rect.Height), format);
            }
            g.DrawRectangle(Pens.Gray, rect.X, rect.Y, rect.Width, rect.Height);
        }
    }
}
