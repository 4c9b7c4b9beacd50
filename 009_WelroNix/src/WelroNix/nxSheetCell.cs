namespace WelroNix
{
	/// <summary>
	/// Keeps a cell's entered value apart from its computed result and an evaluated flag.
	/// </summary>
	public class nxSheetCell
	{
		#region Private Fields (3) 

		//areas of the object
		private object fResult;
		private bool fEvaluated;
		private object fValue; //the object will store the value of the cells

		#endregion Private Fields 

		#region Constructors (2) 

		/// <summary>Instanciates the cell and set its value to nothing</summary>
		public nxSheetCell()
		{
			// The result starts as a boxed double zero rather than null, so an unevaluated cell
			// reads as 0.0.
			Result = (object)0.0;
			Evaluated = false;
			Value = null;
		}
		/// <summary>
		/// Instanciates the cell and set the value</summary>
		/// <param name="value">The Value to set to the cell</param>
		public nxSheetCell(object value)
			: this()
		{
			// Runs after the parameterless constructor, so Result is already 0.0 and Evaluated
			// false.
			Value = value;
		}

		#endregion Constructors 

		#region Public Properties (3) 

		/// <summary>
		/// Returns/Sets a Flag which indiates wether the cell has been evaluated or not</summary>
		public bool Evaluated
		{
			get { return fEvaluated; }
			set { fEvaluated = value; }
		}
		/// <summary>
		/// Returns/Sets the Result of the evaluated cell by the formula column</summary>
		public object Result
		{
			get { return fResult; }
			set { fResult = value; }
		}
		/// <summary>
		/// Returns/Sets the user value for the cell</summary>
		public object Value
		{
			get { return fValue; }
			set { fValue = value; }
		}

		#endregion Public Properties 

	}

}
