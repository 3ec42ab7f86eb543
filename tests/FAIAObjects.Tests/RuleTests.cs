/*
 * Each test writes the 2025 file of a fresh dossier made of Dossier.Company and its own rows,
 * requires a run without error, and reads the XML back, so each rule is checked only as it shows
 * in the written file.
 */
namespace FAIAObjects.Tests {
	using System.IO;
	using System.Linq;
	using System.Xml.Linq;
	using Xunit;

	/// <summary>
	/// The rules that the written file rests on, each through a run of the generator.
	/// </summary>
	public class RuleTests {
		/// <summary>
		/// Only 606000 has a standard code, and 9000's GenType1 (6) and NumClasse (9) differ, so
		/// the chart-type tests can tell which field an account's type and grouping come from.
		/// </summary>
		private const string Accounts =
			"INSERT INTO PLAN_COMPTABLE (Idft, Code, Libelle1, CodePCN, GenType1, NumClasse, DateCreation, AnneeDebValidite, AnneeFinValidite) VALUES " +
			"('P1', '606000', 'Achats', '606130', 60, 6, '20200101', 2020, 2099), ('P2', '706000', 'Ventes', '', 70, 7, '20200101', 2020, 2099), " +
			"('P3', '9000', 'Attente', '', 6, 9, '20200101', 2020, 2099), ('P4', '411000', 'Clients', '', 41, 4, '20200101', 2020, 2099); ";

		/// <summary>
		/// The document is loaded into memory before the using block deletes the folder, so the
		/// returned element stays usable.
		/// </summary>
		private static XElement Write(string _rows) {
			using (Dossier dossier = new Dossier(Dossier.Company + _rows)) {
				Assert.Null(dossier.Write().Error);
				return dossier.Xml;
			}
		}

		[Fact]
		public void BalancesAreNettedOnOneSide() {
			// 606000 nets to 1500 - 400 = 1100 debit at opening and 1100 - 2000 = 900 credit at
			// closing. 706000 goes from 500 - 200 = 300 credit to a 100 debit with the 400 of
			// period 256. C1 opens at 220 credit and closes at -220 + 500 = 280 debit, with its
			// period-256 row not counted. A zero balance is written as a debit of 0.00.
			XElement xml = Write(Accounts +
				"INSERT INTO FAMILLE VALUES ('41', 'P4', 'P4'); " +
				"INSERT INTO TIERS (Code, CodeFamille, TypeFamille) VALUES ('C1', '41', '41'), ('C2', '41', '41'), ('C3', '41', '41'); " +
				"INSERT INTO SOLDE (CodePC, Annee, CodePeriode, MontantD, MontantC) VALUES ('P1', 2025, 0, 1500, 400), ('P1', 2025, 255, 0, 2000), " +
				"('P2', 2025, 0, 200, 500), ('P2', 2025, 256, 400, 0), ('P4', 2025, 0, 700, 700); " +
				"INSERT INTO SOLDETIERS VALUES ('41', 'C1', 2025, 0, 80, 300), ('41', 'C1', 2025, 255, 500, 0), ('41', 'C1', 2025, 256, 900, 0), " +
				"('41', 'C2', 2025, 0, 300, 80), ('41', 'C3', 2025, 0, 50, 50);");
			XElement debit = xml.Find("Account", "AccountID", "606000");
			Assert.Equal("1100.00", debit.Text("OpeningDebitBalance"));
			Assert.Equal("900.00", debit.Text("ClosingCreditBalance"));
			XElement credit = xml.Find("Account", "AccountID", "706000");
			Assert.Equal("300.00", credit.Text("OpeningCreditBalance"));
			Assert.Equal("100.00", credit.Text("ClosingDebitBalance"));
			XElement zero = xml.Find("Account", "AccountID", "411000");
			Assert.Equal("0.00", zero.Text("OpeningDebitBalance"));
			Assert.Null(zero.Get("OpeningCreditBalance"));
			XElement tiers = xml.Find("Customer", "CustomerID", "41-C1");
			Assert.Equal("220.00", tiers.Text("OpeningCreditBalance"));
			Assert.Equal("280.00", tiers.Text("ClosingDebitBalance"));
			Assert.Equal("220.00", xml.Find("Customer", "CustomerID", "41-C2").Text("OpeningDebitBalance"));
			XElement balanced = xml.Find("Customer", "CustomerID", "41-C3");
			Assert.Equal(new[] { "0.00", "0.00" }, new[] { "OpeningDebitBalance", "ClosingDebitBalance" }.Select(balanced.Text));
		}

		/// <summary>
		/// One OD entry: a 10 debit on P1 and credits of 4, 5 and 1 on P2, P3 and P4.
		/// </summary>
		private const string LinesOnAllAccounts =
			"INSERT INTO JOURNAUX VALUES ('OD', 'Divers', 6); " +
			"INSERT INTO FACTURE_ENTETE (IDFacture, CodeJournal, CodePeriode, Annee, DateDocument, DateCreation) VALUES (1, 'OD', 1, 2025, '20250110', '20250110'); " +
			"INSERT INTO FACTURE_DETAIL (IDFacture, NumLigne, LigneLiee, CodePC, DateDocument, Sens, Montant) VALUES " +
			"(1, 1, 1, 'P1', '20250110', 'D', 10), (1, 2, 2, 'P2', '20250110', 'C', 4), (1, 3, 3, 'P3', '20250110', 'C', 5), (1, 4, 4, 'P4', '20250110', 'C', 1); ";

		/// <summary>
		/// Under TypePlan 4, 9000 and its line are dropped, although 706000 and 411000 also lack a
		/// CodePCN, and 706000 then stands as its own standard ID. Accounts come in code order,
		/// type and grouping follow NumClasse, and the credit total loses P3's 5: 4 + 1 = 5.
		/// </summary>
		[Fact]
		public void LuxembourgChartTakesTheStandardCodeAndLeavesOutAccountsWithout() {
			XElement xml = Write(Accounts + LinesOnAllAccounts);
			Assert.Equal(new[] { "411000", "606000", "706000" }, xml.Descendants(Faia.Ns + "Account").Select(a => a.Text("AccountID")));
			XElement expense = xml.Find("Account", "AccountID", "606000");
			Assert.Equal("606130", expense.Text("StandardAccountID"));
			Assert.Equal("Expense", expense.Text("AccountType"));
			Assert.Equal("6", expense.Text("GroupingCategory"));
			XElement sale = xml.Find("Account", "AccountID", "706000");
			Assert.Equal("706000", sale.Text("StandardAccountID"));
			Assert.Equal("Sale", sale.Text("AccountType"));
			Assert.Equal("Asset/Liability", xml.Find("Account", "AccountID", "411000").Text("AccountType"));
			Assert.Equal(new[] { "606000", "706000", "411000" }, xml.Descendants(Faia.Ns + "Line").Select(l => l.Text("AccountID")));
			Assert.Equal("5.00", xml.Text("GeneralLedgerEntries/TotalCredit"));
		}

		/// <summary>
		/// With TypePlan 1, grouping is GenType1 and the type follows it, so 9000 with GenType1 6
		/// is Asset/Liability where NumClasse 6 gave Expense. No account or line is dropped, and no
		/// standard ID is written.
		/// </summary>
		[Fact]
		public void OtherChartTypesAccountsFromGenType1AndKeepsThemAll() {
			XElement xml = Write(Accounts + LinesOnAllAccounts + "UPDATE SOCIETE SET TypePlan = 1;");
			XElement[] accounts = xml.Descendants(Faia.Ns + "Account").ToArray();
			Assert.Equal(new[] { "411000", "606000", "706000", "9000" }, accounts.Select(a => a.Text("AccountID")));
			Assert.Equal(new[] { "Asset/Liability", "Expense", "Sale", "Asset/Liability" }, accounts.Select(a => a.Text("AccountType")));
			Assert.Equal(new[] { "41", "60", "70", "6" }, accounts.Select(a => a.Text("GroupingCategory")));
			Assert.All(accounts, a => Assert.Equal("", a.Text("StandardAccountID")));
			Assert.Equal(4, xml.Descendants(Faia.Ns + "Line").Count());
		}

		[Fact]
		public void LinesChangeSideAndOnlyTheHeadLineCarriesAnalysisAndTaxes() {
			XElement xml = Write(Accounts +
				"INSERT INTO TAUXTVA VALUES ('T17', 17), ('T3', 3); " +
				"INSERT INTO TVA (Code, CodeTauxTVA, TypeTVA, CodeMarche, DateDebutValidite, DateFinalValidite) VALUES " +
				"('V17', 'T17', 2, 1, '19000101', '20990101'), ('V3', 'T3', 2, 1, '19000101', '20990101'); " +
				"INSERT INTO PLAN_ANA VALUES ('CC01', 'Conseil'); INSERT INTO MOUVEMENT_ANA VALUES (1, 2, 'CC01', 100), (1, 3, 'CC01', 17); " +
				"INSERT INTO JOURNAUX VALUES ('OD', 'Divers', 6); " +
				"INSERT INTO FACTURE_ENTETE (IDFacture, CodeJournal, CodePeriode, Annee, DateDocument, DateCreation) VALUES (1, 'OD', 1, 2025, '20250110', '20250110'); " +
				"INSERT INTO FACTURE_DETAIL (IDFacture, NumLigne, LigneLiee, CodePC, DateDocument, Sens, Montant, CodeTVA, TauxTVA) VALUES " +
				"(1, 1, 1, 'P4', '20250110', 'D', -50, '', 0), (1, 2, 2, 'P2', '20250110', 'C', 100, '', 0), " +
				"(1, 3, 2, 'P1', '20250110', 'C', 17, 'V17', 17), (1, 4, 2, 'P1', '20250110', 'D', 5, 'V3', 3);");
			XElement[] lines = xml.Descendants(Faia.Ns + "Line").ToArray();
			Assert.Equal("50.00", lines[0].Text("CreditAmount/Amount"));
			Assert.Null(lines[0].Get("DebitAmount"));
			Assert.Equal("5.00", xml.Text("GeneralLedgerEntries/TotalDebit"));
			Assert.Equal("167.00", xml.Text("GeneralLedgerEntries/TotalCredit"));
			Assert.Equal("CC01 - Conseil", lines[1].Text("Analysis/AnalysisID"));
			XElement tax = lines[1].All("TaxInformation").Single();
			Assert.Equal("V17", tax.Text("TaxCode"));
			Assert.Equal("21", tax.Text("TaxType"));
			Assert.Equal("100.00", tax.Text("TaxBase"));
			Assert.Equal("17.00", tax.Text("TaxAmount/Amount"));
			Assert.All(lines.Skip(2), l => Assert.Empty(l.All("Analysis").Concat(l.All("TaxInformation"))));
		}

		[Fact]
		public void OpenTaxDatesAreWrittenEmpty() {
			// A validity from 19000101 to 20990101 is written as empty dates; other bounds come
			// out as yyyy-MM-dd.
			XElement xml = Write("INSERT INTO TAUXTVA VALUES ('T17', 17); " +
				"INSERT INTO TVA (Code, CodeTauxTVA, TypeTVA, CodeMarche, DateDebutValidite, DateFinalValidite) VALUES " +
				"('V1', 'T17', 1, 2, '19000101', '20990101'), ('V2', 'T17', 1, 2, '20150101', '20241231');");
			XElement open = xml.Find("TaxCodeDetails", "TaxCode", "V1");
			Assert.Equal("", open.Text("EffectiveDate"));
			Assert.Equal("", open.Text("ExpirationDate"));
			XElement bounded = xml.Find("TaxCodeDetails", "TaxCode", "V2");
			Assert.Equal("2015-01-01", bounded.Text("EffectiveDate"));
			Assert.Equal("2024-12-31", bounded.Text("ExpirationDate"));
		}

		[Fact]
		public void CountryCodesAreWidenedAndGreeceIsWrittenEL() {
			// Lower case is raised and one-letter codes are widened: l to LU, D to DE, B to BE.
			// Greece, as GR or gr, is written EL, and FR stays as given.
			XElement xml = Write("UPDATE SOCIETE SET CodePays = 'l'; INSERT INTO PLAN_COMPTABLE (Idft, Code, CodePCN, DateCreation, AnneeDebValidite, AnneeFinValidite) " +
				"VALUES ('P4', '411000', '401110', '20200101', 2020, 2099); INSERT INTO FAMILLE VALUES ('41', 'P4', 'P4'); " +
				"INSERT INTO TIERS (Code, CodeFamille, TypeFamille, CodePays) VALUES ('C1', '41', '41', 'GR'), ('C2', '41', '41', 'D'), ('C3', '41', '41', 'FR'); " +
				"INSERT INTO TAUXTVA VALUES ('T17', 17); INSERT INTO TVA (Code, CodeTauxTVA, TypeTVA, CodeMarche, CodePays, DateDebutValidite, DateFinalValidite) " +
				"VALUES ('V1', 'T17', 2, 2, 'B', '19000101', '20990101'), ('V2', 'T17', 2, 2, 'gr', '19000101', '20990101');");
			Assert.Equal("LU", xml.Text("Header/Company/Address/Country"));
			Assert.Equal(new[] { "EL", "DE", "FR" }, xml.Descendants(Faia.Ns + "Customer").Select(c => c.Text("Address/Country")));
			Assert.Equal(new[] { "BE", "EL" }, xml.Descendants(Faia.Ns + "TaxCodeDetails").Select(t => t.Text("Country")));
		}

		[Fact]
		public void EmptyFieldsThatMustBeFilledAreWrittenNotAvailable() {
			// None of these rows gives a city, postal code, contact, telephone or tax number, and
			// the tax code has no country, so each required field is written n/a.
			XElement xml = Write("INSERT INTO PLAN_COMPTABLE (Idft, Code, CodePCN, DateCreation, AnneeDebValidite, AnneeFinValidite) " +
				"VALUES ('P4', '411000', '401110', '20200101', 2020, 2099); INSERT INTO FAMILLE VALUES ('41', 'P4', 'P4'); " +
				"INSERT INTO TIERS (Code, CodeFamille, TypeFamille) VALUES ('C1', '41', '41'); " +
				"INSERT INTO TAUXTVA VALUES ('T17', 17); INSERT INTO TVA (Code, CodeTauxTVA, TypeTVA, CodeMarche, DateDebutValidite, DateFinalValidite) " +
				"VALUES ('V1', 'T17', 2, 2, '19000101', '20990101');");
			XElement company = xml.Get("Header/Company");
			Assert.Equal(new[] { "n/a", "n/a", "n/a", "n/a", "n/a", "n/a" }, new[] { "Address/City", "Address/PostalCode", "Contact/ContactPerson/FirstName",
				"Contact/ContactPerson/LastName", "Contact/Telephone", "TaxRegistration/TaxRegistrationNumber" }.Select(company.Text));
			XElement customer = xml.Find("Customer", "CustomerID", "41-C1");
			Assert.Equal(new[] { "n/a", "n/a", "n/a" }, new[] { "Address/City", "Address/PostalCode", "TaxRegistration/TaxRegistrationNumber" }.Select(customer.Text));
			Assert.Equal("n/a", xml.Text("MasterFiles/TaxTable/TaxTableEntry/TaxCodeDetails/Country"));
		}

		[Fact]
		public void TheSameNameForTemporaryAndFinalFileKeepsTheFile() {
			// With one name for both files, the run ends without error and the file read back is
			// the written one, with its header in place.
			using (Dossier dossier = new Dossier(Dossier.Company)) {
				Assert.Null(dossier.Write(_temp: dossier.Final).Error);
				Assert.Equal("FAIA 2.0", dossier.Xml.Text("Header/AuditFileVersion"));
			}
		}
	}
}
