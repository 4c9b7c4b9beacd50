using System;

namespace WelroNix
{
	/// <summary>
	/// The sheet of a NextGrid: one nxSheetCell per grid cell, holding the cell's value, its
	/// computed result and whether that result is current.
	/// </summary>
	public class nxSheet
	{
		NextGrid FGrid;
		nxSheetCell[,] FCells = new nxSheetCell[0, 0];
		nxFormulaParser FParser = new nxFormulaParser();

		public nxSheet(NextGrid grid)
		{
			FGrid = grid;
		}

		/// <summary>
		/// The cells by row and column. The array grows to the grid's size when it is read.
		/// </summary>
		public nxSheetCell[,] Cells
		{
			get
			{
				int rows = Math.Max(FGrid.RowCount, FCells.GetLength(0));
				int cols = Math.Max(FGrid.ColCount, FCells.GetLength(1));
				if (rows > FCells.GetLength(0) || cols > FCells.GetLength(1))
				{
					nxSheetCell[,] cells = new nxSheetCell[rows, cols];
					for (int r = 0; r < rows; r++)
						for (int c = 0; c < cols; c++)
							cells[r, c] = r < FCells.GetLength(0) && c < FCells.GetLength(1) ? FCells[r, c] : new nxSheetCell();
					FCells = cells;
				}
				return FCells;
			}
		}

		/// <summary>
		/// The parser that evaluates the formulas the grid's cells hold.
		/// </summary>
		internal nxFormulaParser Parser
		{
			get { return FParser; }
		}

		/// <summary>
		/// Recomputes the visible cells that are not evaluated, through nxGridBridge, and repaints
		/// the grid. The bridge reads one grid at a time, so it is joined to this sheet's grid and
		/// parser on each call: another sheet or column may have been evaluated since.
		/// </summary>
		public void Refresh()
		{
			nxGridBridge.Init(FParser, FGrid);
			nxGridBridge.RecalcSheet();
			FGrid.Invalidate();
		}
	}
}
