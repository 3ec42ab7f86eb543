/*
 * Builds connection settings from the command line, finds the dossier's location through
 * CAccessDossier, checks the year against the list of CAccessPeriode and hands that year's bounds
 * to CMakeFAIAFile, whose run Run waits for. One InfosConnectZENSADEX object first says where the
 * dossier list lives and is then overwritten with the dossier's own location, so CAccessDossier
 * has to be built before that change and CAccessPeriode after it. The exit code is 2 for bad
 * arguments, 1 for any failure and 0 only when the file was written.
 */
namespace FAIAExample {
	using System;
	using System.Threading;
	using FAIAObjects;
	using FAIAObjects.SqlData;

	/// <summary>
	/// Writes the FAIA file of one dossier and fiscal year, as a calling program does.
	/// </summary>
	internal static class Program {
		private const string Usage =
			"usage: FAIAExample classic <analysis file> <data folder> <dossier> <year> <output.xml> [--consolidate]\n" +
			"       FAIAExample clientserver <server> <port> <user> <password> <database> <dossier> <year> <output.xml> [--consolidate]";

		private static int Main(string[] args) {
			InfosConnectZENSADEX infos = new InfosConnectZENSADEX();
			DataBaseZENSADEX kind;
			int next;
			// Classic needs 6 arguments and client/server 9; next marks where the shared dossier,
			// year and output arguments start, at 3 or 6.
			if (args.Length >= 6 && args[0] == "classic") {
				kind = DataBaseZENSADEX.dbiHfSqlClassic;
				infos.LeFichAnaWDD = args[1];
				infos.ChemnDossier = args[2];
				next = 3;
			} else if (args.Length >= 9 && args[0] == "clientserver") {
				kind = DataBaseZENSADEX.dbiHfSqlCltSrvr;
				infos.NomServeurBD = args[1];
				infos.NumeroPortBD = args[2];
				infos.LoginSurLaBD = args[3];
				infos.PasseSurLaBD = args[4];
				infos.NomBDDossier = args[5];
				next = 6;
			} else {
				Console.Error.WriteLine(Usage);
				return 2;
			}
			string dossier = args[next];
			string output = args[next + 2];
			// Only an exact --consolidate right after the output turns consolidation on; anything
			// else in that place is ignored.
			bool consolidate = args.Length > next + 3 && args[next + 3] == "--consolidate";
			if (!int.TryParse(args[next + 1], out int year)) {
				Console.Error.WriteLine(Usage);
				return 2;
			}

			try {
				CAccessDossier dossiers = new CAccessDossier(kind, infos);
				Console.WriteLine("Dossiers: " + string.Join(", ", dossiers.DossierList ?? new string[0]));
				string location = dossiers.GetDbDossier(dossier);
				if (location == "") {
					Console.Error.WriteLine("Dossier " + dossier + " is not in the list.");
					return 1;
				}
				if (kind == DataBaseZENSADEX.dbiHfSqlClassic) {
					infos.ChemnDossier = location;
				} else {
					infos.NomBDDossier = location;
				}

				CAccessPeriode periodes = new CAccessPeriode(kind, infos);
				Console.WriteLine("Company: " + periodes.NomSociete);
				int[] years = periodes.ExerciceList ?? new int[0];
				Console.WriteLine("Fiscal years: " + string.Join(", ", years));
				// The year's index in ExerciceList also picks its bounds in DateDebutList and
				// DateFinalList.
				int index = Array.IndexOf(years, year);
				if (index < 0) {
					Console.Error.WriteLine("Fiscal year " + year + " is not in the list of dossier " + dossier + ".");
					return 1;
				}

				CFAIAParams faiaparams = new CFAIAParams(periodes.DateDebutList[index], periodes.DateFinalList[index], year,
																								 kind, infos, output, output + ".tmp", consolidate);
				return Run(faiaparams, output);
			} catch (Exception ex) {
				Console.Error.WriteLine("Error: " + ex.Message);
				return 1;
			}
		}

		/// <summary>
		/// Runs the generator and waits for its end; 0 only when the file was written.
		/// </summary>
		private static int Run(CFAIAParams _faiaparams, string _output) {
			int result = 1;
			// Starting at -1 lets a first 0% print; under the lock, the greater-than test prints
			// each percentage once and drops smaller ones that arrive late.
			int shown = -1;
			object locker = new object();
			ManualResetEventSlim done = new ManualResetEventSlim();
			CMakeFAIAFile worker = new CMakeFAIAFile();
			worker.ProgressChanged += (sender, e) => {
				lock (locker) {
					if (e.ProgressPercentage > shown) {
						shown = e.ProgressPercentage;
						Console.WriteLine(shown + "%");
					}
				}
			};
			worker.RunWorkerCompleted += (sender, e) => {
				if (e.Error != null) {
					Console.Error.WriteLine("Failed: " + e.Error.Message);
				} else if (e.Cancelled) {
					Console.Error.WriteLine("Cancelled.");
				} else {
					Console.WriteLine("Written: " + _output);
					result = 0;
				}
				// Set only after result is stored, so Run returns the final value; the Wait has no
				// timeout.
				done.Set();
			};
			worker.RunWorkerAsync(_faiaparams);
			done.Wait();
			return result;
		}
	}
}
