using System.Collections.Generic;
using Xunit;

namespace NCommonLibrary.Tests
{
    public class QueryTests
    {
        private readonly NQueryMaker _maker = new NQueryMaker();
        private readonly List<string> _where = new List<string> { "WHERE item_id", "=", "7", "" };

        [Fact]
        public void QueriesFromLists()
        {
            Assert.Equal("SELECT item_id,item_name FROM items WHERE item_id = 7  ORDER BY item_id",
                _maker.GetSelectQuery("items", new List<string> { "item_id", "item_name" }, true, _where, "ORDER BY item_id"));
            Assert.Equal("SELECT * FROM items ", _maker.GetSelectQuery("items", new List<string> { "ALL" }, false, null, ""));
            Assert.Equal("", _maker.GetSelectQuery("items", new List<string>(), false, null, ""));
            Assert.Equal("DELETE FROM items WHERE item_id = 7  ", _maker.GetDeleteQuery("items", true, _where, ""));
            Assert.Equal("INSERT INTO items (item_id,item_name) VALUES(7,'Lamp')",
                _maker.GetInsertQuery("items", new List<string> { "item_id", "7", "item_name", "'Lamp'" }, ""));
            Assert.Equal("UPDATE items SET item_name='Lamp',price=3 WHERE item_id = 7  ",
                _maker.GetUpdateQuery("items", new List<string> { "item_name", "'Lamp'", "price", "3" }, true, _where, ""));
        }

        [Fact]
        public void QueriesFromTypedObjects()
        {
            Item item = new Item { Id = 7, Name = "O'Brien", Active = false, Price = 3, Total = 9, Note = "n" };
            Dictionary<string, string> more = new Dictionary<string, string> { { "updated_by", "'me'" } };
            Assert.Equal("SELECT item_id,item_name,active,created,price FROM items WHERE 1=1", _maker.GetSelectQuery("items", item, "WHERE 1=1"));
            Assert.Equal("INSERT INTO items (item_name,active,created,price,updated_by) VALUES('O''Brien',0,NULL,3,'me')",
                _maker.GetInsertQuery("items", item, more));
            Assert.Equal("UPDATE items SET item_name='O''Brien',active=0,created=NULL,price=3,updated_by='me' WHERE item_id = 7  ",
                _maker.GetUpdateQuery("items", item, more, _where));
            Assert.Equal("INSERT INTO items (item_name,active,created,price) VALUES(NULL,NULL,NULL,NULL)",
                _maker.GetInsertQuery("items", new Item(), null));
        }

        [Fact]
        public void PagingQueries()
        {
            Assert.Equal("SELECT id,name FROM ( SELECT id,name ,ROW_NUMBER() OVER(ORDER BY id desc) AS R_N FROM items where id!=30 ) AS RN WHERE R_N BETWEEN 10 AND 50",
                NQueryMaker.GetPagingQuery("items", new List<string> { "id", "name" }, new List<string> { "id desc" }, "where id!=30", 10, 50));
            Assert.Equal("SELECT id,uname FROM ( SELECT id,UPPER(name) AS uname ,ROW_NUMBER() OVER(ORDER BY id ASC ) AS R_N FROM items  ) AS RN WHERE R_N BETWEEN 1 AND 5",
                NQueryMaker.GetPagingQuery("items", new Dictionary<string, string> { { "id", "id" }, { "UPPER(name) AS uname", "uname" } }, null, "", 1, 5));
        }
    }
}
