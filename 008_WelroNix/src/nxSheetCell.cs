/*
 * A sheet cell holding a value, a result and an Evaluated flag. Both constructors set all three
 * through the properties, and each property accessor calls a delegate cast from
 * Module.Invoke.Invoke with this cell.
 */
using System.Windows.Forms;

namespace WelroNix
{
    public class nxSheetCell
    {

        /// <summary>
        /// Private fields of the same types as Result, Evaluated and Value.
        /// </summary>
        private object fResult;

        private bool fEvaluated;

        private object fValue;



        public nxSheetCell()
        {
            // Result starts as a boxed double 0.0. Code that unboxes it must use double:
            // (int)cell.Result on a new cell throws InvalidCastException.
            this.Result = 0.0;
            // Assigned through the property, not the field, so the setter delegate runs even
            // during construction.
            this.Evaluated = false;
            this.Value = null;
        }



        /// <summary>
        /// Chains to the parameterless constructor first. For example, new nxSheetCell(5) ends with
        /// Value 5, Result 0.0 and Evaluated false.
        /// </summary>
        public nxSheetCell(object value): this()
        {
            this.Value = value;
        }



        public bool Evaluated 
        {
            get 
            {
                try
                {
                    return( (nxSheetCell.EvaluatedGetter)Module.Invoke.Invoke(70))(this) ;
                }
                catch
                {
                    throw ;
                }
            }
            set 
            {
                try
                {
                    ((nxSheetCell.EvaluatedSetter)Module.Invoke.Invoke(71))(this, value) ;
                }
                catch
                {
                    throw ;
                }
            }
        }


        public object Result 
        {
            get 
            {
                try
                {
                    return( (nxSheetCell.ResultGetter)Module.Invoke.Invoke(72))(this) ;
                }
                catch
                {
                    throw ;
                }
            }
            set 
            {
                try
                {
                    ((nxSheetCell.ResultSetter)Module.Invoke.Invoke(73))(this, value) ;
                }
                catch
                {
                    throw ;
                }
            }
        }

        

        public object Value 
        {
            get 
            {
                try
                {
                    return( (nxSheetCell.ValueGetter)Module.Invoke.Invoke(74))(this) ;
                }
                catch
                {
                    throw ;
                }
            }
            set 
            {
                try
                {
                    ((nxSheetCell.ValueSetter)Module.Invoke.Invoke(75))(this, value) ;
                }
                catch
                {
                    throw ;
                }
            }
        }
        /// <summary>
        /// Each getter and setter delegate takes the cell as p0, and the setters also receive the
        /// assigned value.
        /// </summary>
        private delegate bool EvaluatedGetter(nxSheetCell p0) ;
        
        private delegate object ResultGetter(nxSheetCell p0) ;
        
        private delegate object ValueGetter(nxSheetCell p0) ;
        
        private delegate void EvaluatedSetter(nxSheetCell p0, bool value) ;
        
        private delegate void ResultSetter(nxSheetCell p0, object value) ;
        
        private delegate void ValueSetter(nxSheetCell p0, object value) ;
    }
}
