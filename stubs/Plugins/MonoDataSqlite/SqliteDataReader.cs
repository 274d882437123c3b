// Stand-in for the Mono.Data.Sqlite library that the engine ships: SqliteDataReader, the rows of a
// query, read through Microsoft.Data.Sqlite's reader. A NULL column reads as DBNull.Value, an
// integer as Int64, a real as Double and a text as String.
using System;

namespace Mono.Data.Sqlite
{
	public sealed class SqliteDataReader : IDisposable
	{
		readonly Microsoft.Data.Sqlite.SqliteDataReader m_Reader;

		internal SqliteDataReader(Microsoft.Data.Sqlite.SqliteDataReader reader) { m_Reader = reader; }

		public int FieldCount { get { return m_Reader.FieldCount; } }

		public bool Read() { return m_Reader.Read(); }

		public string GetName(int i) { return m_Reader.GetName(i); }

		public object GetValue(int i) { return m_Reader.GetValue(i); }

		// Fills values with the current row (as many columns as fit); returns how many it filled.
		public int GetValues(object[] values) { return m_Reader.GetValues(values); }

		public void Close() { m_Reader.Close(); }

		public void Dispose() { m_Reader.Dispose(); }
	}
}
