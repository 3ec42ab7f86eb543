namespace FAIAObjects.SqlData {
	using System.Data.OleDb;

	/// <summary>
	/// Classe d'accès aux données de bases ZENSADEX+/ZENSADEX XRP
	/// Elle sert de classe d'interface pour les classes fille
	/// </summary>
	public abstract class CAccessData {
		/// <summary>Le type de la base passée en paramètre: HF Classique ou HF Client/Serveur</summary>
		protected DataBaseZENSADEX dbitype;
		/// <summary>Les informations de connexions aux données passées en paramètre</summary>
		private InfosConnectZENSADEX icidbinfos;
		/// <summary>Initialiser l'accès aux données</summary>
		protected CAccessData(DataBaseZENSADEX _dbitype, InfosConnectZENSADEX _icidbinfos) {
			// The type chooses both the connection string template and, in derived classes, the
			// SQL dialect.
			dbitype = _dbitype;
			icidbinfos = _icidbinfos;
		}
		/// <summary>Créer une nouvelle connexion valide HF en fonction du type de base et des paramètres de connexion passés</summary>
		protected OleDbConnection TheNewConnection() {
			string theprovider;

			// Two switches must stay in step: the number of {n} placeholders in each template
			// matches the arguments formatted below.
			switch (dbitype) {
				case DataBaseZENSADEX.dbiHfSqlClassic:
					theprovider = "Provider=PCSoft.HFSQL;Data Source={0};Initial Catalog={1};Extended Properties=Language=ISO-8859-1";
					break;
				case DataBaseZENSADEX.dbiHfSqlCltSrvr:
					theprovider = "Provider=PCSoft.HFSQL;Data Source={0}:{1};User ID={2};Password={3};Initial Catalog={4}";
					break;
				default:
					// An unknown type gives an empty connection string, which fails only when Open
					// is called.
					theprovider = "";
					break;
			}

			string thesource;

			switch (dbitype) {
				case DataBaseZENSADEX.dbiHfSqlClassic:
					thesource = string.Format(theprovider, icidbinfos.LeFichAnaWDD, icidbinfos.ChemnDossier);
					break;
				case DataBaseZENSADEX.dbiHfSqlCltSrvr:
					thesource = string.Format(theprovider, icidbinfos.NomServeurBD, icidbinfos.NumeroPortBD, icidbinfos.LoginSurLaBD, icidbinfos.PasseSurLaBD, icidbinfos.NomBDDossier);
					break;
				default:
					thesource = "";
					break;
			}

			// The connection is returned unopened; the caller owns it and must open and close it.
			return new OleDbConnection(thesource);
		}
	}
}
