/*
 * Holds a company's registration number and name, each trimmed and cut to a fixed length when
 * assigned, together with address, contact, bank account and tax registration arrays that arrive
 * in one SetData call.
 */
using System;

namespace FAIAObjects.Common
{
    /// <summary>
    /// Structure définissant la société
    /// </summary>
    class CCompany
    {
        #region Données internes

        /// <summary>
        /// These four arrays stay null until SetData is called.
        /// </summary>
        protected Address[] addresslist;
        protected Contacts[] contactlist;
        protected BankAccount[] bankaccountlist;
        protected TaxesRegistration[] taxregistlist;

        private string _registernumm;
        private string _registername;
        #endregion

        #region Accesseurs


        #region Accesseurs de base de l'objet

        /// <summary>
        /// Numéro d'enregistrement de la société
        ///  /// Utilisation pour le SAF-T
        ///  --------------------------
        ///  0..1
        /// </summary>
        internal string RegistrationNumber
        {
            get { return (this._registernumm); }
            set
            {
                // The value is trimmed, then cut to 35 characters if longer; a null value throws
                // at Trim.
                const int c_calnom = 35;
                if (value.Trim().Length <= c_calnom)
                    this._registernumm = value.Trim();
                else
                    this._registernumm = value.Trim().Substring(0, c_calnom);
            }
        }
        /// <summary>
        /// nom de la société
        ///  /// Utilisation pour le SAF-T
        ///  --------------------------
        ///  1
        /// </summary>
        internal string Name
        {
            get { return (this._registername); }
            set
            {
                // Same rule with a 70-character limit, so a name that is 80 characters long after
                // trimming keeps only its first 70.
                const int c_calnom = 70;
                if (value.Trim().Length <= c_calnom)
                    this._registername = value.Trim();
                else
                    this._registername = value.Trim().Substring(0, c_calnom);
            }
        }
        #endregion
        #endregion

        #region Constructeur

        internal CCompany() { }
        #endregion

        #region Méthodes internes
        /// <summary>
        /// Stores the caller's array references as given, without copying, so later changes to
        /// those arrays show here; passing null empties a list.
        /// </summary>
        internal void SetData(Address[] _adresses, Contacts[] _contacts, TaxesRegistration[] _taxesregistration,
                              BankAccount[] _bankaccounts)
        {
            addresslist = _adresses;
            contactlist = _contacts;
            bankaccountlist = _bankaccounts;
            taxregistlist = _taxesregistration;
        }
        #endregion

    }
}
