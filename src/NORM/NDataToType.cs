/*
 * Maps data records onto new objects, by reflection, of any type with a parameterless constructor.
 * GetList and the static GetProperties build the same table from each public property to its
 * NDbColumn attribute, or to null when it has none. RowToType walks that table for one record and
 * sets each property through one of the two SetPropertyValue overloads. Unattributed properties
 * take the raw column value matched by property name; attributed ones use the attribute's column
 * name, are skipped when its operation is NONE, and are converted by its SqlDbType. Column names
 * match case-insensitively, and a missing column leaves the property at its default.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Data.SqlTypes;
using System.Collections;
using System.Linq;

namespace NCommonLibrary.NORM
{
    [System.Serializable]
    public class NDataToType
    {
        /// <summary>
        /// Builds the property table once and reuses it for every row. rows is enumerated only
        /// once, so a forward-only sequence of records works.
        /// </summary>
        public IList<T> GetList<T>(IEnumerable<IDataRecord> rows) where T : new()
        {
           
            IList<T> dataCollection = new List<T>();

            //filter dbcolumn properties
            IDictionary<PropertyInfo, NDbColumn> typeproperties = new Dictionary<PropertyInfo, NDbColumn>();

            Type type = typeof(T);

            var properties = type.GetProperties();
            foreach (PropertyInfo prop in properties)
            {

                if (prop.IsDefined(typeof(NDbColumn), false))
                {
                    object[] nameAttrs = null;
                    try
                    {
                        nameAttrs = prop.GetCustomAttributes(typeof(NDbColumn), false);
                    }
                    catch { }

                    // If the attribute is defined but cannot be read, the property is left out of
                    // the table and is never set.
                    if (nameAttrs != null && nameAttrs.Length > 0)
                    {
                        NDbColumn dbcol = nameAttrs[0] as NDbColumn;
                        typeproperties.Add(prop, dbcol);

                    }
                }
                else
                {

                    typeproperties.Add(prop, null);
                }
            }

            IEnumerator<IDataRecord> enumerator = rows.GetEnumerator();
            while (enumerator.MoveNext())
            {

                T o = RowToType<T>(enumerator.Current, typeproperties);
                // RowToType always returns a new instance, so the list holds one item per row, in
                // row order.
                if (o != null)
                    dataCollection.Add(o);
            }

            return dataCollection;
        }
        /// <summary>
        /// Builds the same table as GetList, so callers can build it once and pass it to RowToType
        /// themselves.
        /// </summary>
        public static IDictionary<PropertyInfo, NDbColumn> GetProperties<T>() where T : new()
        {
            IDictionary<PropertyInfo, NDbColumn> typeproperties = new Dictionary<PropertyInfo, NDbColumn>();

            Type type = typeof(T);

            var properties = type.GetProperties();
            foreach (PropertyInfo prop in properties)
            {

                if (prop.IsDefined(typeof(NDbColumn), false))
                {
                    object[] nameAttrs = null;
                    try
                    {
                        nameAttrs = prop.GetCustomAttributes(typeof(NDbColumn), false);
                    }
                    catch { }

                    if (nameAttrs != null && nameAttrs.Length > 0)
                    {
                        NDbColumn dbcol = nameAttrs[0] as NDbColumn;
                        typeproperties.Add(prop, dbcol);

                    }
                }
                else
                {

                    typeproperties.Add(prop, null);
                }
            }
            return typeproperties;
        }
        /// <summary>
        /// Fills properties in the table's enumeration order. A conversion or SetValue failure on
        /// any property propagates out, and no object is returned for that row.
        /// </summary>
        public static T RowToType<T>(IDataRecord row, IDictionary<PropertyInfo, NDbColumn> typeproperties) where T : new()
        {
            T obj = new T();
            for (int i = 0; i < typeproperties.Count; i++)
            {
                if (typeproperties.ElementAt(i).Value == null)
                {
                    SetPropertyValue(obj, typeproperties.ElementAt(i).Key, row);
                }
                else
                {
                    SetPropertyValue(obj, typeproperties.ElementAt(i).Key, row, typeproperties.ElementAt(i).Value);
                }

            }
            return obj;
        }
        private static void SetPropertyValue<T>(T type, PropertyInfo property, IDataRecord row) where T : new()
        {
            // A missing column is not an error; the property keeps whatever new T() gave it.
            if (!HasColumn(row, property.Name))
                return;

            object value = row[property.Name];
            // DBNull becomes null. Otherwise the raw value is set unchanged, so its runtime type
            // must match the property type (an int column cannot go into a long property), or
            // SetValue throws ArgumentException.
            property.SetValue(type, DBNull.Value.Equals(value) ? null : value, null);
        }
        private static void SetPropertyValue<T>(T type, PropertyInfo property, IDataRecord row, NDbColumn dbcolumn) where T : new()
        {
            // A NONE operation excludes the property from reading even when the column exists.
            if (dbcolumn.ColumnDbOperation == DbOperation.NONE || !HasColumn(row, dbcolumn.ColumnName))
                return;

          
            object value = row[dbcolumn.ColumnName];
            if (DBNull.Value.Equals(value))
            {
                value = null;
            }
            else
            {               
                // Converts by the attribute's SqlDbType rather than by the property type, so the
                // declared DbType must produce a value the property can take.
                switch (dbcolumn.DbType)
                {
                    case SqlDbType.BigInt:
                        value = Convert.ToInt64(value);
                        break;
                    case SqlDbType.Binary:
                    case SqlDbType.Image:
                    case SqlDbType.Timestamp:
                    case SqlDbType.VarBinary:
                        value = (byte[])value;
                        break;
                    case SqlDbType.Bit:
                        value = Convert.ToBoolean(value);
                        break;
                    case SqlDbType.Char:
                    case SqlDbType.NChar:
                    case SqlDbType.NText:
                    case SqlDbType.NVarChar:
                    case SqlDbType.Text:
                    case SqlDbType.VarChar:
                    case SqlDbType.Xml:
                        if (!string.IsNullOrEmpty(dbcolumn.Format))
                        {
                            // value is typed object, so this calls the ToString(object, string)
                            // extension, which returns an empty string if formatting throws. For a
                            // string value the format has no effect.
                            value = value.ToString(dbcolumn.Format);
                        }
                        else
                        {
                            value = value.ToString();
                        }
                       
                        break;
                    case SqlDbType.DateTime:
                    case SqlDbType.SmallDateTime:
                    case SqlDbType.Date:
                    case SqlDbType.Time:
                    case SqlDbType.DateTime2:
                        // With a Format, the date becomes a string, so the property must be a
                        // string; without one it stays a DateTime.
                        if (!string.IsNullOrEmpty(dbcolumn.Format))
                        {
                            value = Convert.ToDateTime(value).ToString(dbcolumn.Format);
                        }
                        else
                        {
                            value = Convert.ToDateTime(value);
                        }                       
                        break;

                    case SqlDbType.Decimal:
                    case SqlDbType.Money:
                    case SqlDbType.SmallMoney:
                        // A formatted decimal is likewise a string; format "0.00" turns 3.5 into
                        // "3.50".
                        if (!string.IsNullOrEmpty(dbcolumn.Format))
                        {
                            value = Convert.ToDecimal(value).ToString(dbcolumn.Format);
                        }
                        else
                        {
                            value = Convert.ToDecimal(value);
                        }                        
                        break;
                    case SqlDbType.Float:
                        value = Convert.ToDouble(value);
                        break;
                    case SqlDbType.Int:
                        value = Convert.ToInt32(value);
                        break;
                    case SqlDbType.Real:
                        value = Convert.ToSingle(value);
                        break;
                    case SqlDbType.UniqueIdentifier:
                        value = new Guid(value.ToString());
                        break;
                    case SqlDbType.SmallInt:
                        value = Convert.ToInt16(value);
                        break;
                    case SqlDbType.TinyInt:
                        value = Convert.ToByte(value);
                        break;
                    // Variant and Udt values are passed through without conversion.
                    case SqlDbType.Variant:
                    case SqlDbType.Udt:
                        break;
                    case SqlDbType.Structured:
                        value = (DataTable)value;
                        break;
                    case SqlDbType.DateTimeOffset:
                        // The value must already be a boxed DateTimeOffset, or this cast throws
                        // InvalidCastException.
                        value = (DateTimeOffset?)value;
                        break;
                    // Reached only for a value outside the SqlDbType members listed above.
                    default:
                        throw new ArgumentOutOfRangeException("DatabaseType");
                }
            }

            property.SetValue(type, value, null);
        }
        /// <summary>
        /// Scans every field once per property, comparing names ordinally and ignoring case, so
        /// "userid" matches a UserId column.
        /// </summary>
        private static bool HasColumn(IDataRecord row, string name)
        {
            for (int i = 0; i < row.FieldCount; i++)
            {
                if (string.Equals(row.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }
    }
}
