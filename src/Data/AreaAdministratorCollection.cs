/*
 * Typed SubSonic list of AreaAdministrator rows with an in-memory Filter that drops items that
 * fail the collection's Where conditions.
 */
using System;
using System.Data;
using System.Collections.Generic;
using SubSonic;
using SubSonic.Utilities;

namespace RalvoLio.Data 
{
	/// <summary>
	/// Strongly-typed collection for the AreaAdministrator class.
	/// </summary>
    [Serializable]
	public partial class AreaAdministratorCollection : ActiveList<AreaAdministrator, AreaAdministratorCollection> 
    {	   
		public AreaAdministratorCollection() {}

        /// <summary>
        /// Filters an existing collection based on the set criteria. This is an in-memory filter
        /// </summary>
        /// <returns>An in memory filtered ActiveList (of T)</returns>
        public AreaAdministratorCollection Filter()
        {
            // Walks from the end so that removing an item does not shift items not yet visited.
            // Each condition's column name is read as a property through reflection. Only Equals
            // conditions remove anything; other comparisons keep every item. The test uses object
            // Equals, so a boxed int 1 does not match a long 1. The list is changed in place and
            // returned itself.
            for (int i = this.Count - 1; i > -1; i--)
            {
                AreaAdministrator o = this[i];
                foreach (SubSonic.Where w in this.wheres)
                {
                    bool remove = false;
                    System.Reflection.PropertyInfo pi = o.GetType().GetProperty(w.ColumnName);
                    if (pi.CanRead)
                    {
                        object val = pi.GetValue(o, null);
                        switch (w.Comparison)
                        {
                            case SubSonic.Comparison.Equals:
                                if (!val.Equals(w.ParameterValue))
                                {
                                    remove = true;
                                }
                                break;
                        }
                    }
                    if (remove)
                    {
                        this.Remove(o);
                        // Once an item is removed, its remaining conditions are not checked.
                        break;
                    }
                }
            }
            return this;
        }
    }
}
