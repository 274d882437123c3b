// Stand-in for the Mono.Data.Sqlite library that the engine ships: SqliteConnection, handed on to
// Microsoft.Data.Sqlite. It takes Mono's connection strings ("Data Source=path;Version=3;" or
// "URI=file:path"; keys that Mono does not act on are ignored, as Mono ignores them) and makes
// Mono's SqliteCommand.
using System;

namespace Mono.Data.Sqlite
{
	public class SqliteConnection : Microsoft.Data.Sqlite.SqliteConnection
	{
		public SqliteConnection(string connectionString) : base(Translate(connectionString)) { }

		public override SqliteCommand CreateCommand() { return new SqliteCommand { Connection = this }; }

		// Mono's connection string as Microsoft.Data.Sqlite's: the data source alone.
		static string Translate(string connectionString)
		{
			string dataSource = null;
			foreach (string part in (connectionString ?? "").Split(';'))
			{
				int eq = part.IndexOf('=');
				if (eq < 0) continue;
				string key = part.Substring(0, eq).Trim().Replace(" ", "").ToLowerInvariant();
				string value = part.Substring(eq + 1).Trim();
				if (key == "datasource") dataSource = value;
				else if (key == "uri")
				{
					if (value.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) value = value.Substring(7);
					else if (value.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) value = value.Substring(5);
					dataSource = value;
				}
			}
			if (dataSource == null) return "";
			return new Microsoft.Data.Sqlite.SqliteConnectionStringBuilder { DataSource = dataSource }.ToString();
		}
	}
}
