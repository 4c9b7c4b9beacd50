namespace WelroNix
{
	/// <summary>
	/// A column whose cells hold sheet formulas, evaluated by its parser.
	/// </summary>
	public interface InxSheetColumm
	{
		nxFormulaParser Parser { get; }
	}
}
