/*
 * In-memory DataTable operations. DBHelper.Select builds a new table with chosen, optionally
 * renamed columns of a source table, and the Concat extension appends one table's rows to a copy
 * of another.
 */
using System.Data;
using System.Text.RegularExpressions;

namespace FT.GenericDBManipulation
{
    public static class DBHelper
    {
        /// <summary>A table of the given name holding the named columns ("column" or "column as alias") of every row.</summary>
        public static DataTable Select(string[] arrColumns, string strTableName, DataTable dtSource)
        {
            DataTable dtResult = new DataTable(strTableName);
            string[][] arrNames = new string[arrColumns.Length][];
            for (int intColumn = 0; intColumn < arrColumns.Length; intColumn++)
            {
                // Splitting on "as" between whitespace, in any case, gives [column] or [column,
                // alias]: "sName AS Bank" reads sName into a new column Bank.
                arrNames[intColumn] = Regex.Split(arrColumns[intColumn].Trim(), @"\s+as\s+", RegexOptions.IgnoreCase);
                // The new column takes the source column's type. An unknown source name makes the
                // Columns lookup null and throws here; a repeated alias throws on Add.
                dtResult.Columns.Add(arrNames[intColumn][arrNames[intColumn].Length - 1], dtSource.Columns[arrNames[intColumn][0]].DataType);
            }
            foreach (DataRow drSource in dtSource.Rows)
            {
                DataRow drResult = dtResult.NewRow();
                for (int intColumn = 0; intColumn < arrColumns.Length; intColumn++)
                {
                    // Values are set by position, which holds because result columns were added in
                    // the same order as arrColumns.
                    drResult[intColumn] = drSource[arrNames[intColumn][0]];
                }
                dtResult.Rows.Add(drResult);
            }
            return dtResult;
        }
    }

    public static class DataTableExtensions
    {
        /// <summary>The rows of the first table followed by those of the second.</summary>
        public static DataTable Concat(this DataTable dtFirst, DataTable dtSecond)
        {
            // Copy takes the first table's schema and rows, so neither input table is changed.
            DataTable dtResult = dtFirst.Copy();
            foreach (DataRow drRow in dtSecond.Rows)
            {
                dtResult.ImportRow(drRow);
            }
            return dtResult;
        }
    }
}
