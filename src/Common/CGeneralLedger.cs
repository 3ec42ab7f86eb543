using System;


namespace FAIAObjects.Common
{
    /// <summary>
    /// Structure définissant les montants véhiculés dans le SAF-T
    /// </summary>
    struct AmountStruct
    {
        /// <summary>
        /// Amounts are doubles while the exchange rate is a decimal, so sums of Amount can carry
        /// floating-point rounding.
        /// </summary>
        private double _amount;
        private string _currencycode;
        private double _currencyamount;
        private decimal _exchangerate;

        #region Accesseurs

        #region Accesseurs de base de l'objet

        /// <summary>
        /// Montant
        /// Utilisation pour le SAF-T
        /// --------------------------
        /// obligatoire
        /// </summary>
        internal double Amount
        {
            get { return (this._amount); }
            set { this._amount = value; }
        }

        /// <summary>
        /// Ccode Devise 
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        ///  0..1
        /// </summary>
        internal string CurrencyCode
        {
            get { return (this._currencycode); }
            set
            {
                // A value that fits after trimming is stored as given, untrimmed, so " EUR " stays
                // five characters. Only a value longer than 3 after trimming is trimmed and cut.
                // Null throws.
                const int c_curc = 3;
                if (value.Trim().Length <= c_curc)
                    this._currencycode = value;
                else
                    this._currencycode = value.Trim().Substring(0, c_curc);
            }
        }
        /// <summary>
        /// Montant dans la devise de base
        /// Utilisation pour le SAF-T
        /// --------------------------
        /// obligatoire si Currency_Code est utilisé
        /// </summary>
        internal double CurrencyAmount
        {
            get { return (this._currencyamount); }
            set { this._currencyamount = value; }
        }

        /// <summary>
        /// Cours de la devise
        /// Utilisation pour le SAF-T
        /// --------------------------
        /// 0..1
        /// </summary>
        internal decimal ExchangeRate
        {
            get { return (this._exchangerate); }
            set { this._exchangerate = value; }
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Structure définissant les infos de Taxe
    /// </summary>
    struct TaxesInformation
    {
        #region Données internes


        /// <summary>
        /// Being a struct with only private defaults, an unset string field stays null until its
        /// setter runs, so callers assign "" explicitly.
        /// </summary>
        private string _taxtype;
        private string _taxcode;
        private decimal _taxpercentage;
        private double _taxbase;
        private string _taxbasedescription;
        private string _taxexemptionreason;
        private string _taxdeclarationperiod;
        internal AmountStruct TaxAmount;

        #endregion
        #region Accesseurs

        #region Accesseurs de base de l'objet

        /// <summary>
        /// Type de TVA
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        ///  1
        /// </summary>
        internal string TaxType
        {
            get { return (this._taxtype); }
            set
            {
                // Like the other string setters in these structs, a fitting value is kept
                // untrimmed and a longer one is trimmed and cut to 9 characters. This is why
                // TaxType built from two byte values, such as "1" and "2" giving "12", always
                // fits.
                const int c_tvat = 9;
                if (value.Trim().Length <= c_tvat)
                    this._taxtype = value;
                else
                    this._taxtype = value.Trim().Substring(0, c_tvat);
            }
        }
        /// <summary>
        /// Code de la TVA 
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        ///  1
        /// </summary>
        internal string TaxCode
        {
            get { return (this._taxcode); }
            set
            {
                const int c_tvac = 9;
                if (value.Trim().Length <= c_tvac)
                    this._taxcode = value;
                else
                    this._taxcode = value.Trim().Substring(0, c_tvac);
            }
        }
        /// <summary>
        /// Pourcentage de la TVA 
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        ///0..1
        /// </summary>
        internal decimal TaxPercentage
        {
            get { return (this._taxpercentage); }
            set { this._taxpercentage = value; }
        }

        /// <summary>
        /// Base de TVA 
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        ///0..1
        /// </summary>
        internal double TaxBase
        {
            get { return (this._taxbase); }
            set { this._taxbase = value; }
        }
        /// <summary>
        /// Description de la base de TVA 
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        ///0..1
        /// </summary>
        internal string TaxBaseDescription
        {
            get { return (this._taxbasedescription); }
            set
            {
                // The limit is 70 characters once trimmed. The exemption reason and the
                // declaration period use the same rule.
                const int c_ex = 70;
                if (value.Trim().Length <= c_ex)
                    this._taxbasedescription = value;
                else
                    this._taxbasedescription = value.Trim().Substring(0, c_ex);
            }
        }
        /// <summary>
        /// Description de la raison de l'exemption de la TVA
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        ///0..1
        /// </summary>
        internal string TaxExemptionReason
        {
            get { return (this._taxexemptionreason); }
            set
            {
                const int c_ex = 70;
                if (value.Trim().Length <= c_ex)
                    this._taxexemptionreason = value;
                else
                    this._taxexemptionreason = value.Trim().Substring(0, c_ex);
            }
        }
        /// <summary>
        /// Description de la periode de declaration de la TVA
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        ///0..1
        /// </summary>
        internal string TaxDeclarationPeriod
        {
            get { return (this._taxdeclarationperiod); }
            set
            {
                const int c_tbd = 70;
                if (value.Trim().Length <= c_tbd)
                    this._taxdeclarationperiod = value;
                else
                    this._taxdeclarationperiod = value.Trim().Substring(0, c_tbd);
            }
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Structure définissant les infos d'analyse
    /// </summary>
    struct AnalysisStruct
    {
        #region Données internes


        private string _analysistype;
        private string _analysisid;
        internal AmountStruct AnalysisAmount;
        #endregion
        #region Accesseurs

        #region Accesseurs de base de l'objet

        /// <summary>
        /// Type d'analyse
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        ///  0..1
        /// </summary>
        internal string AnalysisType
        {
            get { return (this._analysistype); }
            set
            {
                // Analysis types are capped at 9 characters, and the loader only ever writes "CC"
                // here.
                const int c_tvat = 9;
                if (value.Trim().Length <= c_tvat)
                    this._analysistype = value;
                else
                    this._analysistype = value.Trim().Substring(0, c_tvat);
            }
        }
        /// <summary>
        /// Identifiant de l'analyse
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        ///  0..1
        /// </summary>
        internal string AnalysisID
        {
            get { return (this._analysisid); }
            set
            {
                // The identifier is cut to 256 characters. It holds the analysis code, optionally
                // joined to its label with " - ".
                const int c_tvac = 256;
                if (value.Trim().Length <= c_tvac)
                    this._analysisid = value;
                else
                    this._analysisid = value.Trim().Substring(0, c_tvac);
            }
        }
        #endregion
        #endregion
    }


    /// <summary>
    /// Structure définissant la ligne de transaction
    /// </summary>
    struct LineTransaction
    {
        #region Données internes

        private string _recordid;
        private string _accountid;
        private DateTime _valuedate;
        private string _sourcedocumentid;
        private string _customerid;
        private string _supplierid;
        private string _description;
        internal AmountStruct DebitAmount;
        internal AmountStruct CreditAmount;
        /// <summary>
        /// This stays null when a line has no cost-centre split, and TaxesInfoList stays null when
        /// it has no VAT detail. Readers must handle null as well as empty arrays.
        /// </summary>
        internal AnalysisStruct[] AnalysisList;
        internal TaxesInformation[] TaxesInfoList;

        #endregion

        #region Accesseurs

        #region Accesseurs de base de l'objet
        /// <summary>
        /// Numéro d'identification unique de la ligne de transaction en relation avec le document source
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        ///  1
        /// </summary>
        internal string RecordID
        {
            get { return (this._recordid); }
            set
            {
                // Record identifiers longer than 18 characters after trimming are cut, so two long
                // identifiers sharing a prefix would collide.
                const int c_recaid = 18;
                if (value.Trim().Length <= c_recaid)
                    this._recordid = value;
                else
                    this._recordid = value.Trim().Substring(0, c_recaid);
            }
        }

        /// <summary>
        /// Numéro de compte de GL
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        ///  1
        /// </summary>
        internal string AccountID
        {
            get { return (this._accountid); }
            set
            {
                // The account identifier is capped at 70 characters.
                const int c_maiguid = 70;
                if (value.Trim().Length <= c_maiguid)
                    this._accountid = value;
                else
                    this._accountid = value.Trim().Substring(0, c_maiguid);
            }
        }
        /// <summary>
        ///  Date de valeur
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        /// 0..1
        /// </summary>
        internal DateTime ValueDate
        {
            get { return (this._valuedate); }
            set { this._valuedate = value; }
        }

        /// <summary>
        ///  Numéro du document source
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        /// 0..1
        /// </summary>
        internal string SourceDocumentID
        {
            get { return (this._sourcedocumentid); }
            set
            {
                const int c_idsc = 35;
                if (value.Trim().Length <= c_idsc)
                    this._sourcedocumentid = value;
                else
                    this._sourcedocumentid = value.Trim().Substring(0, c_idsc);
            }
        }
        /// <summary>
        ///  Numéro du client
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        /// obligatoire si la contrepartie est un client
        /// </summary>
        internal string CustomerID
        {
            get { return (this._customerid); }
            set
            {
                const int c_inid = 35;
                if (value.Trim().Length <= c_inid)
                    this._customerid = value;
                else
                    this._customerid = value.Trim().Substring(0, c_inid);
            }
        }
        /// <summary>
        ///  Numéro du fournisseur
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        /// obligatoire si la contrepartie est un fournisseur
        /// </summary>
        internal string SupplierID
        {
            get { return (this._supplierid); }
            set
            {
                const int c_acid = 35;
                if (value.Trim().Length <= c_acid)
                    this._supplierid = value;
                else
                    this._supplierid = value.Trim().Substring(0, c_acid);
            }
        }

        /// <summary>
        ///  Description de la ligne de transaction
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        /// 0..1
        /// </summary>
        internal string Description
        {
            get { return (this._description); }
            set
            {
                // Descriptions are capped at 256 characters. The loader replaces a blank
                // description with "EMPTY" before setting it.
                const int c_idt = 256;
                if (value.Trim().Length <= c_idt)
                    this._description = value;
                else
                    this._description = value.Trim().Substring(0, c_idt);
            }
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Structure définissant les paramètres d'une écriture
    /// </summary>
    struct Transaction
    {
        #region Données internes


        private string _transactionid;
        private int _period;
        private int _periodyear;
        private DateTime _transactiondate;
        private string _sourceid;
        private string _transactiontype;
        private string _description;
        private string _batchid;
        private DateTime _systementrydate;
        private DateTime _glpostingdate;
        private string _customerid;
        private string _supplierid;
        private string _systemid;

        /// <summary>
        /// This stays null when every line of the entry was filtered out or the entry has no lines.
        /// </summary>
        internal LineTransaction[] LineTransactList;
        #endregion
        #region Accesseurs

        #region Accesseurs de base de l'objet

        /// <summary>
        /// Numéro de la transaction GL
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        ///  1
        /// </summary>
        internal string TransactionID
        {
            get { return (this._transactionid); }
            set
            {
                const int c_transactionID = 70;
                if (value.Trim().Length <= c_transactionID)
                    this._transactionid = value;
                else
                    this._transactionid = value.Trim().Substring(0, c_transactionID);
            }
        }

        /// <summary>
        ///  Periode de l'écriture comptable
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        /// 1
        /// </summary>
        internal int Period
        {
            get { return (this._period); }
            set
            {
                // Zero and negative periods throw. Because the struct starts at 0, Period must be
                // set before it is read as valid.
                if (value <= 0)
                    throw (new Exception("Le code de période doit être supérieure à 0!!!"));

                this._period = value;
            }
        }
        /// <summary>
        ///  Année de l'écriture comptable
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        /// 1
        /// </summary>
        internal int PeriodYear
        {
            get { return (this._periodyear); }
            set
            {
                // The year must lie between 1970 and 2100 inclusive. A database row outside that
                // range makes the loader throw and abort the whole export.
                if (value < 1970 || value > 2100)
                    throw (new Exception("L'année doit être comprise entre 1970 et 2100!!!"));

                this._periodyear = value;
            }
        }

        /// <summary>
        ///  Date de l'écriture comptable
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        /// 1
        /// </summary>
        internal DateTime TransactionDate
        {
            get { return (this._transactiondate); }
            set { this._transactiondate = value; }
        }

        /// <summary>
        ///  Numéro de la source associé à l'écriture comptable
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        /// 1
        /// </summary>
        internal string SourceID
        {
            get { return (this._sourceid); }
            set
            {
                const int c_sourceID = 35;
                if (value.Trim().Length <= c_sourceID)
                    this._sourceid = value;
                else
                    this._sourceid = value.Trim().Substring(0, c_sourceID);
            }
        }

        /// <summary>
        ///  Type de l'écriture
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        /// 0..1
        /// </summary>
        internal string TransactionType
        {
            get { return (this._transactiontype); }
            set
            {
                const int c_type = 18;
                if (value.Trim().Length <= c_type)
                    this._transactiontype = value;
                else
                    this._transactiontype = value.Trim().Substring(0, c_type);
            }
        }


        /// <summary>
        /// Description de l'écriture
        /// Utilisation pour le SAF-T
        /// --------------------------
        /// 0..1
        /// </summary>
        internal string Description
        {
            get { return (this._description); }
            set
            {
                const int c_desc = 256;
                // The description is capped at 256 characters, and a fitting value is kept
                // untrimmed.
                if (value.Trim().Length <= c_desc) this._description = value;
                else this._description = value.Trim().Substring(0, c_desc);
            }
        }
        /// <summary>
        /// Numéro du batch associé à l'écriture
        /// Utilisation pour le SAF-T
        /// --------------------------
        /// 0..1
        /// </summary>
        internal string BatchID
        {
            get { return (this._batchid); }
            set
            {
                const int c_batchID = 35;
                if (value.Trim().Length <= c_batchID)
                    this._batchid = value;
                else
                    this._batchid = value.Trim().Substring(0, c_batchID);
            }
        }

        /// <summary>
        /// Date de l'écriture dans le système comptable
        /// Utilisation pour le SAF-T
        /// --------------------------
        /// 1
        /// </summary>
        internal DateTime SystemEntryDate
        {
            get { return (this._systementrydate); }
            set { this._systementrydate = value; }
        }

        /// <summary>
        /// Date de l'écriture dans le GL
        /// Utilisation pour le SAF-T
        /// --------------------------
        /// 1
        /// </summary>
        internal DateTime GLPostingDate
        {
            get { return (this._glpostingdate); }
            set { this._glpostingdate = value; }
        }

        /// <summary>
        ///  Numéro du client
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        /// obligatoire si la contrepartie est un client
        /// </summary>
        internal string CustomerID
        {
            get { return (this._customerid); }
            set
            {
                const int c_inid = 35;
                if (value.Trim().Length <= c_inid)
                    this._customerid = value;
                else
                    this._customerid = value.Trim().Substring(0, c_inid);
            }
        }
        /// <summary>
        ///  Numéro du fournisseur
        ///  Utilisation pour le SAF-T
        ///  --------------------------
        /// obligatoire si la contrepartie est un fournisseur
        /// </summary>
        internal string SupplierID
        {
            get { return (this._supplierid); }
            set
            {
                const int c_acid = 35;
                if (value.Trim().Length <= c_acid)
                    this._supplierid = value;
                else
                    this._supplierid = value.Trim().Substring(0, c_acid);
            }
        }
        /// <summary>
        /// Numéro du système comptable
        /// Utilisation pour le SAF-T
        /// --------------------------
        /// 0..1
        /// </summary>
        internal string SystemID
        {
            get { return (this._systemid); }
            set
            {
                const int c_systemID = 18;
                if (value.Trim().Length <= c_systemID)
                    this._systemid = value;
                else
                    this._systemid = value.Trim().Substring(0, c_systemID);
            }
        }
        #endregion
        #endregion
    }
}
