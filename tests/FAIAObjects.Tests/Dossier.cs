namespace FAIAObjects.Tests {
	using System;
	using System.ComponentModel;
	using System.IO;
	using System.Linq;
	using System.Threading;
	using System.Xml.Linq;
	using Microsoft.Data.Sqlite;
	using FAIAObjects;
	using FAIAObjects.SqlData;

	/// <summary>
	/// A dossier database made in a temporary folder from stubs/analysis.sql and a test's rows, and
	/// the runs of the generator on it, as a calling program makes them.
	/// </summary>
	internal sealed class Dossier : IDisposable {
		internal const string Company = "INSERT INTO SOCIETE (Code, TypePlan, Nom1, CodeDevise) VALUES ('DEMO', 4, 'Demo', 'EUR'); " +
			"INSERT INTO EXERCICE_ENTETE VALUES (2025, '20250101', '20251231'); ";

		internal readonly string Folder = Directory.CreateTempSubdirectory("faia").FullName;
		/// <summary>Highest percentage that ProgressChanged reported in the last run</summary>
		internal int Progress;

		internal string Database { get { return Path.Combine(Folder, "dossier.db"); } }
		internal string Final { get { return Path.Combine(Folder, "faia.xml"); } }
		internal string Temp { get { return Path.Combine(Folder, "faia.tmp"); } }
		internal XElement Xml { get { return XDocument.Load(Final).Root; } }

		internal InfosConnectZENSADEX Infos {
			get {
				return new InfosConnectZENSADEX { LeFichAnaWDD = "analysis.sql", ChemnDossier = Database, NomBDDossier = Database,
					NomServeurBD = "localhost", NumeroPortBD = "4900", LoginSurLaBD = "admin", PasseSurLaBD = "secret" };
			}
		}

		internal Dossier(string _rows) {
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + Database + ";Pooling=False")) {
				connection.Open();
				SqliteCommand command = connection.CreateCommand();
				command.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "analysis.sql")) + _rows;
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Takes the database's write lock at once, without waiting, and holds it until the
		/// connection is disposed; null when a reader still holds the database.
		/// </summary>
		internal SqliteConnection Lock() {
			SqliteConnection connection = new SqliteConnection("Data Source=" + Database + ";Pooling=False");
			connection.Open();
			if (SQLitePCL.raw.sqlite3_exec(connection.Handle, "BEGIN EXCLUSIVE") == SQLitePCL.raw.SQLITE_OK) return connection;
			connection.Dispose();
			return null;
		}

		/// <summary>
		/// Writes the file of 2025 with the bounds that CAccessPeriode gives.
		/// </summary>
		internal RunWorkerCompletedEventArgs Write(DataBaseZENSADEX _kind = DataBaseZENSADEX.dbiHfSqlClassic, bool _consolidate = false,
																							 int _cancelat = -1, string _temp = null) {
			CAccessPeriode periodes = new CAccessPeriode(_kind, Infos);
			int index = Array.IndexOf(periodes.ExerciceList, 2025);
			return Run(new CFAIAParams(periodes.DateDebutList[index], periodes.DateFinalList[index], 2025, _kind, Infos,
																 Final, _temp ?? Temp, _consolidate), _cancelat);
		}

		/// <summary>
		/// Runs CMakeFAIAFile to its end; CancelAsync is called at the _cancelat-th progress, or with
		/// 0, before the worker can read the database, which is locked until then.
		/// </summary>
		internal RunWorkerCompletedEventArgs Run(CFAIAParams _params, int _cancelat) {
			RunWorkerCompletedEventArgs completed = null;
			ManualResetEventSlim done = new ManualResetEventSlim();
			CMakeFAIAFile worker = new CMakeFAIAFile();
			Progress = -1;
			int reports = 0;
			worker.ProgressChanged += (sender, e) => {
				if (++reports == _cancelat) worker.CancelAsync();
				Progress = Math.Max(Progress, e.ProgressPercentage);
			};
			worker.RunWorkerCompleted += (sender, e) => { completed = e; done.Set(); };
			// Events are raised in order on the worker's thread, as a program's own context would serialise them.
			SynchronizationContext runner = SynchronizationContext.Current;
			SynchronizationContext.SetSynchronizationContext(new InOrder());
			SqliteConnection locked = (_cancelat == 0) ? Lock() : null;
			try {
				worker.RunWorkerAsync(_params);
				if (locked != null) worker.CancelAsync();
			} finally {
				SynchronizationContext.SetSynchronizationContext(runner);
				locked?.Dispose();
			}
			if (!done.Wait(TimeSpan.FromMinutes(2))) throw new TimeoutException("RunWorkerCompleted was not raised");
			return completed;
		}

		public void Dispose() {
			Directory.Delete(Folder, true);
		}

		private sealed class InOrder : SynchronizationContext {
			public override void Post(SendOrPostCallback _callback, object _state) {
				_callback(_state);
			}
		}
	}

	/// <summary>
	/// Reading the written file: paths of element names in the FAIA namespace.
	/// </summary>
	internal static class Faia {
		internal static readonly XNamespace Ns = "urn:OECD:StandardAuditFile-Taxation/2.00";

		internal static XElement Get(this XElement _element, string _path) {
			foreach (string name in _path.Split('/')) _element = _element?.Element(Ns + name);
			return _element;
		}

		internal static string Text(this XElement _element, string _path) {
			return _element.Get(_path)?.Value;
		}

		/// <summary>The one element of that name whose child _key holds _value</summary>
		internal static XElement Find(this XElement _root, string _name, string _key, string _value) {
			return _root.Descendants(Ns + _name).Single(e => e.Text(_key) == _value);
		}

		internal static XElement[] All(this XElement _element, string _name) {
			return _element.Elements(Ns + _name).ToArray();
		}
	}
}
