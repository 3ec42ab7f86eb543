// Stand-in for System.Data.OleDb (see OleDbConnection.cs): reads the rows that SQLite returns.
namespace System.Data.OleDb {
	using System.Globalization;
	using Microsoft.Data.Sqlite;

	/// <summary>
	/// Lecteur de lignes; plusieurs lecteurs peuvent rester ouverts sur une même connexion
	/// </summary>
	public class OleDbDataReader {
		private readonly SqliteDataReader inner;

		internal OleDbDataReader(SqliteDataReader _inner) {
			inner = _inner;
		}

		public bool Read() { return inner.Read(); }

		public void Close() { inner.Dispose(); }

		public bool IsDBNull(int _ordinal) { return inner.IsDBNull(_ordinal); }

		public string GetString(int _ordinal) { return inner.GetString(_ordinal); }

		public int GetInt32(int _ordinal) { return inner.GetInt32(_ordinal); }

		public byte GetByte(int _ordinal) { return inner.GetByte(_ordinal); }

		public double GetDouble(int _ordinal) { return inner.GetDouble(_ordinal); }

		public decimal GetDecimal(int _ordinal) { return inner.GetDecimal(_ordinal); }

		/// <summary>
		/// Dates are held as yyyyMMdd text, which the provider turns into a DateTime.
		/// </summary>
		public DateTime GetDateTime(int _ordinal) {
			return DateTime.ParseExact(inner.GetString(_ordinal).Trim(), "yyyyMMdd", CultureInfo.InvariantCulture);
		}
	}
}
