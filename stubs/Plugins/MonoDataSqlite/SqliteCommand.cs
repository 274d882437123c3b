// Stand-in for the Mono.Data.Sqlite library that the engine ships: SqliteCommand, handed on to
// Microsoft.Data.Sqlite; ExecuteReader gives Mono's SqliteDataReader. As in Mono, ExecuteReader
// runs statements that return no rows (CREATE, INSERT, UPDATE, DELETE) at once.
namespace Mono.Data.Sqlite
{
	public class SqliteCommand : Microsoft.Data.Sqlite.SqliteCommand
	{
		public new SqliteDataReader ExecuteReader() { return new SqliteDataReader(base.ExecuteReader()); }
	}
}
