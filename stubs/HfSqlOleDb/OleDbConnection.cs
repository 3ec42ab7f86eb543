// Stand-in for System.Data.OleDb with the PCSoft.HFSQL provider behind it; neither runs here.
// It hands the work on to SQLite (Microsoft.Data.Sqlite): Initial Catalog names the SQLite file
// that stands for the HFSQL database (the data folder in Classic, the database name in
// Client/Server). Server, port, user and password are not checked, nor is the analysis file.
namespace System.Data.OleDb {
	using System.Data.Common;
	using Microsoft.Data.Sqlite;

	/// <summary>
	/// Connexion OLE DB vers une base HFSQL, servie par un fichier SQLite
	/// </summary>
	public class OleDbConnection : IDisposable {
		private readonly string connectionstring;

		internal SqliteConnection Inner { get; private set; }

		public OleDbConnection(string _connectionstring) {
			connectionstring = _connectionstring ?? "";
		}

		/// <summary>
		/// Opens the database named by Initial Catalog, read-write; a missing file is not created.
		/// May be called again after Close.
		/// </summary>
		public void Open() {
			if (connectionstring.Trim() == "") {
				throw new InvalidOperationException("The ConnectionString property has not been initialized.");
			}
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionstring };
			if (!builder.TryGetValue("Provider", out object provider) || !string.Equals((string)provider, "PCSoft.HFSQL", StringComparison.OrdinalIgnoreCase)) {
				throw new InvalidOperationException("The OLE DB provider '" + provider + "' is not registered on this machine.");
			}
			builder.TryGetValue("Initial Catalog", out object catalog);
			string database = (string)catalog ?? "";
			SqliteConnectionStringBuilder target = new SqliteConnectionStringBuilder { DataSource = database, Mode = SqliteOpenMode.ReadWrite };
			SqliteConnection inner = new SqliteConnection(target.ToString());
			try {
				inner.Open();
			} catch (SqliteException ex) {
				inner.Dispose();
				throw new InvalidOperationException("Cannot open the HFSQL database '" + database + "': " + ex.Message, ex);
			}
			Inner = inner;
		}

		public void Close() {
			if (Inner != null) {
				Inner.Dispose();
				Inner = null;
			}
		}

		public void Dispose() { Close(); }
	}
}
