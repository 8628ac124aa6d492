using System;
using System.Data;

namespace LS.Extensions
{
    public static class DataColumnExtension
    {
        /// <summary>The column holds numbers (report tables align them right).</summary>
        public static bool IsNumeric(this DataColumn column)
        {
            switch (Type.GetTypeCode(column.DataType))
            {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16: case TypeCode.Int32: case TypeCode.UInt32:
                case TypeCode.Int64: case TypeCode.UInt64: case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }
    }
}
