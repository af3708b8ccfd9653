/*
 * Reads and writes spreadsheet cells through NPOI's row and cell interfaces. getIndex finds the
 * column of a header text in a row, and that column index can then be passed to getCellString or
 * getCellNumber to read the same column from data rows; setCellValue writes in the other
 * direction. The reads scan the row's existing cells instead of indexing by position, so a column
 * with no cell gives an empty string or zero. Formula, boolean and error cells also read as empty
 * or zero.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;


namespace XMLBHYT
{
    class Excel
    {

       /// <summary>
       /// Returns the column index of the first cell whose text equals name with its outer
       /// whitespace removed, or -1 if none does. Only the search name is trimmed, so a cell
       /// holding " Ma " never matches "Ma". A numeric cell is compared by the string form of its
       /// double, so 5 becomes "5".
       /// </summary>
       public static int getIndex(IRow row, string name)
        {
            foreach (ICell cell in row.Cells)
            {
                string value = "";
                switch (cell.CellType)
                {
                    case CellType.Unknown:
                        value = "";
                        break;
                    case CellType.Numeric:
                        value = cell.NumericCellValue + "";
                        break;
                    case CellType.String:
                        value = cell.StringCellValue;
                        break;
                    case CellType.Formula:
                    case CellType.Blank:
                    case CellType.Boolean:
                    case CellType.Error:
                    default:
                        value = "";
                        break;
                }
                if (value == name.Trim())
                {
                    return cell.ColumnIndex;
                }
            }
            return -1;
        }
        /// <summary>
        /// Returns the text of the cell at the given column index, or an empty string when the row
        /// has no cell there. A numeric value is turned into text by the default double conversion,
        /// which follows the current culture, e.g. 1.5 can become "1,5".
        /// </summary>
        public static string getCellString(IRow row, int index)
        {
            foreach (ICell cell in row.Cells)
            {
                if (cell.ColumnIndex == index)
                {
                    switch (cell.CellType)
                    {
                        case CellType.Unknown:
                            return "";
                        case CellType.Numeric:
                            return cell.NumericCellValue + "";
                        case CellType.String:
                            return cell.StringCellValue;
                        case CellType.Formula:
                        case CellType.Blank:
                        case CellType.Boolean:
                        case CellType.Error:
                        default:
                            return "";
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Returns a numeric cell's value as it is. A string cell is parsed with double.TryParse in
        /// the current culture, so "12" gives 12 and "abc" gives 0. A result of 0 can therefore
        /// mean a real zero, text that could not be parsed, another cell type or no cell at all.
        /// </summary>
        public static double getCellNumber(IRow row, int index)
        {
            foreach (ICell cell in row.Cells)
            {
                if (cell.ColumnIndex == index)
                {
                    switch (cell.CellType)
                    {
                        case CellType.Unknown:
                            return 0;
                        case CellType.Numeric:
                            return cell.NumericCellValue;
                        case CellType.String:
                            if (double.TryParse(cell.StringCellValue, out double val))
                            {
                                return val;
                            }
                            return 0;
                        case CellType.Formula:
                        case CellType.Blank:
                        case CellType.Boolean:
                        case CellType.Error:
                        default:
                            return 0;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Writes a boxed value using the cell type matching its runtime type; a null value leaves
        /// the cell empty.
        /// </summary>
        public static void setCellValue(ICell cell, Object val)
        {
            // Type.GetTypeCode(null) returns TypeCode.Empty, so a null val takes the first case
            // and leaves the cell untouched.
            System.TypeCode typeCode = Type.GetTypeCode(val?.GetType());
            switch (typeCode)
            {
                case System.TypeCode.Empty:
                    break;
                case System.TypeCode.Decimal:
                    // The boxed decimal is unboxed first and then converted; casting the boxed
                    // object straight to double would throw InvalidCastException. The long case
                    // below works the same way.
                    cell.SetCellValue((double)(decimal)val);
                    break;
                case System.TypeCode.Double:
                    cell.SetCellValue((double)val);
                    break;
                case System.TypeCode.Int32:
                    cell.SetCellValue((int)val);
                    break;
                case System.TypeCode.String:
                    cell.SetCellValue((String)val);
                    break;
                case System.TypeCode.Int64:
                    cell.SetCellValue((double)(long)val);
                    break;
                case System.TypeCode.DateTime:
                    cell.SetCellValue((DateTime)val);
                    break;
                case System.TypeCode.Boolean:
                    cell.SetCellValue((bool)val);
                    break;
                // TypeCode.Object covers every type that is not one of the built-in codes, so such
                // values are written as the literal text "Object".
                case System.TypeCode.Object:
                    cell.SetCellValue("Object");
                    break;
                // The remaining built-in types, such as float or short, are written as text built
                // from the type code, e.g. a float gives "Unknow - Single".
                default:
                    cell.SetCellValue("Unknow - " + typeCode);
                    break;
            }

        }

    }
}
