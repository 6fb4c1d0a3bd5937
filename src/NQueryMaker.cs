namespace NCommonLibrary
{
    
    using System;
    using System.Collections;
    using NCommonLibrary.NORM;
    using System.Text;
    using System.Reflection;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    
    public class NQueryMaker
    {


        #region GetSelectQuery

        /// <summary>
        /// To Generate Select Query For Specific Table Or View With Conditions . Use this while checking queries by hands & if not using 
        /// any Mapper to map query resu to Types 
        /// </summary>
        /// <param name="table_name">here table_name teally means the Table/View  Name from where to Select</param>
        /// <param name="cname">Columns Names to be Selected   " * " means to select All . i.e.  if cname[0] == "ALL" then It will Select all Fields</param>
        /// <param name="Iswhere">Is Conditions will Be used  ,i.e., To Decide Weather WHERE Clause will go or Not </param>
        /// <param name="cname_opr_value">if Iswhere == true  then  WHERE CONDITIONS HAS To Be Passed Here in GROUP OF 4. And It Should Be Valid</param>
        /// <param name="addtional">Extra With Insert Query . i.e. " SELECT * FROM Table WHERE id = 1 " ==> This extra is because Column names may also contain functions and 
        /// --      --    in cname_cvalue aray
        /// </param>
        /// <returns>EveryThing Which is Passed is convert it into String</returns>
        /// <example>  
        ///string query = query_maker.GetSelectQuery("Table", new ArrayList() { "name", "id" }, false, null, "");
        ///\SELECT name,id FROM Table  "
        ///
        ///string query = query_maker.GetSelectQuery("Table", new ArrayList() { "name", "id" }, true, new ArrayList() { "name", "=", "XYZ", "AND" },"");
        ///\SELECT name,id FROM Table WHERE name = 'XYZ' AND  
        ///
        ///string query = query_maker.GetSelectQuery("Table", new ArrayList() { "name", "id" }, true, new ArrayList() { "name", "<>", "XYZ", "AND", "id", ">", "500", "" },"");
        ///\SELECT name,id FROM Table WHERE name <> 'XYZ' AND id > 500  "
        /// </example>
        public string GetSelectQuery(string table_name, ArrayList cname, bool Iswhere, ArrayList cname_opr_value, string addtional)
        {
            StringBuilder query = new StringBuilder();
            if (cname.Count == 0) return "";
            if ((string)cname[0] == "ALL")
            {
                query.Append("SELECT * FROM " + table_name + " ");
                if (Iswhere)
                {
                    query.Append("WHERE ");
                    for (int cn = 0; cn <= cname_opr_value.Count - 1; cn += 4)
                    {
                        query.Append(cname_opr_value[cn] + " ");
                        query.Append(cname_opr_value[cn + 1] + " ");
                        query.Append(cname_opr_value[cn + 2] + " ");
                        query.Append(cname_opr_value[cn + 3] + " ");
                    }
                }
                query.Append(addtional);
            }
            else
            {
                query.Append("SELECT ");
                for (int cn = 0; cn <= cname.Count - 1; cn++)
                {
                    query.Append(cname[cn]);
                    if (cn != cname.Count - 1) query.Append(",");
                }
                query.Append(" FROM " + table_name + " ");
                if (Iswhere)
                {
                    query.Append("WHERE ");
                    for (int cn = 0; cn <= cname_opr_value.Count - 1; cn += 4)
                    {
                        query.Append(cname_opr_value[cn] + " ");
                        query.Append(cname_opr_value[cn + 1] + " ");
                        query.Append(cname_opr_value[cn + 2] + " ");
                        query.Append(cname_opr_value[cn + 3] + " ");
                    }
                }
                query.Append(addtional);
            }

            return query.ToString();

        }

        public string GetSelectQuery(string table_name, List<string> cname, bool Iswhere, List<string> cname_opr_value, string addtional)
        {
            StringBuilder query = new StringBuilder();
           
            if (cname.Count == 0) return "";
            if (cname[0] == "ALL")
            {
                query.Append("SELECT * FROM " + table_name + " ");
                if (Iswhere)
                {
                    query.Append("WHERE ");
                    for (int cn = 0; cn <= cname_opr_value.Count - 1; cn += 4)
                    {
                        query.Append(cname_opr_value[cn] + " ");
                        query.Append(cname_opr_value[cn + 1] + " ");
                        query.Append(cname_opr_value[cn + 2] + " ");
                        query.Append(cname_opr_value[cn + 3] + " ");
                    }
                }
                query.Append(addtional);
            }
            else
            {
                query.Append("SELECT ");
                for (int cn = 0; cn <= cname.Count - 1; cn++)
                {
                    query.Append(cname[cn]);
                    if (cn != cname.Count - 1) query.Append(",");
                }
                query.Append(" FROM " + table_name + " ");
                if (Iswhere)
                {
                    query.Append("WHERE ");
                    for (int cn = 0; cn <= cname_opr_value.Count - 1; cn += 4)
                    {
                        query.Append(cname_opr_value[cn] + " ");
                        query.Append(cname_opr_value[cn + 1] + " ");
                        query.Append(cname_opr_value[cn + 2] + " ");
                        query.Append(cname_opr_value[cn + 3] + " ");
                    }
                }
                query.Append(addtional);
            }

            return query.ToString();
        }

        public string GetSelectQuery<T>(string table_name, T source, string extra) where T : new()
        {

            Type t = typeof(T);
            PropertyInfo[] properties = t.GetProperties();

            object[] attributes;
            List<string> columnnames = new List<string>();
            foreach (PropertyInfo pr in properties)
            {
                if (!pr.IsDefined(typeof(NDbColumn), false)) continue;

                attributes = null;

                try
                {
                    attributes = pr.GetCustomAttributes(typeof(NDbColumn), false);
                }
                catch { }

                if (attributes == null || attributes.Length == 0) continue;
                NDbColumn columndtl = (NDbColumn)attributes[0];

                if (columndtl.ColumnDbOperation == DbOperation.NONE || columndtl.ColumnDbOperation == DbOperation.OUT) continue;

                #region Ignore In Work

                if (columndtl.IgnoreSelect) continue;

                #endregion

                columnnames.Add(columndtl.ColumnName);

            }

            return "SELECT " + columnnames.ToCommaSeprated() + " FROM " + table_name + " " + extra;

        }

        #endregion GetSelectQuery


        #region GetDeleteQuery

        /// <summary>
        /// To Generate Delete Query For Specific Table  With Conditions . 
        /// </summary>
        /// <param name="table_name">here table_name teally means the Table/View Name from where to delete </param>
        /// <param name="Iswhere">Is Conditions will Be used ,i.e., To Decide Weather WHERE Clause will go or Not </param>
        /// <param name="cname_opr_value">if Iswhere == true  then  WHERE CONDITIONS HAS To Be Passed Here in GROUP OF 4. And It Should Be Valid</param>
        /// <param name="addtional">Extra With delete Query . i.e. " Delete FROM Table WHERE id = 1 " ==> This extra is because Column names may also contain functions and 
        /// --      --    in cname_cvalue aray
        /// </param>
        /// <returns>EveryThing Which is Passed is convert it into String</returns>
        /// <example>  
        /// string query = query_maker.GetDeleteQuery("Table", true, new ArrayList() { "name", "=", "XYZ", "" }, "");
        ///\DELETE FROM Table WHERE name = 'XYZ'  "
        /// </example>
        public string GetDeleteQuery(string table_name, bool Iswhere, ArrayList cname_opr_value, string addtional)
        {

            StringBuilder query = new StringBuilder();
            query.Append("DELETE FROM " + table_name + " ");
            if (Iswhere)
            {
                query.Append("WHERE ");
                for (int cn = 0; cn < cname_opr_value.Count - 1; cn += 4)
                {
                    query.Append(cname_opr_value[cn] + " ");
                    query.Append(cname_opr_value[cn + 1] + " ");
                    query.Append(cname_opr_value[cn + 2] + " ");
                    query.Append(cname_opr_value[cn + 3] + " ");
                }
            }
            query.Append(addtional);
            return query.ToString();

        }


        public string GetDeleteQuery(string table_name, bool Iswhere, List<string> cname_opr_value, string addtional)
        {

            StringBuilder query = new StringBuilder();
            query.Append("DELETE FROM " + table_name + " ");
            if (Iswhere)
            {
                query.Append("WHERE ");
                for (int cn = 0; cn < cname_opr_value.Count - 1; cn += 4)
                {
                    query.Append(cname_opr_value[cn] + " ");
                    query.Append(cname_opr_value[cn + 1] + " ");
                    query.Append(cname_opr_value[cn + 2] + " ");
                    query.Append(cname_opr_value[cn + 3] + " ");
                }
            }
            query.Append(addtional);
            return query.ToString();

        }

        #endregion GetDeleteQuery


        #region GetInsertQuery

        /// <summary>
        /// To Generate INSERT Query For Specific Table/View  Which is Updateable
        /// </summary>
        /// <param name="table_name">Table_Name  means the Table/View Name where to insert </param>
        /// <param name="cname_cvalue">passed pair of elements i.e. column names in group of 2 like { cname,'CValue',cname2,'cname2_value',.  }</param>
        /// <param name="addtional">Extra With Insert Query . i.e. " INSERT INTO Table ( id = 1,name='XYZ' ) " ==> This extra is because Column names may also contain functions and 
        /// --      --    in cname_cvalue aray
        /// </param>
        /// <returns>EveryThing Which is Passed is convert it into String</returns>
        /// <example>  string query = query_maker.GetInsertQuery("empl_table", new ArrayList() { "id", "250", "name", "'XYZ'" }, "Extra");
        ///\INSERT INTO empl_table (id,name) VALUES(250,'XYZ')Extra
        ///
        ///string query = query_maker.GetInsertQuery("empl_table", new ArrayList() { "id", "250", "name", "'XYZ'" }, "");
        ///\INSERT INTO empl_table (id,name) VALUES(250,'XYZ')"
        /// </example>
        public string GetInsertQuery(string table_name, ArrayList cname_cvalue, string addtional)
        {
            StringBuilder query = new StringBuilder();
            query.Append("INSERT INTO " + table_name + " (");
            for (int cn = 0; cn <= cname_cvalue.Count - 1; cn = cn + 2)
            {
                query.Append(cname_cvalue[cn]);
                if (cn != cname_cvalue.Count - 2) query.Append(",");
            }
            query.Append(") VALUES(");
            for (int cn = 1; cn <= cname_cvalue.Count - 1; cn = cn + 2)
            {
                query.Append(cname_cvalue[cn]);
                if (cn != cname_cvalue.Count - 1) query.Append(",");
            }
            query.Append(")");
            query.Append(addtional);

            return query.ToString();
        }

        public string GetInsertQuery(string table_name, List<string> cname_cvalue, string addtional)
        {
            StringBuilder query = new StringBuilder();
            query.Append("INSERT INTO " + table_name + " (");
            for (int cn = 0; cn <= cname_cvalue.Count - 1; cn = cn + 2)
            {
                query.Append(cname_cvalue[cn]);
                if (cn != cname_cvalue.Count - 2) query.Append(",");
            }
            query.Append(") VALUES(");
            for (int cn = 1; cn <= cname_cvalue.Count - 1; cn = cn + 2)
            {
                query.Append(cname_cvalue[cn]);
                if (cn != cname_cvalue.Count - 1) query.Append(",");
            }
            query.Append(")");
            query.Append(addtional);

            return query.ToString();
        }

        public string GetInsertQuery<T>(string table_name, T source , IDictionary<string, string> morecolumns) where T : new()
        {
            Type t = typeof(T);
            PropertyInfo[] properties = t.GetProperties();

            object[] attributes;
            List<string> columnnames = new List<string>();
            List<string> columnvalues = new List<string>();

            object value = null;

            foreach (PropertyInfo pr in properties)
            {
                if (!pr.IsDefined(typeof(NDbColumn), false)) continue;

                attributes = null;

                try
                {
                    attributes = pr.GetCustomAttributes(typeof(NDbColumn), false);
                }
                catch { }

                if (attributes == null || attributes.Length == 0) continue;
                
                NDbColumn columndtl = (NDbColumn)attributes[0];

                #region Ignore In Work
                if (columndtl.ColumnDbOperation == DbOperation.OUT ||
                    columndtl.ColumnDbOperation == DbOperation.NONE ||
                    columndtl.IgnoreInsert)
                   
                    continue;
                #endregion
                
                columnnames.Add(columndtl.ColumnName);
                value = pr.GetValue(source, null);

                if (value != null)
                {
                    switch (columndtl.DbType)
                    {
                        case SqlDbType.Char:
                        case SqlDbType.NChar:
                        case SqlDbType.NText:
                        case SqlDbType.NVarChar:
                        case SqlDbType.Text:
                        case SqlDbType.VarChar:
                        case SqlDbType.Xml:
                        case SqlDbType.Time:
                        case SqlDbType.DateTimeOffset:
                            columnvalues.Add(value.ToString().ValidateStringForDbAQ());
                            break;

                        case SqlDbType.DateTime:
                        case SqlDbType.SmallDateTime:
                        case SqlDbType.Date:
                        case SqlDbType.DateTime2:
                            columnvalues.Add((value is DateTime ? ((DateTime)value).ToUDateTime() : value.ToString()).ValidateStringForDbAQ());
                            break;

                        case SqlDbType.Bit:
                            columnvalues.Add(value.ToBitString());
                            break;

                        default:

                            columnvalues.Add(Convert.ToString(value, CultureInfo.InvariantCulture));
                            break;
                    }
                }
                else columnvalues.Add("NULL");
            }

            StringBuilder query = new StringBuilder();
            query.Append("INSERT INTO " + table_name + " (");
            for (int cn = 0; cn <= columnnames.Count - 1; cn++)
            {
                query.Append(columnnames[cn]);
                if (cn != columnnames.Count - 1) query.Append(",");
            }

            if (morecolumns != null)
            {
                foreach (KeyValuePair<string, string> item in morecolumns)
                {
                    query.Append(",");
                    query.Append(item.Key);
                    
                }
            }

            query.Append(") VALUES(");
            for (int cn = 0; cn <= columnvalues.Count - 1; cn++)
            {
                query.Append(columnvalues[cn]);
                if (cn != columnvalues.Count - 1) query.Append(",");

            }

            if (morecolumns != null)
            {
                foreach (KeyValuePair<string, string> item in morecolumns)
                {
                    query.Append(",");
                    query.Append(item.Value);

                }
            }

            query.Append(")");


            return query.ToString();

        }


        #endregion GetInsertQuery


        #region GetUpdateQuery

        /// <summary>
        /// To Generate UPDATE Query For Specific Table/View  Which is Updateable
        /// </summary>
        /// <param name="table_name">Table_Name  means the Table/View Name where to update </param>
        /// <param name="cname_cvalue">passed pair of elements i.e. column names in group of 2 like { cname,'CValue',cname2,'cname2_value',.  }</param>
        /// <param name="Iswhere">Is Conditions will Be used ,i.e., To Decide Weather WHERE Clause will go or Not </param>
        /// <param name="cname_opr_value">passed column_Name,operator,column_value in group of 4 and must be valid </param>
        /// <param name="addtional">Extra With Update Query . i.e. " Update Table SET name='XYZ' WHERE( id = 1 )" ==> This extra is because Column names may also contain functions and 
        /// --      --    in cname_cvalue aray
        /// </param>
        /// <returns>EveryThing Which is Passed is convert it into String</returns>
        /// <example>  
        ///string query = query_maker.GetUpdateQuery("Table", new ArrayList() { "name", "'XYZ'" }, false, null,"");
        ///\\UPDATE Table SET name='XYZ'   "
        ///
        ///string query = query_maker.GetUpdateQuery("Table", new ArrayList() { "name", "'XYZ'" }, true, new ArrayList() { "id", "=", "1", "" });
        ///\UPDATE Table SET name='XYZ' WHERE id = 1   "
        /// </example>
        public string GetUpdateQuery(string table_name, ArrayList cname_cvalue, bool Iswhere, ArrayList cname_opr_value, string addtional)
        {
            StringBuilder query = new StringBuilder();

            query.Append("UPDATE " + table_name + " SET ");

            for (int cn = 0; cn <= cname_cvalue.Count - 1; cn = cn + 2)
            {
                query.Append(cname_cvalue[cn] + "=" + cname_cvalue[cn + 1]);
                if (cn != cname_cvalue.Count - 2) query.Append(",");
            }

            query.Append(" ");
            if (Iswhere)
            {
                query.Append("WHERE ");
                for (int cn = 0; cn < cname_opr_value.Count - 1; cn += 4)
                {
                    query.Append(cname_opr_value[cn] + " ");
                    query.Append(cname_opr_value[cn + 1] + " ");
                    query.Append(cname_opr_value[cn + 2] + " ");
                    query.Append(cname_opr_value[cn + 3] + " ");
                }
            }
            query.Append(addtional);
            return query.ToString();
        }


        public string GetUpdateQuery(string table_name, List<string> cname_cvalue, bool Iswhere, List<string> cname_opr_value, string addtional)
        {
            StringBuilder query = new StringBuilder();

            query.Append("UPDATE " + table_name + " SET ");

            for (int cn = 0; cn <= cname_cvalue.Count - 1; cn = cn + 2)
            {
                query.Append(cname_cvalue[cn] + "=" + cname_cvalue[cn + 1]);
                if (cn != cname_cvalue.Count - 2) query.Append(",");
            }

            query.Append(" ");
            if (Iswhere)
            {
                query.Append("WHERE ");
                for (int cn = 0; cn < cname_opr_value.Count - 1; cn += 4)
                {
                    query.Append(cname_opr_value[cn] + " ");
                    query.Append(cname_opr_value[cn + 1] + " ");
                    query.Append(cname_opr_value[cn + 2] + " ");
                    query.Append(cname_opr_value[cn + 3] + " ");
                }
            }
            query.Append(addtional);
            return query.ToString();
        }

        public string GetUpdateQuery<T>(string table_name, T source,  IDictionary<string, string> morecolumns, IList<string> where) where T : new()
        {
            Type t = typeof(T);
            PropertyInfo[] properties = t.GetProperties();

            object[] attributes;
            List<string> columnnames = new List<string>();
            List<string> columnvalues = new List<string>();

            object value = null;

            foreach (PropertyInfo pr in properties)
            {
                if (!pr.IsDefined(typeof(NDbColumn), false)) continue;

                attributes = null;

                try
                {
                    attributes = pr.GetCustomAttributes(typeof(NDbColumn), false);
                }
                catch { }

                if (attributes == null || attributes.Length == 0) continue;

                NDbColumn columndtl = (NDbColumn)attributes[0];

                if (columndtl.IsPrimryKey) continue; //dont update pk

                if (columndtl.ColumnDbOperation == DbOperation.OUT ||
                    columndtl.ColumnDbOperation == DbOperation.NONE ||
                    columndtl.IgnoreUpdate)
                    continue;
                

                columnnames.Add(columndtl.ColumnName);
                value = pr.GetValue(source, null);

                if (value != null)
                {
                    switch (columndtl.DbType)
                    {
                        case SqlDbType.Char:
                        case SqlDbType.NChar:
                        case SqlDbType.NText:
                        case SqlDbType.NVarChar:
                        case SqlDbType.Text:
                        case SqlDbType.VarChar:
                        case SqlDbType.Xml:
                        case SqlDbType.Time:
                        case SqlDbType.DateTimeOffset:
                            columnvalues.Add(value.ToString().ValidateStringForDbAQ());
                            break;

                        case SqlDbType.DateTime:
                        case SqlDbType.SmallDateTime:
                        case SqlDbType.Date:
                        case SqlDbType.DateTime2:
                            columnvalues.Add((value is DateTime ? ((DateTime)value).ToUDateTime() : value.ToString()).ValidateStringForDbAQ());
                            break;

                        case SqlDbType.Bit:
                            columnvalues.Add(value.ToBitString());
                            break;

                        default:

                            columnvalues.Add(Convert.ToString(value, CultureInfo.InvariantCulture));
                            break;
                    }
                }
                else columnvalues.Add("NULL");
            }

            StringBuilder query = new StringBuilder();
            query.Append("UPDATE " + table_name + " SET ");
            for (int cn = 0; cn <= columnnames.Count - 1; cn++)
            {
                query.Append(columnnames[cn] + "=" + columnvalues[cn]);
                if (cn != columnnames.Count - 1) query.Append(",");
            }

            if (morecolumns != null)
            {
                foreach (KeyValuePair<string, string> item in morecolumns)
                {
                    query.Append(",");
                    query.Append(item.Key);
                    query.Append("=");
                    query.Append(item.Value);

                }
            }


            if (where != null && where.Count > 0)
            {
                query.Append(" WHERE ");
                for (int cn = 0; cn < where.Count - 1; cn += 4)
                {
                    query.Append(where[cn] + " ");
                    query.Append(where[cn + 1] + " ");
                    query.Append(where[cn + 2] + " ");
                    query.Append(where[cn + 3] + " ");
                }
            }


            return query.ToString();

        }

        #endregion GetUpdateQuery


        #region Paging
        /// <summary>
        /// Generate Paging Query For Specific Table/View
        /// </summary>
        /// <param name="table">Name of the Table/View From Where Select Query Will Restrict Records. Cannot Be Null</param>
        /// <param name="columns">SELECT * FROM( SELECT RN.*,ROW_NUMBER() OVER(ORDER BY SORTORDER ) AS RNO. FROM Table ) AS R WHERE R BETWEEN startindex AND endindex
        /// --       --    SELECT these Columns from The Table. Cannot Be Null or Empty
        /// </param>
        /// <param name="columnsort">These Columns will Be used To SORT THE SQL RESULT</param>
        /// <param name="whereextra">Extraa WHERE Clause for The R_N Temporary TABLE i.e . similar to SELECT * FROM( SELECT &lt;columns&gt;,ROW_NUMBER() OVER(ORDER BY &lt;columnssort&gt; ) AS RNO. FROM &lt;table&gt; &lt;whereextra&gt; ) AS R WHERE R BETWEEN startindex AND endindex
        /// --       --    </param>
        /// <param name="startindex">Record Lower End Limit, Means To Get The Records Startning From Specific Index.</param>
        /// <param name="endindex">Record Upper End Limit, Means To Get The Records Till Specific Index </param>
        /// <returns>EveryThing Which is Passed is convert it into String</returns>
        /// <example> 
        /// string querypaging = NQueryMaker.GetPagingQuery("items", new[] { "id", "name" }.ToList(), new[] { "id desc" }.ToList(), "where id!=30", 10, 50);
        /// #returns "SELECT id,name FROM ( SELECT id,name ,ROW_NUMBER() OVER(ORDER BY id desc) AS R_N FROM items where id!=30 ) AS RN WHERE R_N BETWEEN 10 AND 50"
        /// #should be used In Stored_Procedure Instead
        /// </example>
        public static string GetPagingQuery(string table, List<string> columns, List<string> columnsort, string whereextra, int startindex, int endindex)
        {
            var cols = string.Join(",", columns.ToArray());
            var query = "SELECT " + cols + " FROM ( SELECT " + cols + " ,ROW_NUMBER() OVER(ORDER BY ";

            if (columnsort == null || columnsort.Count == 0)
            {
                //by Deafult sorted against first col in cols passed
                query += columns[0] + " ASC ";
            }
            else
            {
                query += (string.Join(",", columnsort.ToArray()));
            }

            query += ") AS R_N FROM " + table + " " + whereextra + " ) AS RN WHERE R_N BETWEEN " + startindex + " AND " + endindex;

            return query;
        }



        public static string GetPagingQuery(string table ,Dictionary<string,string> columns , List<string> columnsort, string whereextra, int startindex, int endindex )
        {
            var pr_cols = string.Join(",", columns.Select(c => c.Key + " AS " + c.Value).ToArray());
            var tg_cols =  string.Join(",", columns.Values.ToArray());
            var query = "SELECT " + tg_cols + " FROM ( SELECT " + pr_cols + " ,ROW_NUMBER() OVER(ORDER BY ";

            if (columnsort == null || columnsort.Count == 0)
            {
                //by Deafult sorted against first col in cols passed
                query += columns.Keys.ElementAt(0) + " ASC ";
            }
            else
            {
                query += (string.Join(",", columnsort.ToArray())) ;
            }

            query += ") AS R_N FROM " + table + " " + whereextra + " ) AS RN WHERE R_N BETWEEN " + startindex + " AND " + endindex;

            return query;

        }

        #endregion
    }
}
