using System;

namespace WelroNix
{
	/// <summary>
	/// Sheet helpers for nxGridBridge. x is the column and y the row, both counted from 0.
	/// </summary>
	public static class nxSheetMethods
	{
		/// <summary>
		/// A cell value that is not a finite number cannot be evaluated; any other is plain.
		/// </summary>
		public static nxSheetCellType GetSheetType(NextGrid grid, double value)
		{
			return double.IsNaN(value) || double.IsInfinity(value) ? nxSheetCellType.noeval : nxSheetCellType.plain;
		}

		public static bool IsNull(NextGrid grid, int x, int y)
		{
			object value = ValueInSheet(grid, x, y);
			return value == null || value == DBNull.Value || value.Equals(string.Empty);
		}

		/// <summary>
		/// Brings the sheet cell up to date with the grid cell: a changed value is taken over, and
		/// a value that starts with "=" is a formula that the parser evaluates. A cell that is
		/// evaluated and unchanged is left alone; a cell outside the grid is skipped.
		/// </summary>
		public static void RecalcValue(NextGrid grid, int x, int y, nxFormulaParser parser)
		{
			if (x < 0 || y < 0 || x >= grid.ColCount || y >= grid.RowCount)
				return;
			nxSheetCell cell = grid.Sheet.Cells[y, x];
			object value = GridValue(grid, x, y);
			if (cell.Evaluated && Equals(cell.Value, value))
				return;
			cell.Value = value;
			// Marked first, so a formula that reads its own cell gets the old result, not a loop.
			cell.Evaluated = true;
			string formula = value as string;
			if (formula != null && formula.StartsWith("="))
			{
				parser["{Cell(" + (x + 1) + ", " + (y + 1) + ")}"] = formula;
				cell.Result = parser.EvaluateRPN(formula);
			}
			else
				cell.Result = value;
		}

		/// <summary>
		/// What formulas read from a cell: its result, brought up to date first with the sheet's
		/// parser, so a formula reads the result of a formula cell it refers to.
		/// </summary>
		public static object ValueInSheet(NextGrid grid, int x, int y)
		{
			RecalcValue(grid, x, y, grid.Sheet.Parser);
			return grid.Sheet.Cells[y, x].Result;
		}

		static object GridValue(NextGrid grid, int x, int y)
		{
			nxGridCell cell = grid.Data[x, y];
			return cell != null ? cell.Value : null;
		}
	}
}
