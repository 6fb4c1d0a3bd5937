/*
 * Maps DataTable rows and IDataRecord streams into Item objects. Source columns have different CLR
 * types from the properties, some values are DBNull, and some columns are missing, and the tests
 * check how the NDbColumn settings shape the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NCommonLibrary.NORM;
using Xunit;

namespace NCommonLibrary.Tests
{
    /// <summary>
    /// Label has no NDbColumn attribute, yet it is still filled, from the column named like the
    /// property.
    /// </summary>
    public class Item
    {
        [NDbColumn(ColumnName = "item_id", DbType = SqlDbType.Int, IsPrimryKey = true, IgnoreInsert = true)]
        public int? Id { get; set; }

        [NDbColumn(ColumnName = "item_name", DbType = SqlDbType.NVarChar)]
        public string Name { get; set; }

        [NDbColumn(ColumnName = "active", DbType = SqlDbType.Bit)]
        public bool? Active { get; set; }

        [NDbColumn(ColumnName = "created", DbType = SqlDbType.DateTime, Format = "yyyyMMdd")]
        public string Created { get; set; }

        [NDbColumn(ColumnName = "price", DbType = SqlDbType.Decimal)]
        public decimal? Price { get; set; }

        /// <summary>
        /// IgnoreSelect and the OUT operation do not stop this property from being filled when
        /// reading: the first row gives 7.
        /// </summary>
        [NDbColumn(ColumnName = "total", DbType = SqlDbType.Decimal, ColumnDbOperation = DbOperation.OUT, IgnoreSelect = true)]
        public decimal? Total { get; set; }

        /// <summary>
        /// DbOperation.NONE keeps this property out of mapping, so it stays null even though the
        /// column holds a value.
        /// </summary>
        [NDbColumn(ColumnName = "note", ColumnDbOperation = DbOperation.NONE)]
        public string Note { get; set; }

        public string Label { get; set; }
    }

    public class NormTests
    {
        private static DataTable ItemTable()
        {
            // The column types deliberately differ from the properties. long goes to int?, int
            // goes to bool?, DateTime goes to a formatted string, and double goes to decimal?.
            DataTable table = new DataTable("items");
            table.Columns.Add("item_id", typeof(long));
            table.Columns.Add("item_name", typeof(string));
            table.Columns.Add("active", typeof(int));
            table.Columns.Add("created", typeof(DateTime));
            table.Columns.Add("price", typeof(double));
            table.Columns.Add("total", typeof(double));
            table.Columns.Add("note", typeof(string));
            table.Columns.Add("Label", typeof(string));
            table.Rows.Add(7L, "Lamp", 1, new DateTime(2024, 3, 15), 3.5, 7.0, "kept out", "desk");
            // A row of DBNull, apart from its id, checks that every nullable property comes back
            // null.
            table.Rows.Add(8L, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
            return table;
        }

        private static void AssertItems(IList<Item> items)
        {
            Assert.Equal(2, items.Count);
            Item first = items[0];
            Assert.Equal(7, first.Id);
            Assert.Equal("Lamp", first.Name);
            // The integer 1 is read as true.
            Assert.True(first.Active);
            // The yyyyMMdd Format turns 15 March 2024 into "20240315".
            Assert.Equal("20240315", first.Created);
            Assert.Equal(3.5m, first.Price);
            Assert.Equal(7m, first.Total);
            Assert.Null(first.Note);
            Assert.Equal("desk", first.Label);
            Item second = items[1];
            Assert.Equal(8, second.Id);
            Assert.Null(second.Name);
            Assert.Null(second.Active);
            Assert.Null(second.Created);
            Assert.Null(second.Price);
            Assert.Null(second.Label);
        }

        [Fact]
        public void TableRowsMapToTypedObjects()
        {
            AssertItems(new NTabletoType().GetList<Item>(ItemTable()));
        }

        [Fact]
        public void DataRecordsMapToTypedObjects()
        {
            using (DataTableReader reader = new DataTableReader(ItemTable()))
            {
                // Casting the reader yields one record per row, so the same assertions hold for
                // the record-based mapper.
                AssertItems(new NDataToType().GetList<Item>(reader.Cast<IDataRecord>()));
            }
        }

        [Fact]
        public void MissingColumnsAreSkipped()
        {
            DataTable table = ItemTable();
            // Removing columns leaves those properties at their defaults instead of raising an
            // error.
            table.Columns.Remove("price");
            table.Columns.Remove("Label");
            Assert.Null(new NTabletoType(table).GetList<Item>()[0].Price);
            using (DataTableReader reader = new DataTableReader(table))
            {
                Item item = new NDataToType().GetList<Item>(reader.Cast<IDataRecord>())[0];
                Assert.Equal("Lamp", item.Name);
                Assert.Null(item.Price);
            }
        }
    }
}
