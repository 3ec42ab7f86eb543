namespace FAIAObjects.SqlData {
	using System;
	using System.Data.OleDb;

	/// <summary>
	/// Items de la liste des périodes des bases ZENSADEX+/XRP
	/// </summary>
	public class CAccessPeriodeItem {
		//items
		private int annee;
		/// <summary>
		/// Real bound taken from the fiscal year table, capped at the current time for the end
		/// bound.
		/// </summary>
		private DateTime datevaleurreel;
		/// <summary>
		/// Calendar bound: 1 January or 31 December of Annee, capped at the current time.
		/// </summary>
		private DateTime datevaleurcivl;

		/// <summary>Item de l'année</summary>
		public int Annee { get { return annee; } }
		/// <summary>Item de la date réelle de la borne</summary>
		public DateTime DateValeurReel { get { return datevaleurreel; } }
		/// <summary>Item de la date civile de la borne</summary>
		public DateTime DateValeurCivl { get { return datevaleurcivl; } }

		/// <summary>
		/// Initialiser un item de la liste des périodes;
		/// </summary>
		public CAccessPeriodeItem(int _annee, DateTime _datevaleurreel, DateTime _datevaleurcivl) {
			annee = _annee;
			datevaleurreel = _datevaleurreel;
			datevaleurcivl = _datevaleurcivl;
		}
		/// <summary>
		/// Obtenir une chaine formatée de l'objet d'accès de la période
		/// </summary>
		public override string ToString() {
			// Shows only the civil date, e.g. "01/01/2015".
			return string.Format("{0:dd/MM/yyyy}", datevaleurcivl);
		}
	}

	/// <summary>
	/// Classe d'accès de la liste des périodes des bases ZENSADEX+/ZENSADEX XRP
	/// </summary>
	public class CAccessPeriode : CAccessData {
		/// <summary>
		/// Set after the first load; all public getters share one cached query.
		/// </summary>
		private bool traitement;
		private string matricule;
		private string numerotva;
		private string nomsociete;
		private string codedevise;
		private string registrecom;
		private string adr1societe;
		private string adr2societe;
		private int[] exercicelist;
		private CAccessPeriodeItem[] datedebutlist;
		private CAccessPeriodeItem[] datefinallist;

		/// <summary>
		/// Initialiser l'accès aux périodes
		/// </summary>
		public CAccessPeriode(DataBaseZENSADEX _dbitype, InfosConnectZENSADEX _icidbdata) : base(_dbitype, _icidbdata) {
			// Lists stay null until GetPeriodeList runs; no qualifying fiscal year leaves them
			// null.
			traitement = false;
			datedebutlist = null;
			datefinallist = null;
		}
		/// <summary>
		/// Matricule de la société
		/// </summary>
		public string Matricule { get { GetPeriodeList(); return matricule; } }
		/// <summary>
		/// Numero de TVA de la société
		/// </summary>
		public string NumeroTVA { get { GetPeriodeList(); return numerotva; } }
		/// <summary>
		/// Nom de la société
		/// </summary>
		public string NomSociete { get { GetPeriodeList(); return nomsociete.Trim(); } }
		/// <summary>
		/// Code devise de la société
		/// </summary>
		public string CodeDevise { get { GetPeriodeList(); return codedevise; } }
		/// <summary>
		/// Registre de commerce de la société
		/// </summary>
		public string RegistreCom { get { GetPeriodeList(); return registrecom; } }
		/// <summary>
		/// Première ligne d'adresse de la société
		/// </summary>
		public string Adr1Societe { get { GetPeriodeList(); return adr1societe; } }
		/// <summary>
		/// Seconde ligne d'adresse de la société
		/// </summary>
		public string Adr2Societe { get { GetPeriodeList(); return adr2societe; } }
		/// <summary>
		/// Liste des exercices disponibles
		/// </summary>
		public int[] ExerciceList { get { GetPeriodeList(); return exercicelist; } }
		/// <summary>
		/// Liste des items de bornes du début de l'exercice
		/// </summary>
		public CAccessPeriodeItem[] DateDebutList { get { GetPeriodeList(); return datedebutlist; } }
		/// <summary>
		/// Liste des items de bornes de fin de l'exercice
		/// </summary>
		public CAccessPeriodeItem[] DateFinalList { get { GetPeriodeList(); return datefinallist; } }

		/// <summary>Traitement de la liste des périodes</summary>
		private void GetPeriodeList() {
			// Each getter triggers the load, so the first read of any property opens the
			// connection.
			if (!traitement) {
				using OleDbConnection currentconnexion = TheNewConnection();
				OleDbDataReader currentdata;
				currentconnexion.Open();

				OleDbCommand currentsql = new OleDbCommand("SELECT Matricule, NumeroTVA, Nom1, Nom2, CodeDevise, RegistreCom, " +
																									 "Rue, CodePays, CodePostal, Localite FROM SOCIETE ", currentconnexion);
				currentdata = currentsql.ExecuteReader();
				if (currentdata.Read()) {
					matricule = currentdata.GetString(0);
					numerotva = currentdata.GetString(1);
					// Empty Nom2 leaves a trailing space, which NomSociete trims on read.
					nomsociete = currentdata.GetString(2) + " " + currentdata.GetString(3);
					codedevise = currentdata.GetString(4);
					registrecom = currentdata.GetString(5);
					adr1societe = currentdata.GetString(6);
					// Built as "country-postcode  city" with two spaces before the city.
					adr2societe = currentdata.GetString(7) + "-" + currentdata.GetString(8) + "  " + currentdata.GetString(9);
				}
				currentdata.Close();

				//On ne retient que les exercices déjà commencés
				string datelimite = string.Format("{0:yyyyMMdd}", DateTime.Now);
				// Only fiscal years from 2011 on that have already started, in year order; the
				// three lists stay aligned by index.
				currentsql = new OleDbCommand("SELECT Annee, Date_Debut, Date_Fin FROM EXERCICE_ENTETE WHERE (Annee >= 2011) AND (Date_Debut <= " + datelimite + ")ORDER BY Annee", currentconnexion);
				currentdata = currentsql.ExecuteReader();
				int resize = 0;
				while (currentdata.Read()) {
					resize++;
					int xannee = currentdata.GetInt32(0);
					DateTime xdatedebutreel = currentdata.GetDateTime(1);
					DateTime xdatefinreel = currentdata.GetDateTime(2);
					string xdatedebutciv = xannee.ToString() + "0101";
					string xdatefinciv = xannee.ToString() + "1231";
					// Civil bounds are built from the year alone, e.g. 2015 gives 01/01/2015 to
					// 31/12/2015, whatever the real fiscal dates are.
					DateTime xdatedebutciviltime = DateTime.ParseExact(xdatedebutciv, "yyyyMMdd", null);
					DateTime xdatefinciviltime = DateTime.ParseExact(xdatefinciv, "yyyyMMdd", null);
					// A year still running ends at the current time, not in the future.
					if (xdatefinreel > DateTime.Now) {
						xdatefinreel = DateTime.Now;
					}
					if (xdatefinciviltime > DateTime.Now) {
						xdatefinciviltime = DateTime.Now;
					}
					if (exercicelist == null) {
						exercicelist = new int[resize];
					} else {
						Array.Resize<int>(ref exercicelist, resize);
					}
					// The same index in exercicelist, datedebutlist and datefinallist always
					// refers to the same year.
					exercicelist[resize - 1] = xannee;
					if (datedebutlist == null) {
						datedebutlist = new CAccessPeriodeItem[resize];
					} else {
						Array.Resize<CAccessPeriodeItem>(ref datedebutlist, resize);
					}
					datedebutlist[resize - 1] = new CAccessPeriodeItem(xannee, xdatedebutreel, xdatedebutciviltime);
					if (datefinallist == null) {
						datefinallist = new CAccessPeriodeItem[resize];
					} else {
						Array.Resize<CAccessPeriodeItem>(ref datefinallist, resize);
					}
					datefinallist[resize - 1] = new CAccessPeriodeItem(xannee, xdatefinreel, xdatefinciviltime);
				}
				currentdata.Close();
				currentconnexion.Close();
			}
			// Set even if the load failed halfway, so a later call does not retry it.
			traitement = true;
		}
	}
}
