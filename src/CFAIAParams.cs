namespace FAIAObjects {
	using System;
	using SqlData;

	/// <summary>
	/// Paramètres d'interrogation pour la génération du fichier FAIA
	/// </summary>
	public class CFAIAParams {
		//Propriétés variables internes
		private int exercice;
		/// <summary>
		/// Immutable parameter holder filled once by the constructor and read by the worker thread.
		/// </summary>
		private bool isconsolidate;
		private string xmlfilenamedest;
		private string xmlfilenametemp;
		//Propriétés stables internes ou issues d'un objet
		private DataBaseZENSADEX dbitypeofdb;
		/// <summary>
		/// Connection details passed on to the data access classes.
		/// </summary>
		private InfosConnectZENSADEX iciinfosofdata;
		//Propriétés issues d'un objet
		private CAccessPeriodeItem apidatedebut;
		/// <summary>
		/// Period bounds; only their civil dates are exposed.
		/// </summary>
		private CAccessPeriodeItem apidatefinal;

		//Propriétés internes
		internal int Exercice { get { return exercice; } }
		/// <summary>
		/// The civil bound is used for the query, not the real one, so the period follows calendar
		/// years.
		/// </summary>
		internal DateTime DateDebut { get { return apidatedebut.DateValeurCivl; } }
		internal DateTime DateFinal { get { return apidatefinal.DateValeurCivl; } }
		internal bool IsConsolidate { get { return isconsolidate; } }
		internal DataBaseZENSADEX DbiTypeOfDb { get { return dbitypeofdb; } }
		internal InfosConnectZENSADEX IciInfoOfData { get { return iciinfosofdata; } }
		internal string XMLFileNameDest { get { return xmlfilenamedest; } }
		/// <summary>
		/// May equal XMLFileNameDest, ignoring case and spaces; the worker then skips the copy and
		/// keeps this file.
		/// </summary>
		internal string XMLFileNameTemp { get { return xmlfilenametemp; } }

		/// <summary>
		/// Initialiser les paramètres pour la génération du fichier FAIA
		/// </summary>
		public CFAIAParams(CAccessPeriodeItem _apidatedebut,
												CAccessPeriodeItem _apidatefinal,
												int _exercice,
												DataBaseZENSADEX _dbitypeofdb,
												InfosConnectZENSADEX _iciinfosofdata,
												string _xmlfilenamedest,
												string _xmlfilenametemp,
		                        bool _isconsolidate) {

			// No argument is checked; null period items only fail later, when DateDebut or
			// DateFinal is read.
			exercice = _exercice;
			dbitypeofdb = _dbitypeofdb;
			apidatedebut = _apidatedebut;
			apidatefinal = _apidatefinal;
			isconsolidate = _isconsolidate;
			iciinfosofdata = _iciinfosofdata;
			xmlfilenamedest = _xmlfilenamedest;
			xmlfilenametemp = _xmlfilenametemp;
		}
	}
}
