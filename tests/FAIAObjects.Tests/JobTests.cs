/*
 * Checks each public class against a dossier built for the test: CAccessDossier's list and lookup,
 * CAccessPeriode's company and years, and CMakeFAIAFile's output with and without consolidation,
 * when cancelled, and when the data or the database fails. After a failure or a cancellation the
 * tests check which files remain, and take the database's write lock to see that no reader was
 * left open.
 */
namespace FAIAObjects.Tests {
	using System;
	using System.IO;
	using System.Linq;
	using System.Xml.Linq;
	using Microsoft.Data.Sqlite;
	using Xunit;
	using FAIAObjects;
	using FAIAObjects.SqlData;

	/// <summary>
	/// One test for each job of the public classes.
	/// </summary>
	public class JobTests {
		/// <summary>A sale of 2025 with its tax line, one of 2024 outside the period, and a journal code held padded</summary>
		internal const string Ledger = Dossier.Company +
			"UPDATE SOCIETE SET Nom2 = 'SARL', Matricule = '20151234567', NumeroTVA = 'LU12345678', NumeroVersion = '5.2', BureauImposition = 'Lux 3'; " +
			"INSERT INTO PLAN_COMPTABLE (Idft, Code, Libelle1, CodePCN, NumClasse, DateCreation, AnneeDebValidite, AnneeFinValidite) VALUES " +
			"('P1', '411000', 'Clients', '401110', 4, '20200101', 2020, 2099), ('P2', '401000', 'Fournisseurs', '441110', 4, '20200101', 2020, 2099), " +
			"('P4', '706000', 'Ventes', '703000', 7, '20200101', 2020, 2099), ('P5', '461400', 'TVA', '461411', 4, '20200101', 2020, 2099); " +
			"INSERT INTO FAMILLE VALUES ('41', 'P1', 'P1'), ('40', 'P2', 'P2'); " +
			"INSERT INTO TIERS (Code, CodeFamille, TypeFamille, Nom) VALUES ('C001', '41', '41', 'Weber'), ('F001', '40', '40', 'Hoffmann'); " +
			"INSERT INTO SOLDE (CodePC, IdftPC, Annee, CodePeriode, MontantD, MontantC) VALUES ('P1', 'P1', 2025, 0, 1500, 400), ('P1', 'P1', 2025, 255, 117, 0); " +
			"INSERT INTO SLDCPT_CSD VALUES ('P1', 2025, 0, 100, 0); " +
			"INSERT INTO SOLDETIERS VALUES ('41', 'C001', 2025, 0, 300, 0); " +
			"INSERT INTO TAUXTVA VALUES ('T17', 17); INSERT INTO TVA VALUES ('V17', 'TVA 17 %', 'L', 'T17', 2, 1, '19000101', '20990101'); " +
			"INSERT INTO JOURNAUX VALUES ('VT', 'Ventes', 3), (printf('%-20s', 'OD'), 'Divers', 6); " +
			"INSERT INTO FACTURE_ENTETE VALUES (1, 'VT', 3, 3, 2025, '20250315', 'ADMIN', 'Facture 1', '20250316', '41', 'C001', 'DEMO', 'DEMO'), " +
			"(2, 'VT', 3, 12, 2024, '20241215', 'ADMIN', 'Facture 2024', '20241215', '41', 'C001', 'DEMO', 'DEMO'); " +
			"INSERT INTO FACTURE_DETAIL (IDFacture, NumLigne, LigneLiee, CodePC, IdftPC, DateDocument, Libelle, Sens, CodeDevise, Montant, MontantDevise, CoursDevise, CodeTVA, TauxTVA, CodeComposante) VALUES " +
			"(1, 1, 1, 'P1', 'P1', '20250315', 'Weber', 'D', 'EUR', 117, 117, 1, '', 0, 'DEMO'), " +
			"(1, 2, 2, 'P4', 'P4', '20250315', 'Conseil', 'C', 'EUR', 100, 100, 1, '', 0, 'DEMO'), " +
			"(1, 3, 2, 'P5', 'P5', '20250315', 'TVA', 'C', 'EUR', 17, 17, 1, 'V17', 17, 'DEMO'), " +
			"(2, 1, 1, 'P1', 'P1', '20241215', 'Weber', 'D', 'EUR', 40, 40, 1, '', 0, 'DEMO'); " +
			"INSERT INTO DOCENT_CSD VALUES (101, 'VT', 3, 5, 2025, '20250520', 'ADMIN', 'Facture filiale', '20250520', '41', 'C001', 'FILIALE'); " +
			"INSERT INTO DOCDET_CSD VALUES (101, 1, 1, 'P1', '20250520', 'Weber', '', '', 'D', 'EUR', 50, 50, 1, 'FILIALE'), " +
			"(101, 2, 2, 'P4', '20250520', 'Conseil', '', '', 'C', 'EUR', 50, 50, 1, 'FILIALE'); ";

		/// <summary>
		/// C, the only row with TypePlan 1, is absent from the sorted list, yet GetDbDossier still
		/// finds it; an unknown code gives an empty string. Classic answers with CheminDonnees and
		/// client/server with NomDeLaBase.
		/// </summary>
		[Fact]
		public void DossiersAreListedAndLocated() {
			using (Dossier dossier = new Dossier("INSERT INTO SOCIETE (Code, TypePlan, CheminDonnees, NomDeLaBase) VALUES " +
																					 "('B', 4, '/data/b', 'base_b'), ('C', 1, '/data/c', 'base_c'), ('A', 4, '/data/a', 'base_a');")) {
				CAccessDossier classic = new CAccessDossier(DataBaseZENSADEX.dbiHfSqlClassic, dossier.Infos);
				Assert.Equal(new[] { "A", "B" }, classic.DossierList);
				Assert.Equal("/data/c", classic.GetDbDossier("C"));
				Assert.Equal("", classic.GetDbDossier("Z"));
				Assert.Equal("base_b", new CAccessDossier(DataBaseZENSADEX.dbiHfSqlCltSrvr, dossier.Infos).GetDbDossier("B"));
			}
		}

		/// <summary>
		/// Years come from the clock, so one year is current and one has not begun; of 2010, 2011,
		/// this year and next, only 2011 and this year are listed.
		/// </summary>
		[Fact]
		public void CompanyAndStartedFiscalYears() {
			int year = DateTime.Now.Year;
			using (Dossier dossier = new Dossier("INSERT INTO SOCIETE (Code, Nom1, Nom2, CodePays, CodePostal, Localite) VALUES ('DEMO', 'Demo Conseil', '', 'L', '1611', 'Luxembourg'); " +
																					 $"INSERT INTO EXERCICE_ENTETE VALUES ({year}, '{year}0101', '{year}1231'), (2010, '20100101', '20101231'), " +
																					 $"(2011, '20110401', '20120331'), ({year + 1}, '{year + 1}0101', '{year + 1}1231');")) {
				CAccessPeriode periodes = new CAccessPeriode(DataBaseZENSADEX.dbiHfSqlClassic, dossier.Infos);
				// The current year's civil end must be the earlier of 31 December and now, and
				// must fall between before and after, so now is read during the first property
				// read and not in the constructor.
				DateTime before = DateTime.Now;
				Assert.Equal("Demo Conseil", periodes.NomSociete);
				DateTime after = DateTime.Now;
				// Country code, dash, postal code, two spaces, locality.
				Assert.Equal("L-1611  Luxembourg", periodes.Adr2Societe);
				Assert.Equal(new[] { 2011, year }, periodes.ExerciceList);
				// For 2011, which runs from April to March, the civil bounds are the calendar year
				// 2011 and the real ones are the stored dates.
				Assert.Equal(new DateTime(2011, 1, 1), periodes.DateDebutList[0].DateValeurCivl);
				Assert.Equal(new DateTime(2011, 4, 1), periodes.DateDebutList[0].DateValeurReel);
				Assert.Equal(new DateTime(2011, 12, 31), periodes.DateFinalList[0].DateValeurCivl);
				Assert.Equal(new DateTime(2012, 3, 31), periodes.DateFinalList[0].DateValeurReel);
				DateTime civilend = new DateTime(year, 12, 31);
				Assert.InRange(periodes.DateFinalList[1].DateValeurCivl, civilend < before ? civilend : before, after);
			}
		}

		/// <summary>
		/// Nom1 and Nom2 are joined with a space. 411000 opens at 1500 - 400 = 1100 and closes at
		/// 1100 + 117 = 1217. A customer ID joins the family and third-party codes, and a supplier
		/// takes its family's account. The 2024 invoice lies outside the period, so one entry with
		/// 117 on each side remains. The journal code stored padded to 20 characters is matched as
		/// OD, and lines keep NumLigne order.
		/// </summary>
		[Fact]
		public void WritesTheFileOfTheYear() {
			using (Dossier dossier = new Dossier(Ledger)) {
				// Progress reaching 100 and no temporary file left show a complete run that moved
				// its output.
				Assert.Null(dossier.Write().Error);
				Assert.Equal(100, dossier.Progress);
				Assert.False(File.Exists(dossier.Temp));
				XElement xml = dossier.Xml;
				Assert.Equal("Demo SARL", xml.Text("Header/Company/Name"));
				Assert.Equal("20151234567", xml.Text("Header/Company/RegistrationNumber"));
				Assert.Equal("2025-12-31", xml.Text("Header/SelectionCriteria/SelectionEndDate"));
				XElement account = xml.Find("Account", "AccountID", "411000");
				Assert.Equal("401110", account.Text("StandardAccountID"));
				Assert.Equal("1100.00", account.Text("OpeningDebitBalance"));
				Assert.Equal("1217.00", account.Text("ClosingDebitBalance"));
				Assert.Equal("300.00", xml.Find("Customer", "CustomerID", "41-C001").Text("OpeningDebitBalance"));
				Assert.Equal("401000", xml.Find("Supplier", "SupplierID", "40-F001").Text("AccountID"));
				XElement tax = xml.Find("TaxTableEntry", "TaxType", "21");
				Assert.Equal("17.00", tax.Text("TaxCodeDetails/TaxPercentage"));
				Assert.Equal("V17", tax.Text("TaxCodeDetails/TaxCode"));
				Assert.Equal("1", xml.Text("GeneralLedgerEntries/NumberOfEntries"));
				Assert.Equal("117.00", xml.Text("GeneralLedgerEntries/TotalDebit"));
				Assert.Equal("117.00", xml.Text("GeneralLedgerEntries/TotalCredit"));
				Assert.Empty(xml.Find("Journal", "JournalID", "OD").All("Transaction"));
				XElement transaction = xml.Find("Journal", "JournalID", "VT").All("Transaction").Single();
				Assert.Equal("41-C001", transaction.Text("CustomerID"));
				Assert.Equal("2025-03-15", transaction.Text("TransactionDate"));
				XElement[] lines = transaction.All("Line");
				Assert.Equal(new[] { "411000", "706000", "461400" }, lines.Select(l => l.Text("AccountID")));
				Assert.Equal("117.00", lines[0].Text("DebitAmount/Amount"));
				Assert.Equal("100.00", lines[1].Text("CreditAmount/Amount"));
			}
		}

		/// <summary>
		/// With consolidation, here over client/server, 411000 opens at 1100 plus the 100 of
		/// SLDCPT_CSD = 1200. The document of DOCENT_CSD and DOCDET_CSD joins journal VT after
		/// Facture 1, giving two entries and a total debit of 117 + 50 = 167.
		/// </summary>
		[Fact]
		public void ConsolidationAddsTheConsolidatedEntriesAndBalances() {
			using (Dossier dossier = new Dossier(Ledger)) {
				Assert.Null(dossier.Write(DataBaseZENSADEX.dbiHfSqlCltSrvr, true).Error);
				XElement xml = dossier.Xml;
				Assert.Equal("1200.00", xml.Find("Account", "AccountID", "411000").Text("OpeningDebitBalance"));
				Assert.Equal("2", xml.Text("GeneralLedgerEntries/NumberOfEntries"));
				Assert.Equal("167.00", xml.Text("GeneralLedgerEntries/TotalDebit"));
				XElement[] transactions = xml.Find("Journal", "JournalID", "VT").All("Transaction");
				Assert.Equal(new[] { "Facture 1", "Facture filiale" }, transactions.Select(t => t.Text("Description")));
				XElement[] lines = transactions[1].All("Line");
				Assert.Equal("50.00", lines[0].Text("DebitAmount/Amount"));
				Assert.Equal("50.00", lines[1].Text("CreditAmount/Amount"));
			}
		}

		/// <summary>
		/// Cancelled in the company's row, in the bank rows of a dossier without one, after the
		/// header, and in the first ledger entry; the database is then free to be written.
		/// </summary>
		[Theory]
		[InlineData(Ledger, 0)]
		[InlineData("INSERT INTO EXERCICE_ENTETE VALUES (2025, '20250101', '20251231'); INSERT INTO BANQUE VALUES ('LU280019400644750000');", 0)]
		[InlineData(Ledger, 1)]
		[InlineData(Ledger, 11)]
		public void CancellingLeavesNoFileAndNothingOpen(string _rows, int _cancelat) {
			// Whatever the point of cancelling, the run ends without error and marked cancelled,
			// with neither the temporary nor the final file, and a successful Lock shows that
			// every reader was closed.
			using (Dossier dossier = new Dossier(_rows)) {
				var completed = dossier.Write(_cancelat: _cancelat);
				Assert.Null(completed.Error);
				Assert.True(completed.Cancelled);
				Assert.False(File.Exists(dossier.Temp));
				Assert.False(File.Exists(dossier.Final));
				using (SqliteConnection locked = dossier.Lock()) Assert.NotNull(locked);
			}
		}

		/// <summary>
		/// DateCreation is not yyyyMMdd text, so reading it fails; the error quotes that text, no
		/// file is written and the database is released.
		/// </summary>
		[Fact]
		public void ADateThatFailsToParseEndsInErrorAndLeavesNothingOpen() {
			using (Dossier dossier = new Dossier(Ledger + "UPDATE FACTURE_ENTETE SET DateCreation = '2025-03-16';")) {
				Assert.Contains("2025-03-16", dossier.Write().Error.Message);
				Assert.False(File.Exists(dossier.Final));
				using (SqliteConnection locked = dossier.Lock()) Assert.NotNull(locked);
			}
		}

		[Fact]
		public void AMissingDatabaseEndsInErrorAndKeepsThePreviousFile() {
			// Both files hold old content before the runs. The bounds are built by hand, since
			// CAccessPeriode cannot read the missing database.
			using (Dossier dossier = new Dossier(Dossier.Company)) {
				File.WriteAllText(dossier.Final, "old");
				File.WriteAllText(dossier.Temp, "old");
				InfosConnectZENSADEX infos = dossier.Infos;
				infos.ChemnDossier = Path.Combine(dossier.Folder, "missing.db");
				CAccessPeriodeItem start = new CAccessPeriodeItem(2025, new DateTime(2025, 1, 1), new DateTime(2025, 1, 1));
				CAccessPeriodeItem end = new CAccessPeriodeItem(2025, new DateTime(2025, 12, 31), new DateTime(2025, 12, 31));
				// The first pass uses a temporary name of its own and the second uses the final
				// name as temporary. Both times the error names missing.db, no temporary file
				// remains, the final file keeps its old content, and opening does not create the
				// missing database.
				foreach (string temp in new[] { dossier.Temp, dossier.Final }) {
					var completed = dossier.Run(new CFAIAParams(start, end, 2025, DataBaseZENSADEX.dbiHfSqlClassic, infos,
																											dossier.Final, temp, false), -1);
					Assert.Contains("missing.db", completed.Error.Message);
					Assert.False(File.Exists(dossier.Temp));
					Assert.Equal("old", File.ReadAllText(dossier.Final));
				}
				Assert.False(File.Exists(infos.ChemnDossier));
			}
		}
	}
}
