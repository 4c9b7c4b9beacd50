using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace WelroNix
{
	/// <summary>
	/// Formula parser used by the sheet and formula columns. A formula holds numbers, the operators
	/// + - * / (unary + and - too), parentheses, and calls of the functions nxGridBridge offers:
	/// Sum, Avg, Std and Count take a quoted range such as "r1c1:r4c2", Cell(x, y) takes a 1-based
	/// column and row. A leading "=" is skipped. The formula is turned into reverse Polish notation
	/// and evaluated against the sheet through nxGridBridge. Errors are not thrown: they set
	/// LastError and raise OnEvaluationError; when a handler clears LastError, evaluation goes on.
	/// </summary>
	public class nxFormulaParser
	{
		// Reference errors use the numbers of nxGridBridge (errRowIndex 1, errColIndex 2,
		// errInvalidCell 4); the errors of the formula text use numbers of their own.
		const int errRowIndex = 1;
		const int errColIndex = 2;
		const int errInvalidCell = 4;
		const int errSyntax = 101;
		const int errUnknownFunction = 102;
		const int errArguments = 103;

		// An RPN token: a number, a string, an operator ("+", "-", "*", "/", "neg") or a function
		// call with its argument count; "(" only stands on the operator stack.
		class Token
		{
			public object Value;
			public string Op;
			public int Args;
			public int Pos;
		}

		string FFormula;
		InxGridControl FGrid;
		Dictionary<string, object> FNames = new Dictionary<string, object>();

		/// <summary>
		/// Raised for each error; the handler may clear LastError to let evaluation go on.
		/// </summary>
		public delegate void nxEvaluationError(object sender, string formula, int error, string errormsg, object errcontext);

		public event nxEvaluationError OnEvaluationError;

		/// <summary>
		/// Number of the last error, 0 when the last evaluation went well.
		/// </summary>
		public int LastError { get; set; }

		/// <summary>
		/// The formula that Evaluate computes.
		/// </summary>
		public string Formula
		{
			get { return FFormula; }
			set { FFormula = value; }
		}

		/// <summary>
		/// The grid the formulas read. Setting another grid joins this parser to it through
		/// nxGridBridge.Init, once per grid.
		/// </summary>
		public InxGridControl Grid
		{
			get { return FGrid; }
			set
			{
				if (value != null && value != FGrid)
				{
					FGrid = value;
					nxGridBridge.Init(this, value);
				}
			}
		}

		/// <summary>
		/// Named formulas: the sheet stores each cell formula it evaluates under "{Cell(x, y)}".
		/// An unknown name gives null.
		/// </summary>
		public object this[string name]
		{
			get
			{
				object value;
				return FNames.TryGetValue(name, out value) ? value : null;
			}
			set { FNames[name] = value; }
		}

		/// <summary>
		/// Evaluates Formula. An empty formula gives null without an error.
		/// </summary>
		public object Evaluate()
		{
			return EvaluateRPN(FFormula);
		}

		/// <summary>
		/// Evaluates the formula given: a double, or null after an error that no handler cleared.
		/// </summary>
		public object EvaluateRPN(string formula)
		{
			LastError = 0;
			if (formula == null || formula.Trim().TrimStart('=').Trim().Length == 0)
				return null;
			List<Token> rpn = ToRPN(formula);
			if (rpn == null)
				return null;
			Stack<object> stack = new Stack<object>();
			foreach (Token item in rpn)
			{
				if (item.Op == null)
				{
					stack.Push(item.Value);
					continue;
				}
				int count = item.Value != null ? item.Args : item.Op == "neg" ? 1 : 2;
				object[] args = new object[count];
				for (int i = count - 1; i >= 0; i--)
					args[i] = stack.Pop();
				object result = item.Value != null ? Call(formula, (string) item.Value, args) : Operate(formula, item, args);
				if (result == null)
					return null;
				stack.Push(result);
			}
			return stack.Pop();
		}

		/// <summary>
		/// Sets LastError and raises OnEvaluationError. Returns true when the error still stands.
		/// </summary>
		bool Error(string formula, int error, string errormsg, object errcontext)
		{
			LastError = error;
			if (OnEvaluationError != null)
				OnEvaluationError(this, formula, error, errormsg, errcontext);
			return LastError != 0;
		}

		object Operate(string formula, Token item, object[] args)
		{
			foreach (object arg in args)
				if (!(arg is double))
				{
					Error(formula, errArguments, "A range can only be given to Sum, Avg, Std or Count.", item.Pos);
					return null;
				}
			double a = (double) args[0];
			switch (item.Op)
			{
				case "neg":
					return -a;
				case "+":
					return a + (double) args[1];
				case "-":
					return a - (double) args[1];
				case "*":
					return a * (double) args[1];
				default:
					return a / (double) args[1];
			}
		}

		object Call(string formula, string name, object[] args)
		{
			bool isCell = name == "cell";
			if (args.Length != (isCell ? 2 : 1) || (isCell ? !(args[0] is double && args[1] is double) : !(args[0] is string)))
			{
				Error(formula, errArguments, "Wrong arguments for " + name + ": Cell takes a column and a row, the others a quoted range.", name);
				return null;
			}
			if (isCell)
			{
				// Formula text counts from 1, nxGridBridge.Cell from 0. The bridge is called first
				// so that it records its own error number, which its handler matches.
				int col = Convert.ToInt32((double) args[0]) - 1;
				int row = Convert.ToInt32((double) args[1]) - 1;
				double value = nxGridBridge.Cell(col, row);
				int error = row >= nxGridBridge.RowCount ? errRowIndex : col >= nxGridBridge.ColCount ? errColIndex : (row < 0 || col < 0) ? errInvalidCell : 0;
				if (error != 0 && Error(formula, error, "Cell reference outside the grid.", new Point(col, row)))
					return null;
				return value;
			}
			string range = (string) args[0];
			double result;
			// The bridge's error counters: Avg counts the cells outside the grid, Std counts up
			// from -10 and Count down from -20. They are reported when no cell was inside.
			int outside = 0, inside = 0;
			foreach (Point p in nxGridBridge.ParseCellsReferences(range))
				if (p.X >= 0 && p.X < nxGridBridge.ColCount && p.Y >= 0 && p.Y < nxGridBridge.RowCount)
					inside++;
				else
					outside++;
			int code;
			switch (name)
			{
				case "sum":
					return nxGridBridge.Sum(range);
				case "avg":
					result = nxGridBridge.Avg(range);
					code = outside;
					break;
				case "std":
					result = nxGridBridge.Std(range);
					code = -10 + outside;
					break;
				default:
					result = nxGridBridge.Count(range);
					code = -20 - outside;
					break;
			}
			if (inside == 0 && outside > 0 && Error(formula, code, "No cell of the range " + range + " is inside the grid.", range))
				return null;
			return result;
		}

		static int Precedence(string op)
		{
			return op == "neg" ? 3 : (op == "*" || op == "/") ? 2 : (op == "+" || op == "-") ? 1 : 0;
		}

		/// <summary>
		/// Shunting-yard: reads the tokens and orders them into reverse Polish notation. Returns
		/// null after a syntax error.
		/// </summary>
		List<Token> ToRPN(string formula)
		{
			List<Token> output = new List<Token>();
			Stack<Token> ops = new Stack<Token>();
			bool operand = true;
			bool afterCall = false;
			int i = formula.TrimStart().StartsWith("=") ? formula.IndexOf('=') + 1 : 0;
			while (true)
			{
				while (i < formula.Length && char.IsWhiteSpace(formula[i]))
					i++;
				if (i >= formula.Length)
					break;
				char c = formula[i];
				int start = i;
				bool wasAfterCall = afterCall;
				afterCall = false;
				if (operand && (char.IsDigit(c) || c == '.'))
				{
					while (i < formula.Length && (char.IsDigit(formula[i]) || formula[i] == '.'))
						i++;
					if (i < formula.Length && (formula[i] == 'e' || formula[i] == 'E'))
					{
						i++;
						if (i < formula.Length && (formula[i] == '+' || formula[i] == '-'))
							i++;
						while (i < formula.Length && char.IsDigit(formula[i]))
							i++;
					}
					double number;
					if (!double.TryParse(formula.Substring(start, i - start), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
						return SyntaxError(formula, "Invalid number.", start);
					output.Add(new Token { Value = number, Pos = start });
					operand = false;
				}
				else if (operand && c == '"')
				{
					int end = formula.IndexOf('"', i + 1);
					if (end < 0)
						return SyntaxError(formula, "Missing closing quote.", start);
					output.Add(new Token { Value = formula.Substring(i + 1, end - i - 1), Pos = start });
					i = end + 1;
					operand = false;
				}
				else if (operand && char.IsLetter(c))
				{
					while (i < formula.Length && char.IsLetterOrDigit(formula[i]))
						i++;
					string name = formula.Substring(start, i - start).ToLowerInvariant();
					while (i < formula.Length && char.IsWhiteSpace(formula[i]))
						i++;
					if (Array.IndexOf(new string[] { "sum", "avg", "std", "count", "cell" }, name) < 0 || i >= formula.Length || formula[i] != '(')
					{
						Error(formula, errUnknownFunction, "Unknown function " + name + ".", start);
						return null;
					}
					// The call goes on the stack above its own "(", which counts the arguments.
					ops.Push(new Token { Value = name, Op = name, Pos = start });
					ops.Push(new Token { Op = "(", Args = 1, Pos = i });
					afterCall = true;
					i++;
				}
				else if (operand && c == '(')
				{
					ops.Push(new Token { Op = "(", Args = -1, Pos = start });
					i++;
				}
				else if (operand && (c == '+' || c == '-'))
				{
					if (c == '-')
						ops.Push(new Token { Op = "neg", Pos = start });
					i++;
				}
				else if (!operand && (c == '+' || c == '-' || c == '*' || c == '/'))
				{
					// All binary operators are left-associative.
					while (ops.Count > 0 && Precedence(ops.Peek().Op) >= Precedence(c.ToString()))
						output.Add(ops.Pop());
					ops.Push(new Token { Op = c.ToString(), Pos = start });
					operand = true;
					i++;
				}
				else if (c == ')' || (!operand && c == ','))
				{
					// ")" right after a call's "(" closes an empty argument list.
					bool emptyCall = operand && c == ')' && wasAfterCall;
					if (operand && !emptyCall)
						return SyntaxError(formula, "Operand expected.", start);
					while (ops.Count > 0 && ops.Peek().Op != "(")
						output.Add(ops.Pop());
					if (ops.Count == 0 || (c == ',' && ops.Peek().Args < 0))
						return SyntaxError(formula, c == ')' ? "Unbalanced parenthesis." : "Comma outside a function call.", start);
					if (c == ',')
					{
						ops.Peek().Args++;
						operand = true;
					}
					else
					{
						Token paren = ops.Pop();
						if (paren.Args > 0)
						{
							Token call = ops.Pop();
							call.Args = emptyCall ? 0 : paren.Args;
							output.Add(call);
						}
						operand = false;
					}
					i++;
				}
				else
					return SyntaxError(formula, operand ? "Operand expected." : "Operator expected.", start);
			}
			if (operand)
				return SyntaxError(formula, "Formula ends where an operand is expected.", formula.Length);
			while (ops.Count > 0)
			{
				if (ops.Peek().Op == "(")
					return SyntaxError(formula, "Unbalanced parenthesis.", ops.Peek().Pos);
				output.Add(ops.Pop());
			}
			return output;
		}

		List<Token> SyntaxError(string formula, string errormsg, int position)
		{
			Error(formula, errSyntax, errormsg, position);
			return null;
		}
	}
}
