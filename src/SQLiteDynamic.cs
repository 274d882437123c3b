/*
 * Maps plain classes to SQLite tables, with one database file per type under the app's persistent
 * data path and one connection kept per type by GetDB. Table columns come from the class's public
 * fields. Row operations bind values to numbered @p placeholders, while table and column names go
 * straight into the SQL text.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using Mono.Data.Sqlite;
using System.Data.Common;
#region sqlite Dynamic with schema
//basic version not type force bounding and verification.
public class SQLiteDynamic
{	

	private static Dictionary < Type , SQLiteDynamic > m_dic = new Dictionary <Type , SQLiteDynamic >();
	public static SQLiteDynamic GetDB(Type dbStruct){
		// One instance per type, created on first request and reused afterwards.
		if(!m_dic.ContainsKey(dbStruct)){
			m_dic.Add(dbStruct , new SQLiteDynamic(dbStruct));
		}
		return	m_dic[ dbStruct ];
	}
	private SqliteConnection m_connection;
	public SQLiteDynamic(Type dbStruct){
		// Example: a type named Foo opens <persistentDataPath>/Foo.s3db.
		string DB_PATH = string.Format("{0}/{1}.s3db", UnityEngine.Application.persistentDataPath, (dbStruct.Name));

		if (!File.Exists(DB_PATH))
		{
            m_connection = new SqliteConnection(string.Format("Data Source={0};Versiion=3;", DB_PATH));
		}else{
			m_connection = new SqliteConnection(string.Format("URI=file:{0}", DB_PATH));
		}
		try{
			m_connection.Open();
		}catch (Exception){
		}
	}
	static string ToSqliteType(Type t){
		Type[] _int = new Type[]{typeof(Int32),typeof(Int64)};
		Type[] _float = new Type[]{typeof(float),typeof(double)};
		Type[] _string = new Type[]{typeof(string)};
		Type[] _bool = new Type[]{typeof(bool)};

		// Int32 and Int64 map to INTEGER, float and double to REAL, string to TEXT, bool to BLOB,
		// and any other type to NONE.
		if(new List<Type>(_int).Contains(t)){
			return "INTEGER";
		}
		if(new List<Type>(_float).Contains(t)){
			return "REAL";
		}
		if(new List<Type>(_string).Contains(t)){
			return "TEXT";
		}
		if(new List<Type>(_bool).Contains(t)){
			return "BLOB";
		}
		return "NONE";
	}

	public SqliteDataReader ExecuteQuery(string sqlQuery){
		SqliteCommand dbcmd = m_connection.CreateCommand();
		dbcmd.CommandText = sqlQuery;
		return dbcmd.ExecuteReader();
	}
	SqliteDataReader ExecuteQuery(string sqlQuery, string[] paramValues){
		SqliteCommand dbcmd = m_connection.CreateCommand();
		dbcmd.CommandText = sqlQuery;
		// Value i is bound to placeholder @pi, so the query must number its placeholders from @p0
		// in the same order.
		for (int i = 0; i < paramValues.Length; i++) {
			dbcmd.Parameters.AddWithValue("@p" + i, paramValues[i]);
		}
		return dbcmd.ExecuteReader();
	}
	public SqliteDataReader CreateTable(Type Table){
		string name = Table.Name;
		List<string> _table = new List<string>();
		foreach(FieldInfo f in Table.GetFieldsPlus()){
			// A class with fields int a and string b yields CREATE TABLE IF NOT EXISTS Foo (a
			// INTEGER,b TEXT).
			_table.Add(string.Format("{0} {1}", f.Name, ToSqliteType( (f.FieldType) )));
		}
		string _query = string.Format("CREATE TABLE IF NOT EXISTS {0} ({1})", name, string.Join(",", _table.ToArray()));
		
		return ExecuteQuery(_query);
	}
	SqliteDataReader InsertInto(string tableName, string[] values){ 
		string[] _names = new string[values.Length];
		for (int i = 0; i < values.Length; i++) {
			_names[i] = "@p" + i;
		}
		// Values fill columns by position, so their order must match the table's column order.
		string _query = string.Format("INSERT INTO {0} VALUES ({1})", tableName, string.Join(",", _names));
		return ExecuteQuery(_query, values);
	}
	SqliteDataReader UpdateInto(string tableName, string[] cols, string[] colsvalues, string selectkey , string selectvalue){ 
		string _query = "UPDATE "+ tableName +" SET " + cols[0] + " = @p0";
		for (int i = 1; i < colsvalues.Length; i++) {
			_query += ", " + cols[i] + " = @p" + i;
		}
		// For cols {a,b} and key id this builds UPDATE t SET a = @p0, b = @p1 WHERE id = @p2, with
		// the key value bound last.
		_query += " WHERE " + selectkey + " = @p" + colsvalues.Length + " ";
		List<string> _params = new List<string>(colsvalues);
		_params.Add(selectvalue);
		return ExecuteQuery(_query, _params.ToArray());
	}
	SqliteDataReader Delete(string tableName, string[] cols, string[] colsvalues){

		// Conditions are joined with or, so a row matching any one pair is deleted.
		string _query = "DELETE FROM "+ tableName +" WHERE " + cols[0] + " = @p0";
		for (int i = 1; i < colsvalues.Length; i++) {
			_query += " or " + cols[i] + " = @p" + i;	
		}
		Debuger.Log(_query);
		return ExecuteQuery(_query, colsvalues);

	}
	SqliteDataReader DeleteAll(string tableName){
		
		string _query = "DELETE FROM "+ tableName ;
		Debuger.Log(_query);
		return ExecuteQuery(_query);
		
	}
}
#endregion

#region sqlite Dynamic with schema
//basic version not type force bounding and verification.
public class SQLiteDynamicAlpha
{
}
#endregion
