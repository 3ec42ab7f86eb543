/*
 * Reads company header data from the first SOCIETE row and the account numbers from BANQUE, and
 * builds a CCompanyHeader from them. GetCompanyHeader runs the two queries in turn on a single
 * connection from TheNewConnection, closing and reopening it between them. Header strings are kept
 * in the fields and exposed through the internal properties. After each row read it asks the audit
 * file to check for cancellation, and returns null as soon as it is cancelled.
 */
namespace FAIAObjects.SqlData {
	using System;
	using System.Data.OleDb;
	using FAIAObjects.Common;
	using FAIAObjects.Data;

	/// <summary>
	/// Classe d'accès aux données d'en-tête de la société des bases ZENSADEX+/XRP
	/// </summary>
	internal class CAccessHeader : CAccessData {
		//Champs issus d'un objet
		private string _taxentity;
		/// <summary>
		/// These fields are set only when a SOCIETE row is read; otherwise they stay null.
		/// </summary>
		private string _headercomment;
		private string _softwareversion;
		private string _taxaccountingbasis;
		private string _defaultcurrencycode;
		private string _taxreportjuridiction;

		//Champs internes
		internal string HeaderComment { get { return _headercomment; } }
		internal string SoftwareVersion { get { return _softwareversion; } }
		internal string DefaultCurrencyCode { get { return _defaultcurrencycode; } }
		internal string TaxEntity { get { return _taxentity; } }
		internal string TaxAccountingBasis { get { return _taxaccountingbasis; } }
		internal string TaxReportingJurisdiction { get { return _taxreportjuridiction; } }

		/// <summary>
		/// Initialiser l'accès aux données d'en-tête
		/// </summary>
		internal CAccessHeader(DataBaseZENSADEX _dbitype, InfosConnectZENSADEX _icidbdata) : base(_dbitype, _icidbdata) { }

		internal CCompanyHeader GetCompanyHeader(CHeader _header) {
			OleDbDataReader currentdata;
			using OleDbConnection currentconnexion = TheNewConnection();

			string matricule = "";
			string nomcompany1 = "";
			Address[] taddress = new Address[1];
			Contacts[] tcontacts = new Contacts[1];
			TaxesRegistration[] ttax = new TaxesRegistration[1];

			//Extraction des données depuis la table SOCIETE
			currentconnexion.Open();
			// The GetString indices below follow this column order, so adding or moving a column
			// shifts every later index.
			OleDbCommand currentsql = new OleDbCommand("SELECT Rue, Localite, CodePostal, CodePays, Adresse2, Fax, Site, Telephone1, " +
																								 "       Telephone2, PersonneContact, NumeroTVA, Matricule, Nom1, Nom2, " +
																								 "       NumeroVersion, CodeDevise, BureauImposition FROM SOCIETE", currentconnexion);
			currentdata = currentsql.ExecuteReader();
			if (currentdata.Read()) {
				//Assemblage de l'adresse
				taddress[0].Number = "";
				taddress[0].Region = "";
				taddress[0].Building = "";
				taddress[0].StreetName = currentdata.GetString(0);
				taddress[0].City = currentdata.GetString(1);
				taddress[0].PostalCode = currentdata.GetString(2);
				taddress[0].Country = currentdata.GetString(3);
				taddress[0].AdditionalAddressDetail = currentdata.GetString(4);
				//Assemblage des contacts
				tcontacts[0].Email = "";
				tcontacts[0].Fax = currentdata.GetString(5);
				tcontacts[0].Website = currentdata.GetString(6);
				// Both numbers filled gives "T1/T2", for example "11" and "22" give "11/22"; only
				// the first gives it alone; otherwise the second is used, even if it is blank.
				if (currentdata.GetString(7).Trim() != "" && currentdata.GetString(8).Trim() != "") {
					tcontacts[0].Telephone = currentdata.GetString(7) + "/" + currentdata.GetString(8);
				} else if (currentdata.GetString(7).Trim() != "") {
					tcontacts[0].Telephone = currentdata.GetString(7);
				} else {
					tcontacts[0].Telephone = currentdata.GetString(8);
				}
				tcontacts[0].Person.FirstName = currentdata.GetString(9);
				//Assemblage des numéros de taxes
				ttax[0].TaxRegistrationNumber = currentdata.GetString(10);
				ttax[0].TaxType = "";
				ttax[0].TaxNumber = "";
				ttax[0].TaxAuthority = "AED";
				ttax[0].TaxVerificationDate = DateTime.MinValue;
				//Préparation des données de la société
				matricule = currentdata.GetString(11);
				// Nom1 "A" with an empty Nom2 gives "A " before the trim, then "A".
				nomcompany1 = currentdata.GetString(12) + " " + currentdata.GetString(13);
				nomcompany1 = nomcompany1.Trim();
				_taxentity = "";
				_headercomment = "";
				_softwareversion = currentdata.GetString(14);
				_taxaccountingbasis = "Invoicing";
				_defaultcurrencycode = currentdata.GetString(15);
				_taxreportjuridiction = currentdata.GetString(16);
				// On cancellation the method returns null, and the using declaration still
				// disposes the connection.
				_header.GetAuditFile().CancelWorkAction();
				if (_header.GetAuditFile().IsCancelled) {
					return null;
				}
			}
			// This is set even when no SOCIETE row was read, so the address always carries a type.
			taddress[0].AddressType = FAIAAddressType.StreetAddress;
			currentdata.Close();
			currentconnexion.Close();

			//Extraction des données depuis la table BANQUE
			BankAccount[] tbankacc = null;
			// The connection closed above is reopened here for the second query.
			currentconnexion.Open();
			currentsql = new OleDbCommand("SELECT NumeroCompte FROM BANQUE", currentconnexion);
			currentdata = currentsql.ExecuteReader();
			int taillebanque = 0;
			// The array grows by one slot per row, so three accounts give a length of 3.
			while (currentdata.Read()) {
				taillebanque++;
				if (tbankacc == null) {
					tbankacc = new BankAccount[taillebanque];
				} else {
					Array.Resize<BankAccount>(ref tbankacc, taillebanque);
				}
				tbankacc[taillebanque - 1].IBANNumber = currentdata.GetString(0);
				_header.GetAuditFile().CancelWorkAction();
				if (_header.GetAuditFile().IsCancelled) {
					return null;
				}
			}
			currentdata.Close();
			currentconnexion.Close();
			// With no BANQUE row, a one-element array with a default element is passed on instead
			// of null.
			if (taillebanque == 0) {
				tbankacc = new BankAccount[1];
			}

			//Assemblage des données de la société 
			_header.TaxEntity = "";
			_header.HeaderComment = "";
			// Without a SOCIETE row, Name and RegistrationNumber keep their empty-string starting
			// values.
			CCompanyHeader theheader = new CCompanyHeader(_header) { Name = nomcompany1, RegistrationNumber = matricule };
			theheader.SetData(taddress, tcontacts, ttax, tbankacc);
			return theheader;
		}
	}
}
