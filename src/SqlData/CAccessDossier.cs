namespace FAIAObjects.SqlData {
	using System;
	using System.Data.OleDb;

	/// <summary>
	/// Classe d'accès aux identifiants dossiers des bases ZENSADEX+/ZENSADEX XRP
	/// </summary>
	public class CAccessDossier : CAccessData {
		private bool bTraitement;
		private string[] dossierlist;

		/// <summary>
		/// Initialisation de l'accès des identifiants dossiers
		/// </summary>
		public CAccessDossier(DataBaseZENSADEX _dbitype, InfosConnectZENSADEX _icidbcomm) : base(_dbitype, _icidbcomm) {
			// The list is loaded lazily on first read of DossierList and cached from then on.
			dossierlist = null;
			bTraitement = false;
		}
		/// <summary>
		/// Liste des identifiants des fichiers dossiers
		/// </summary>
		public string[] DossierList {
			// Null when no company has TypePlan 4, never an empty array.
			get { GetDossierList(); return dossierlist; }
		}

		/// <summary>
		/// Obtenir le nom de la base des données dossiers en fonction du code dossier
		/// </summary>
		/// <param name="_codedossier">Code du dossier</param>
		/// <returns>Nom de la base de données dossier</returns>
		public string GetDbDossier(string _codedossier) {
			string thenamedb = "";

			using OleDbConnection theconn = TheNewConnection();
			theconn.Open();
			string thesql = "";

			// Classic bases store a data path, client/server bases a database name; any other type
			// skips the query and returns "".
			switch (dbitype) {
				case DataBaseZENSADEX.dbiHfSqlClassic:
					thesql = "SELECT CheminDonnees FROM SOCIETE WHERE (Code = ?)";
					break;
				case DataBaseZENSADEX.dbiHfSqlCltSrvr:
					thesql = "SELECT NomDeLaBase FROM SOCIETE WHERE (Code = ?)";
					break;
			}

			if (thesql != "") {
				OleDbCommand thecomm = new OleDbCommand(thesql, theconn);
				// OleDb binds parameters by position, so the name is only a label; null is sent as
				// an empty code.
				thecomm.Parameters.AddWithValue("@Code", _codedossier ?? "");
				OleDbDataReader thedata = thecomm.ExecuteReader();
				// Only the first matching row is used; an unknown code returns "".
				if (thedata.Read()) {
					thenamedb = thedata.GetString(0);
				}
				thedata.Close();
			}
			theconn.Close();

			return thenamedb;
		}

		/// <summary>Traitement de la liste des données dossiers</summary>
		private void GetDossierList() {
			// Runs the query once; later calls reuse the cached array, even if the data has
			// changed since.
			if (!bTraitement) {
				using OleDbConnection currentconnexion = TheNewConnection();
				currentconnexion.Open();
				OleDbCommand currentsql = new OleDbCommand("SELECT Code FROM SOCIETE WHERE (TypePlan = 4) ORDER BY Code ", currentconnexion);
				OleDbDataReader currentdata = currentsql.ExecuteReader();
				int resize = 0;
				while (currentdata.Read()) {
					resize++;
					if (dossierlist == null) {
						dossierlist = new string[resize];
					} else {
						// Grows the array one slot per row, so loading n rows costs O(n²) copying.
						Array.Resize<string>(ref dossierlist, resize);
					}
					dossierlist[resize - 1] = currentdata.GetString(0);
				}
				currentdata.Close();
				currentconnexion.Close();
			}
			bTraitement = true;
		}

	}
}
