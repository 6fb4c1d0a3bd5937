namespace NCommonLibrary.NORM
{
    using System;
    using System.Data;

    [AttributeUsage(AttributeTargets.Property)] //So It Can Only Be Attached with Properties 
    public class NDbColumn : System.Attribute
    {
        string _columnname = "";
        SqlDbType _dbtype = SqlDbType.VarChar; //Store What Database DataType Is Used
        DbOperation _dboperation = DbOperation.BOTH; //Decide Views Are UpdateAble Or Not and Source of the Data
        bool _ispk = false; //Is This Column Is Primary Key
        string _format = ""; //Is Some Formatting Is Required

        bool _ignoreinselect = false;
        bool _ignoreininsert = false;
        bool _ignoreinupdate = false;


        public string ColumnName
        {
            get { return _columnname; }
            set { _columnname = value; }
        }

        public SqlDbType DbType
        {
            get { return _dbtype; }
            set { _dbtype = value; }
        }

        public DbOperation ColumnDbOperation
        {
            get { return _dboperation; }
            set { _dboperation = value; }
        }


        public bool IsPrimryKey
        {
            get { return _ispk; }
            set { _ispk = value; }
        }

        public string Format
        {
            get { return _format; }
            set { _format = value; }
        }

        public bool IgnoreSelect
        {
            get { return _ignoreinselect; }
            set { _ignoreinselect = value; }
        }

        public bool IgnoreInsert
        {
            get { return _ignoreininsert; }
            set { _ignoreininsert = value; }
        }

        public bool IgnoreUpdate
        {
            get { return _ignoreinupdate; }
            set { _ignoreinupdate = value; }
        }

        
    }

}
