/*
 * Maps the rows of a DataTable onto new instances of a type T by reflection. GetList scans T's
 * public properties once and pairs each with its NDbColumn attribute, or with null when it has
 * none, dropping attributed properties marked DbOperation.NONE. DataRowToType then builds one T
 * per row and hands each pair to one of two SetPropertyValue overloads. Values that fail to read
 * or convert are skipped.
 */
namespace NCommonLibrary.NORM
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data;
    using NCommonLibrary;

    [Serializable]
    public class NTabletoType
    {
        private DataTable _datatable;

        /// <summary>
        /// The getter never returns null: a missing table is replaced by an empty one, which yields
        /// an empty list.
        /// </summary>
        public DataTable Data
        {
            get
            {
                if (_datatable == null) _datatable = new DataTable();
                return _datatable;
            }
            set
            {
                _datatable = value;
            }
        }


        public NTabletoType()
        {

        }
        public NTabletoType(DataTable datatable)
        {
            this.Data = datatable;
        }

        /// <summary>
        /// Replaces the table held by this instance, so later parameterless GetList calls read the
        /// same data.
        /// </summary>
        public IList<T> GetList<T>(DataTable data) where T : new()
        {
            Data = data;

            return GetList<T>();
        }

        public IList<T> GetList<T>() where T : new()
        {
            IList<T> ret = new List<T>();
            if (Data == null) return ret;
            IDictionary<PropertyInfo, NDbColumn> typeproperties = new Dictionary<PropertyInfo, NDbColumn>();

            Type t = typeof(T);
            PropertyInfo[] properties = t.GetProperties();

            object[] attributes;

            foreach (PropertyInfo pr in properties)
            {
                // Properties without the attribute are kept with a null marker, which
                // DataRowToType routes to the name-based overload.
                if (!pr.IsDefined(typeof(NDbColumn), false))
                {
                    typeproperties.Add(pr, null);
                    continue;
                }

                attributes = null;

                try
                {
                    attributes = pr.GetCustomAttributes(typeof(NDbColumn), false);
                }
                catch { }

                if (attributes == null || attributes.Length == 0) continue;
                NDbColumn columndtl = (NDbColumn)attributes[0];

                // NONE excludes the property from reading; any other DbOperation value is read
                // here.
                if (columndtl.ColumnDbOperation == DbOperation.NONE) continue;

                typeproperties.Add(pr, columndtl);

            }


            // The property map is built once per call and reused for every row, and the list keeps
            // the table's row order.
            foreach (DataRow dr in Data.Rows)
            {

                T tempobj = DataRowToType<T>(dr, typeproperties);

                if (tempobj != null) ret.Add(tempobj);
            }

            return ret;

        }


        /// <summary>
        /// A fresh T is created per row, so a property with no usable value keeps whatever T's
        /// parameterless constructor gave it.
        /// </summary>
        private T DataRowToType<T>(DataRow row, IDictionary<PropertyInfo, NDbColumn> typeproperties) where T : new()
        {
            T typeobj = new T();

            for (int i = 0; i < typeproperties.Count; i++)
            {
                if (typeproperties.ElementAt(i).Value == null)
                    SetPropertyValue(typeobj, typeproperties.ElementAt(i).Key, row);

                else
                    SetPropertyValue(typeobj, typeproperties.ElementAt(i).Key, row, typeproperties.ElementAt(i).Value);

            }
            return typeobj;
        }
        /// <summary>
        /// Copies the column named exactly like the property, with no conversion. A missing column,
        /// or a value of the wrong type such as DBNull in a string property, throws and is
        /// swallowed, leaving the property untouched.
        /// </summary>
        private void SetPropertyValue<T>(T type, PropertyInfo property, DataRow row) where T : new()
        {
            try
            {
                object convertedToObj = row[property.Name];

                property.SetValue(type, convertedToObj, null);
            }
            catch
            {

            }
        }
        private void SetPropertyValue<T>(T type, PropertyInfo property, DataRow row, NDbColumn dbcolumn) where T : new()
        {
            if (dbcolumn.ColumnDbOperation == DbOperation.NONE) return;

            // A ColumnName absent from the row's table leaves the property unset.
            if (!row.Table.Columns.Contains(dbcolumn.ColumnName)) return;

            try
            {
                object convertedToObj = row[dbcolumn.ColumnName];
                // Database nulls become null before conversion, so the DbType switch only sees
                // real values.
                if (DBNull.Value.Equals(convertedToObj))
                {
                    convertedToObj = null;
                }
                else
                {
                    // DbType picks the conversion. For example, a long 42 in an Int column becomes
                    // the int 42, while 3000000000 overflows Convert.ToInt32 and the catch below
                    // leaves the property unset.
                    switch (dbcolumn.DbType)
                    {
                        case SqlDbType.BigInt:
                            convertedToObj = Convert.ToInt64(convertedToObj);
                            break;

                        case SqlDbType.Binary:
                        case SqlDbType.Image:
                        case SqlDbType.Timestamp:
                        case SqlDbType.VarBinary:
                            convertedToObj = (Byte[])convertedToObj;
                            break;

                        case SqlDbType.Bit:
                            convertedToObj = Convert.ToBoolean(convertedToObj);
                            break;

                        case SqlDbType.Char:
                        case SqlDbType.NChar:
                        case SqlDbType.NText:
                        case SqlDbType.NVarChar:
                        case SqlDbType.Text:
                        case SqlDbType.VarChar:
                        case SqlDbType.Xml:
                            // Text columns always produce a string, with Format applied when it is
                            // non-empty.
                            if (!string.IsNullOrEmpty(dbcolumn.Format))
                            {
                                convertedToObj = convertedToObj.ToString(dbcolumn.Format);
                            }
                            else
                            {
                                convertedToObj = convertedToObj.ToString();
                            }

                            break;

                        case SqlDbType.DateTime:
                        case SqlDbType.SmallDateTime:
                        case SqlDbType.Date:
                        case SqlDbType.Time:
                        case SqlDbType.DateTime2:
                            // With a Format the property receives a formatted string, not a
                            // DateTime, so the assignment only succeeds for a string property.
                            if (!string.IsNullOrEmpty(dbcolumn.Format))
                            {
                                convertedToObj = Convert.ToDateTime(convertedToObj).ToString(dbcolumn.Format);
                            }
                            else
                            {
                                convertedToObj = Convert.ToDateTime(convertedToObj);
                            }
                            break;

                        case SqlDbType.Decimal:
                        case SqlDbType.Money:
                        case SqlDbType.SmallMoney:
                            // Follows the same rule as dates: 12.5 with Format "0.00" becomes the
                            // string "12.50" (with the culture's separator), while without a
                            // Format it stays a decimal.
                            if (!string.IsNullOrEmpty(dbcolumn.Format))
                            {
                                convertedToObj = Convert.ToDecimal(convertedToObj).ToString(dbcolumn.Format);
                            }
                            else
                            {
                                convertedToObj = Convert.ToDecimal(convertedToObj);
                            }
                            break;

                        case SqlDbType.Float:
                            convertedToObj = Convert.ToDouble(convertedToObj);
                            break;

                        case SqlDbType.Int:
                            convertedToObj = Convert.ToInt32(convertedToObj);
                            break;

                        case SqlDbType.Real:
                            convertedToObj = Convert.ToSingle(convertedToObj);
                            break;

                        case SqlDbType.UniqueIdentifier:
                            convertedToObj = new Guid(convertedToObj.ToString());
                            break;

                        case SqlDbType.SmallInt:
                            convertedToObj = Convert.ToInt16(convertedToObj);
                            break;

                        case SqlDbType.TinyInt:
                            convertedToObj = Convert.ToByte(convertedToObj);
                            break;

                        case SqlDbType.Variant:
                        case SqlDbType.Udt:
                            break;

                        // Structured and DateTimeOffset are casts, so the stored object must
                        // already be a DataTable or a DateTimeOffset.
                        case SqlDbType.Structured:
                            convertedToObj = (DataTable)convertedToObj;

                            break;

                        case SqlDbType.DateTimeOffset:
                            convertedToObj = (DateTimeOffset?)convertedToObj;
                            break;

                        // Reached by any SqlDbType value without a case above. The exception is
                        // caught below, so such a property is simply left unset.
                        default:
                            throw new ArgumentOutOfRangeException("DatabaseType");
                    }
                }
                // Any failure in conversion or in SetValue, such as a string assigned to an int
                // property, is swallowed with nothing logged.
                property.SetValue(type, convertedToObj, null);
            }
            catch
            {
            }


        }

    }

}
