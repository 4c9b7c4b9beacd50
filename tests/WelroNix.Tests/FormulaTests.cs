/*
 * Checks the formula parser on its own and joined to a grid. It covers arithmetic, the Cell, Sum,
 * Avg and Count calls over grid cells, sheet formulas that read other formula cells, and the
 * numbered errors the parser records. NewGrid builds the shared two-row grid, and each grid test
 * disposes it when done. Cell takes a 1-based column and then a row, while grid.Data takes a
 * 0-based column and then a row. The bridge's error event is subscribed through its type, so the
 * test that adds a listener removes it in finally.
 */
namespace WelroNix.Tests
{
    using System.Collections.Generic;
    using Xunit;

    public class FormulaTests
    {
        // A grid joined the way SpreadSheetDemo joins it: a number column holding 2 and 3, and a
        // formula column whose parser reads the grid through nxGridBridge.
        static NextGrid NewGrid(out nxFormulaColumn formula)
        {
            NextGrid grid = new NextGrid();
            grid.Columns.Add(new nxNumberColumn("Number"));
            formula = new nxFormulaColumn("Formula");
            grid.Columns.Add(formula);
            // Values go in column order, so row 1 is (2, empty formula text) and row 2 is (3,
            // empty formula text); Cell(1, 1) reads 2 and Cell(1, 2) reads 3.
            grid.Rows.Add(2.0, "");
            grid.Rows.Add(3.0, "");
            return grid;
        }

        [Fact]
        public void FormulaColumnComputesFromTheNumberCells()
        {
            nxFormulaColumn formula;
            using (NextGrid grid = NewGrid(out formula))
            {
                // Multiplication is done first, so 2 + 2 * 3 gives 8. GetDisplayText is handed
                // null, so the text shown comes from the parser's formula and not from the
                // argument.
                formula.Parser.Formula = "Cell(1, 1) + 2 * Cell(1, 2)";
                Assert.Equal("8", formula.GetDisplayText(null));
                // The range r1c1:r2c1 covers rows 1 and 2 of column 1, so Sum adds 2 and 3 to give
                // 5.
                formula.Parser.Formula = "Sum(\"r1c1:r2c1\")";
                Assert.Equal("5", formula.GetDisplayText(null));
            }
        }

        [Fact]
        public void BadFormulaAndReferenceOutsideTheGridAreReportedNotThrown()
        {
            nxFormulaColumn formula;
            using (NextGrid grid = NewGrid(out formula))
            {
                nxFormulaParser parser = formula.Parser;
                var raised = new List<int>();
                parser.OnEvaluationError += (sender, text, error, message, context) => raised.Add(error);
                var messages = new List<string>();
                nxFormulaParser.nxEvaluationError listener = (sender, text, error, message, context) => messages.Add(message);

                // With no subscriber on the bridge, a reference error is cleared and counts as 0.
                parser.Formula = "Cell(1, 9) + 1";
                // Row 9 is past the two rows, so 0 + 1 gives 1. The parser's own event still saw
                // error 1 here, as the final raised list shows.
                Assert.Equal(1.0, parser.Evaluate());
                Assert.Equal(0, parser.LastError);

                nxGridBridge.OnEvaluationError += listener;
                try
                {
                    parser.Formula = "Cell(1, 1) +";
                    Assert.Null(parser.Evaluate());
                    // The trailing + is error 101, and Evaluate returns null instead of throwing.
                    Assert.Equal(101, parser.LastError);

                    // Once the bridge has a subscriber, the same row 9 reference is no longer
                    // cleared: the result is null, LastError stays 1, and the listener gets the
                    // row message.
                    parser.Formula = "Cell(1, 9) + 1";
                    Assert.Null(parser.Evaluate());
                    Assert.Equal(1, parser.LastError);
                    Assert.Equal("Attempt to get value from a cell with wrong row index.", messages[messages.Count - 1]);
                }
                finally
                {
                    // Removed in finally so that a failed assertion does not leave this listener
                    // on the bridge for later tests.
                    nxGridBridge.OnEvaluationError -= listener;
                }
                // The parser's event saw every error, the cleared one included: 1, then 101, then
                // 1.
                Assert.Equal(new[] { 1, 101, 1 }, raised);
            }
        }

        [Fact]
        public void OperatorsBindByPrecedenceFromTheLeftAndUnaryMinusBindsTightest()
        {
            nxFormulaParser parser = new nxFormulaParser();
            // Multiplication and division come before addition and subtraction: 2 + 12 - 2 = 12.
            Assert.Equal(12.0, parser.EvaluateRPN("2 + 3 * 4 - 6 / 3"));
            // Left to right gives (10 - 4) - 3 = 3; grouping from the right would give 9.
            Assert.Equal(3.0, parser.EvaluateRPN("10 - 4 - 3"));
            // (8 / 4) / 2 = 1, where grouping from the right would give 4.
            Assert.Equal(1.0, parser.EvaluateRPN("8 / 4 / 2"));
            // A leading = is accepted, and -(3) * -2 = 6.
            Assert.Equal(6.0, parser.EvaluateRPN("=-(1 + 2) * -2"));
            // A minus right after an operator is read as a sign: 2 * (-3).
            Assert.Equal(-6.0, parser.EvaluateRPN("2 * -3"));
        }

        [Fact]
        public void CallsNestInArgumentsAndExpressions()
        {
            nxFormulaColumn formula;
            using (NextGrid grid = NewGrid(out formula))
            {
                nxFormulaParser parser = formula.Parser;
                // The inner Cell(1, 1) is 2, so the outer call reads Cell(1, 2), which is 3.
                Assert.Equal(3.0, parser.EvaluateRPN("Cell(1, Cell(1, 1))"));
                // Sum over the range is 5, so (5 + 1) * Cell(1, 1) = 6 * 2 = 12.
                Assert.Equal(12.0, parser.EvaluateRPN("(Sum(\"r1c1:r2c1\") + 1) * Cell(1, 1)"));
                // Avg of 2 and 3 is 2.5 and Count is 2, so 2.5 * 2 / 2 = 2.5.
                Assert.Equal(2.5, parser.EvaluateRPN("Avg(\"r1c1:r2c1\") * Count(\"r1c1:r2c1\") / 2"));
            }
        }

        [Fact]
        public void SheetFormulasReadTheResultsOfTheFormulaCellsTheyReferTo()
        {
            using (NextGrid grid = new NextGrid())
            {
                grid.Columns.Add(new nxNumberColumn("Number"));
                nxSheetColumn sheet = new nxSheetColumn("Sheet");
                grid.Columns.Add(sheet);
                // Each row is (number, sheet text), and the sheet texts here start with =.
                grid.Rows.Add(2.0, "=Cell(1, 1) * 10");
                grid.Rows.Add(3.0, "=Sum(\"r1c1:r2c1\") + Cell(2, 1)");
                grid.Rows.Add(4.0, "=Cell(2, 3) + 1");
                // Data[1, 1] is the sheet cell of row 2. Sum over 2 and 3 is 5, and Cell(2, 1)
                // reads row 1's result, 2 * 10 = 20, so the cell shows 25.
                Assert.Equal("25", sheet.GetDisplayText(grid.Data[1, 1].Value));
                // A cell that refers to itself reads its last result instead of looping.
                Assert.Equal("2", sheet.GetDisplayText(grid.Data[1, 2].Value));
            }
        }

        /// <summary>
        /// Each text is rejected with the number the parser records, and EvaluateRPN returns null.
        /// An open bracket, two numbers side by side and a comma outside a call give 101, an
        /// unknown function name gives 102, and a number given to Sum or a range text added to a
        /// number gives 103.
        /// </summary>
        [Theory]
        [InlineData("(1 + 2", 101)]
        [InlineData("1 2", 101)]
        [InlineData("1, 2", 101)]
        [InlineData("Foo(1)", 102)]
        [InlineData("Sum(1)", 103)]
        [InlineData("\"r1c1:r2c1\" + 1", 103)]
        public void FormulaTextErrorsHaveTheirNumbers(string text, int error)
        {
            nxFormulaParser parser = new nxFormulaParser();
            Assert.Null(parser.EvaluateRPN(text));
            Assert.Equal(error, parser.LastError);
        }
    }
}
