// Stand-in for System.Data.OleDb (see OleDbConnection.cs): a command run by SQLite.
namespace System.Data.OleDb {
	using System.Collections.Generic;
	using System.Text;
	using Microsoft.Data.Sqlite;

	/// <summary>
	/// Commande OLE DB: chaque ? est lié par position, dans l'ordre des valeurs ajoutées
	/// </summary>
	public class OleDbCommand {
		private readonly string commandtext;
		private readonly OleDbConnection connection;

		public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

		public OleDbCommand(string _commandtext, OleDbConnection _connection) {
			commandtext = _commandtext;
			connection = _connection;
		}

		public OleDbDataReader ExecuteReader() {
			if (connection == null || connection.Inner == null) {
				throw new InvalidOperationException("ExecuteReader requires an open connection.");
			}
			SqliteCommand command = connection.Inner.CreateCommand();
			command.CommandText = NumberMarkers(commandtext);
			for (int i = 0; i < Parameters.Values.Count; i++) {
				command.Parameters.AddWithValue("@p" + (i + 1), Parameters.Values[i] ?? DBNull.Value);
			}
			return new OleDbDataReader(command.ExecuteReader());
		}

		/// <summary>
		/// Rewrites each ? outside quotes as @p1, @p2... in the order they stand in the text.
		/// </summary>
		private static string NumberMarkers(string _sql) {
			StringBuilder result = new StringBuilder(_sql.Length);
			char quote = '\0';
			int marker = 0;
			foreach (char c in _sql) {
				if (quote != '\0') {
					if (c == quote) quote = '\0';
				} else if (c == '\'' || c == '"') {
					quote = c;
				} else if (c == '?') {
					marker++;
					result.Append("@p").Append(marker);
					continue;
				}
				result.Append(c);
			}
			return result.ToString();
		}
	}

	/// <summary>
	/// Valeurs des paramètres; leurs noms ne servent que d'étiquettes
	/// </summary>
	public class OleDbParameterCollection {
		internal List<object> Values { get; } = new List<object>();

		public void AddWithValue(string _parametername, object _value) {
			Values.Add(_value);
		}
	}
}
