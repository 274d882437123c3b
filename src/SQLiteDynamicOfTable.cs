/*
 * Static SQLite access for one table per entry type, named after the Table type. The static
 * constructor picks the database by link mode, fetches it through SQLiteDynamic.GetDB and creates
 * the table before any other member runs. Insert, Update and Select build SQL text from the
 * entry's fields by reflection, writing null as NULL and other values quoted with single quotes
 * doubled. TExecuteQuery runs the text and fills new entries by matching column names to field
 * names, while Execute returns each row as name-to-text pairs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Mono.Data.Sqlite;

/// <summary>
/// Generic table access, one table per entry type.
/// </summary>
public class SQLiteDynamic <Table> where Table : new()
{
    /// <summary>
    /// C# keeps a separate static field for each closed generic type, so every Table type has its
    /// own m_db, and its static constructor runs once per type.
    /// </summary>
    static SQLiteDynamic m_db;
    public SQLiteDynamic()
    {
    }

    static SQLiteDynamic ()
    {
        // FORMAL link mode uses SQLiteDynamic; any other mode uses SQLiteDynamicAlpha.
        Type sQLiteDynamicType = UtilityConfig.GetGameSetting().e_LinkMode == LinkMode.FORMAL ?
            typeof ( SQLiteDynamic ) : typeof ( SQLiteDynamicAlpha );
        m_db = SQLiteDynamic.GetDB (sQLiteDynamicType );
        m_db.CreateTable (typeof ( Table ) );
    }
    /// <summary>
    /// Every column the query returns must have a public field of the same name on Table, and each
    /// value must convert to that field's type with Convert.ChangeType.
    /// </summary>
    public static List<Table> TExecuteQuery(string cmd)
    {
        SqliteDataReader reader = m_db.ExecuteQuery(cmd);
        object[] values = new object[reader.FieldCount];

        var entries = new List<Table>();
        while (reader.Read())
        {
            var entry = new Table();
            entries.Add(entry);
            for (int i = 0; i < reader.GetValues(values); i++)
            {
                var fieldName = reader.GetName(i);
                var fieldValue = reader.GetValue(i);
                fieldValue = Convert.ChangeType(fieldValue, typeof(Table).GetField(fieldName).FieldType);
                typeof(Table).GetField(fieldName).SetValue(entry, fieldValue);
            }
        }
        reader.Close();
        return entries;
    }


    public static List<Dictionary<string, string>> Execute(string cmd)
    {
        SqliteDataReader reader = m_db.ExecuteQuery(cmd);
        object[] values = new object[reader.FieldCount];

        var entries = new List<Dictionary<string, string>>();

        while (reader.Read())
        {
            // Each row becomes its own dictionary from column name to the value's text.
            var entry = new Dictionary<string, string>();
            entries.Add(entry);

            for (int i = 0; i < reader.GetValues(values); i++)
            {
                var fieldName = reader.GetName(i);
                var fieldValue = reader.GetValue(i) ?? "NULL";
                entry.Add(fieldName, fieldValue.ToString());
            }
        }

        reader.Close();
        return entries;
    }

    static void GetFieldsNameAndValue(Table table, out List<string> fieldsName, out List<string> fieldsValue)
    {
        fieldsName = new List<string>();
        fieldsValue = new List<string>();

        foreach (var field in ReflectionPlus.GetFieldsPlus( typeof(Table)))
        {
            fieldsName.Add(field.Name);
            if ( field.GetValue(table)==null )
            {
                fieldsValue.Add("NULL");
            }
            else
            {
                // Example: a field holding O'Neil becomes 'O''Neil', so the quote stays inside the
                // SQL string. Names and values are added in the same field order, which Insert
                // relies on to pair them.
                fieldsValue.Add("'" + field.GetValue(table).ToString().Replace("'", "''") + "'");
            }
        }
    }

    static void GetFieldsNameAndValue(Table table, out List<string> fieldsNameAndValue)
    {
        fieldsNameAndValue = new List<string>();

        foreach (var field in ReflectionPlus.GetFieldsPlus(typeof(Table)))
        {
            if ( field.GetValue(table)==null )
            {
                fieldsNameAndValue.Add(field.Name + "=" + "NULL");
            }
            else
            {
                // Produces 'name'='value' pairs for the SET list, or name=NULL when the field is
                // null.
                fieldsNameAndValue.Add(string.Format("'{0}'='{1}'", field.Name, field.GetValue(table).ToString().Replace("'", "''")));
            }
        }
    }
    public static bool Insert(Table table, string query = "")
    {
        List<string> fieldsName, fieldsValue;
        GetFieldsNameAndValue(table, out fieldsName, out fieldsValue);

        // Example: fields id=5 and name=null give INSERT INTO 'T' ('id','name') Select '5',NULL
        // followed by query, so a query such as a WHERE clause decides whether the row is inserted
        // at all.
        string cmd = string.Format("INSERT INTO '{0}' ('{1}') Select {2} {3}"
            , typeof(Table).Name
            , string.Join("','", fieldsName.ToArray())
            , string.Join(",", fieldsValue.ToArray())
            , query
            );
      
        try
        {
            TExecuteQuery(cmd);
            return true;
        }
        catch
        {
            // Any exception from building or running the command ends as false, unlike Update,
            // which lets it propagate.
            return false;
        }
    }

    public static void Update(Table table, string where)
    {
        List<string> fieldsNameAndValue;
        GetFieldsNameAndValue(table, out fieldsNameAndValue);

        string cmd = string.Format("UPDATE '{0}' SET {1} WHERE {2}"
            , typeof(Table).Name
            , string.Join(",", fieldsNameAndValue.ToArray())
            , where
            );
     
        TExecuteQuery(cmd);
    }

    public static void Clear()
    {
        string cmd = string.Format("DELETE FROM {0}", typeof(Table).Name);
        Execute(cmd);
    }
     
    public static List<Table> Select(Table select)
    {
        return Select(select, new Table());
    }     
 
    public static List<Table> Select(Table select, Table dif)
    {
        List<string> conditionList = new List<string>();

        foreach (var field in ReflectionPlus.GetFieldsPlus( typeof(Table ) ))
        {
            var no = new object();
      
            var selectValue = field.GetValue(select) ?? no;
            var difValue = field.GetValue(dif) ?? no;
            
            // Only hash codes are compared, and a null on either side maps to its own fresh
            // sentinel. With dif left at defaults, a select with id=5 gives id='5', while a select
            // field still at its default adds no condition, so the one-argument Select cannot
            // search for a default value.
            if (selectValue.GetHashCode() != difValue.GetHashCode())
            {
                if (selectValue == no)
                {
                    conditionList.Add(field.Name + "=" + "NULL");
                }
                else
                {
                    conditionList.Add(string.Format("{0}='{1}'", field.Name, selectValue.ToString().Replace("'", "''")));
                }
            }
        }

        string cmd = string.Format("SELECT * FROM {0} {1}"
          , typeof(Table).Name
         , conditionList.Count == 0 ? string.Empty : "WHERE " + string.Join(" AND ", conditionList.ToArray()));
      
        return TExecuteQuery(cmd);
    }

    public static List<Table> Select(string select, string where)
    {
        string cmd = string.Format("SELECT {0} FROM {1} {2}"
            , select
            , typeof(Table).Name
          , where == null || where == string.Empty ? string.Empty : "WHERE " + where);
        return TExecuteQuery(cmd);
    }


}
