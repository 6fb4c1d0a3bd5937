/*
 * Builds SELECT, INSERT, UPDATE, DELETE and paging SQL from string lists, ArrayLists and
 * attributed objects, and compares them with exact expected strings. The expected text therefore
 * fixes spacing, quoting, culture and NULL handling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using NCommonLibrary.NORM;
using Xunit;

namespace NCommonLibrary.Tests
{
    /// <summary>
    /// A non-nullable DateTime property is used to show how dates are written into SQL.
    /// </summary>
    public class Event
    {
        [NDbColumn(ColumnName = "at", DbType = SqlDbType.DateTime)]
        public DateTime At { get; set; }
    }

    public class QueryTests
    {
        private readonly NQueryMaker _maker = new NQueryMaker();
        /// <summary>
        /// The four where entries each appear followed by one space, so the empty fourth entry
        /// leaves two spaces after "7".
        /// </summary>
        private readonly List<string> _where = new List<string> { "item_id", "=", "7", "" };
        private readonly ArrayList _arraywhere = new ArrayList { "item_id", "=", "7", "" };

        [Fact]
        public void QueriesFromLists()
        {
            // The bool switches the where list on. The final argument follows after those spaces.
            Assert.Equal("SELECT item_id,item_name FROM items WHERE item_id = 7  ORDER BY item_id",
                _maker.GetSelectQuery("items", new List<string> { "item_id", "item_name" }, true, _where, "ORDER BY item_id"));
            // "ALL" becomes *, while an empty column list gives an empty string and no query.
            Assert.Equal("SELECT * FROM items ", _maker.GetSelectQuery("items", new List<string> { "ALL" }, false, null, ""));
            Assert.Equal("", _maker.GetSelectQuery("items", new List<string>(), false, null, ""));
            Assert.Equal("DELETE FROM items WHERE item_id = 7  ", _maker.GetDeleteQuery("items", true, _where, ""));
            // The list alternates column and value. Values are inserted verbatim, so the caller
            // must supply any quotes.
            Assert.Equal("INSERT INTO items (item_id,item_name) VALUES(7,'Lamp')",
                _maker.GetInsertQuery("items", new List<string> { "item_id", "7", "item_name", "'Lamp'" }, ""));
            Assert.Equal("UPDATE items SET item_name='Lamp',price=3 WHERE item_id = 7  ",
                _maker.GetUpdateQuery("items", new List<string> { "item_name", "'Lamp'", "price", "3" }, true, _where, ""));
            Assert.Equal("SELECT * FROM items WHERE item_id = 7  ", _maker.GetSelectQuery("items", new ArrayList { "ALL" }, true, _arraywhere, ""));
            Assert.Equal("DELETE FROM items WHERE item_id = 7  ", _maker.GetDeleteQuery("items", true, _arraywhere, ""));
            Assert.Equal("UPDATE items SET price=3 WHERE item_id = 7  ",
                _maker.GetUpdateQuery("items", new ArrayList { "price", "3" }, true, _arraywhere, ""));
        }

        [Fact]
        public void QueriesFromTypedObjects()
        {
            Item item = new Item { Id = 7, Name = "O'Brien", Active = false, Created = "20240315", Price = 3.5m, Total = 9, Note = "n" };
            Dictionary<string, string> more = new Dictionary<string, string> { { "updated_by", "'me'" } };
            // Only columns that take part in selecting are listed. IgnoreSelect drops total, NONE
            // drops note, and unattributed Label is dropped too.
            Assert.Equal("SELECT item_id,item_name,active,created,price FROM items WHERE 1=1", _maker.GetSelectQuery("items", item, "WHERE 1=1"));
            // item_id is left out by IgnoreInsert. false becomes 0, the apostrophe is doubled, and
            // the extra dictionary pairs follow the properties, with their values written as
            // given.
            Assert.Equal("INSERT INTO items (item_name,active,created,price,updated_by) VALUES('O''Brien',0,'20240315',3.5,'me')",
                _maker.GetInsertQuery("items", item, more));
            CultureInfo culture = CultureInfo.CurrentCulture;
            // German culture writes 3.5 as "3,5", so the expected "3.5" shows that numbers are
            // written independently of the current culture. The finally block restores the culture
            // so that other tests are unaffected.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("UPDATE items SET item_name='O''Brien',active=0,created='20240315',price=3.5,updated_by='me' WHERE item_id = 7  ",
                    _maker.GetUpdateQuery("items", item, more, _where));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            // A DateTime is written as yyyyMMdd HH:mm:ss.fff. An empty where list adds no WHERE
            // clause.
            Assert.Equal("UPDATE events SET at='20240315 13:05:09.007'",
                _maker.GetUpdateQuery("events", new Event { At = new DateTime(2024, 3, 15, 13, 5, 9, 7) }, null, new List<string>()));
            // Null properties become unquoted NULL.
            Assert.Equal("INSERT INTO items (item_name,active,created,price) VALUES(NULL,NULL,NULL,NULL)",
                _maker.GetInsertQuery("items", new Item(), null));
        }

        [Fact]
        public void PagingQueries()
        {
            // The inner query numbers the rows as R_N, and the outer query keeps rows numbered
            // from start to end inclusive.
            Assert.Equal("SELECT id,name FROM ( SELECT id,name ,ROW_NUMBER() OVER(ORDER BY id desc) AS R_N FROM items where id!=30 ) AS RN WHERE R_N BETWEEN 10 AND 50",
                NQueryMaker.GetPagingQuery("items", new List<string> { "id", "name" }, new List<string> { "id desc" }, "where id!=30", 10, 50));
            // Dictionary keys are source expressions and values are their aliases. The outer
            // select uses the aliases, and with no order list the first key is ordered ascending.
            Assert.Equal("SELECT id,uname FROM ( SELECT item_id AS id,UPPER(name) AS uname ,ROW_NUMBER() OVER(ORDER BY item_id ASC ) AS R_N FROM items  ) AS RN WHERE R_N BETWEEN 1 AND 5",
                NQueryMaker.GetPagingQuery("items", new Dictionary<string, string> { { "item_id", "id" }, { "UPPER(name)", "uname" } }, null, "", 1, 5));
        }
    }
}
