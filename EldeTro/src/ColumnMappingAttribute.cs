/*
 * Attribute that gives a property other names, which DataContextEx matches against result columns
 * and @ query values as well as the property's own name.
 */
using System;

namespace EldeTro
{
    public class ColumnMappingAttribute : Attribute
    {
        public ColumnMappingAttribute(params string[] columnNames)
        {
            ColumnNames = columnNames;
        }


        #region Properies

        public string[] ColumnNames { get; private set; }


        #endregion


    }
}
