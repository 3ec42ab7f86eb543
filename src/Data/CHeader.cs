/*
 * Builds and writes the "Header" XML element of the audit file. FAIABuildXMLElement must run
 * first. It creates a CAccessHeader from the audit file's database settings, loads the company
 * block, fills a nested selection-criteria object and copies the header texts. It checks
 * IsCancelled between steps and advances the progress gauge. FAIACreateXMLElement then writes the
 * fixed and loaded values in a set order, delegating the "Company" and "SelectionCriteria"
 * sub-elements. CCompanyHeader, declared here too, writes the company's registration, addresses,
 * contacts, tax registrations and bank accounts. It fills some empty values with "n/a".
 */
using System;
using FAIAObjects.SqlData;
using FAIAObjects.Common;

namespace FAIAObjects.Data
{    
    internal class CHeader
    {
        private CAuditFile auditfile;
        /// <summary>
        /// Stays null until FAIABuildXMLElement loads it; FAIACreateXMLElement calls it without a
        /// check.
        /// </summary>
        private CCompanyHeader companyheader;
        /// <summary>
        /// Created in FAIABuildXMLElement; FAIACreateXMLElement needs it to be set.
        /// </summary>
        private CSelectionCriteria selectcriteria;
      
        private string _taxentity;
        private string _headercomment;
        private string _softwareversion;
        private string _taxaccountingbasis;
        private string _defaultcurrencycode;
        
        #region VARIABLES AUTOMATIQUES
            /// <summary>
            /// A fixed identifier written as the SoftwareID element; it has no setter.
            /// </summary>
            internal string SoftwareID 
            {
                get { return "ZENSADEX-Compta Plus";   }
            }

            internal string HeaderComment
            {
                get { return _headercomment; }
                // Unlike the account setters, this one stores the trimmed text in both branches,
                // so leading and trailing spaces never survive. Values longer than 256 characters
                // are cut to 256.
                set
                {
                    int size = 256;
                    if (value.Trim().Length <= size)
                        _headercomment = value.Trim();
                    else
                        _headercomment = value.Trim().Substring(0, size);
                }
            }

            internal string SoftwareVersion
            {
                get { return _softwareversion; }
                set
                {                
                    // Trimmed in both branches, like HeaderComment, with an 18-character limit.
                    int size = 18;
                    if (value.Trim().Length <= size)
                        _softwareversion = value.Trim();
                    else
                        _softwareversion = value.Trim().Substring(0, size);
                }
            }
            
            /// <summary>
            /// Always returns an empty string, so the AuditFileRegion element is written with no
            /// text.
            /// </summary>
            internal string AuditFileRegion 
            {
                get { return ""; }
            }

            internal string AuditFileVersion 
            {
                get { return "FAIA 2.0"; }
            }

            /// <summary>
            /// Fixed country code written as AuditFileCountry.
            /// </summary>
            internal string AuditFileCountry 
            {
                get { return "LU"; }
            }

            internal string DefaultCurrencyCode
            {
                get { return _defaultcurrencycode; }
                set
                {
                    // Three characters at most. A short value is kept untrimmed, and a longer one
                    // is trimmed and cut to three.
                    int size = 3;
                    if(value.Trim().Length <= size)
                        _defaultcurrencycode = value;
                    else
                        _defaultcurrencycode = value.Trim().Substring(0, size);
                }
            }

            internal string SoftwareCompanyName 
            {
                get { return "Logiciels Exemple SA";  }
            }

            internal DateTime AuditFileDateCreated 
            {
                // Re-read on every access, so the written timestamp is the moment
                // FAIACreateXMLElement reaches this element, not the build time.
                get { return System.DateTime.Now;  }
            }
            #endregion

        #region VARIABLES MANUELLES
        internal string TaxEntity
        {
            get { return _taxentity; }
            set
            {                
                // Untrimmed when it fits within 70 characters; otherwise trimmed and cut, like the
                // account setters.
                int size = 70;
                if (value.Trim().Length <= size)
                    _taxentity = value;
                else
                    _taxentity = value.Trim().Substring(0, size);
            }
        }
        internal string TaxAccountingBasis 
        {
            get { return _taxaccountingbasis; }
            set
            {                
                // Same rule, with an 18-character limit.
                int size = 18;
                if (value.Trim().Length <= size) 
                    _taxaccountingbasis = value;
                else 
                    _taxaccountingbasis = value.Trim().Substring(0, size);
            }
        }
        #endregion
        
         ///
        // CONSTRUCTEUR
        ///
        internal CHeader(CAuditFile _auditfile)
        {
            // Only the audit file is stored here; the company header and selection criteria come
            // later from FAIABuildXMLElement.
            auditfile = _auditfile;
        }

        ///
        // IMPLEMENTATION DES PROPRIETES
        ///
        internal CAuditFile GetAuditFile()
        {
            // CCompanyHeader reaches the writer through this getter, because it holds the CHeader
            // and not the audit file.
            return auditfile;
        }

        ///
        // IMPLEMENTATION DES METHODES
        ///
        internal void FAIABuildXMLElement(int _anneedebut, DateTime _datedebutper, int _anneefinal, DateTime _datefinalper)
        {              
            // The accessor is built from the audit file's database type and data information, and
            // every value below is read from it. The method returns early, leaving the remaining
            // fields unset, whenever IsCancelled becomes true.
            CAccessHeader accessheader = new CAccessHeader(auditfile.DbiTypeOfDb, auditfile.IciInfoOfData);
			if (auditfile.IsCancelled) return;
            
            // Récupération des informations de l'entrepriese
            companyheader = accessheader.GetCompanyHeader(this);
            // Progress Bar
            auditfile.UpdateJauge(1);
            // The first progress step follows the company load; this method advances the gauge
            // three times in total.
            if (auditfile.IsCancelled) return;
        
            // Pramétrage des critéres de sélections
            selectcriteria = new CSelectionCriteria(this);
            // The period codes are fixed at 1 and 12, whatever dates are passed. Both setters
            // reject values of 0 or below.
            selectcriteria.PeriodEnd = 12;
            selectcriteria.PeriodStart= 1;            
            // These empty strings are trimmed by the setters and written as empty DocumentType and
            // CompanyEntity elements.
            selectcriteria.DocumentType = "";
            selectcriteria.CompanyEntity = "";            
            // The year setters throw when a year falls outside 1970 to 2100, so such a year aborts
            // this method with an exception rather than a cancellation.
            selectcriteria.PeriodEndYear = _anneefinal;
            selectcriteria.PeriodStartYear = _anneedebut;
            selectcriteria.SelectionEndDate = _datefinalper;
            selectcriteria.SelectionStartDate = _datedebutper;               
            // Trimmed and capped at 35 characters by the nested setter; a null value from the
            // accessor would throw at Trim().
            selectcriteria.TaxReportingJurisdiction = accessheader.TaxReportingJurisdiction;
            // Progress Bar
            auditfile.UpdateJauge(1);
            if (auditfile.IsCancelled) return;
                                  
            // Récupération des données des autres balises de l'élements Header
            TaxEntity = accessheader.TaxEntity;          
            // Each of these setters calls Trim() on the accessor's value, so a null value from the
            // database throws here.
            HeaderComment = accessheader.HeaderComment;         
            SoftwareVersion = accessheader.SoftwareVersion;          
            TaxAccountingBasis = accessheader.TaxAccountingBasis;           
            DefaultCurrencyCode = accessheader.DefaultCurrencyCode;      
            // Progress Bar
            auditfile.UpdateJauge(1);
        }
        
        /// <summary>
        /// Writes the element from the state prepared by FAIABuildXMLElement. Calling it first
        /// leaves companyheader and selectcriteria null, and the call on companyheader then throws.
        /// </summary>
        internal void FAIACreateXMLElement()
        {        
            // The order of the child elements follows the audit-file layout: the company block
            // sits between SoftwareVersion and DefaultCurrencyCode, and the selection criteria sit
            // before HeaderComment.
            auditfile.FAIAXMLWriteStartElement("Header");
            
            // AuditFileVersion
            auditfile.FAIAXMLWriteElement("AuditFileVersion", AuditFileVersion);           
                                
            // AuditFileCountry
            auditfile.FAIAXMLWriteElement("AuditFileCountry", AuditFileCountry);            
                
            // AuditFileRegion
            auditfile.FAIAXMLWriteElement("AuditFileRegion", AuditFileRegion);           

            // AuditFileDateCreated
            auditfile.FAIAXMLWriteElement("AuditFileDateCreated", AuditFileDateCreated);

            // SoftwareCompanyName
            auditfile.FAIAXMLWriteElement("SoftwareCompanyName", SoftwareCompanyName);

            //SoftwareID
            auditfile.FAIAXMLWriteElement("SoftwareID", SoftwareID);
            
            //SoftwareVersion
            auditfile.FAIAXMLWriteElement("SoftwareVersion", SoftwareVersion);
                                     
            // COMPANY HEADER
            companyheader.FAIACreateXMLElement();
            
            //DefaultCurrencyCode
            auditfile.FAIAXMLWriteElement("DefaultCurrencyCode", DefaultCurrencyCode);
            
            // SELECTION CRITERIA
            selectcriteria.FAIACreateXMLElement();

            //HeaderComment
            auditfile.FAIAXMLWriteElement("HeaderComment", HeaderComment);
           
            //TaxAccountingBasis
            auditfile.FAIAXMLWriteElement("TaxAccountingBasis", TaxAccountingBasis);
          
            //TaxEntity
            auditfile.FAIAXMLWriteElement("TaxEntity", TaxEntity);

            // This closes "Header". The progress step that follows is the fourth for the header,
            // after the three taken while building.
            auditfile.FAIAXMLWriteEndElement();           
            // CLOTURE DE LA BALISE HEADER
            // Progress Bar
            auditfile.UpdateJauge(1);
        }
        
        ///
        // CLASSE INTERNE QUI GERE LA BALISE SELECTIONCRITERIA
        ///
        private class CSelectionCriteria 
        {
            /// <summary>
            /// The enclosing CHeader gives access to its private auditfile field, which every write
            /// in FAIACreateXMLElement uses.
            /// </summary>
            private CHeader header;

            private string _taxereporting;
            private string _companyentity;
            private int _periodstart;
            private int _periodstartyear;
            private int _periodend;
            private int _periodendyear;
            private string _documenttype;
            private DateTime _selectionenddate;
            private DateTime _selectionstartdate;
            /// <summary>
            /// Sized to one slot in the constructor; FAIACreateXMLElement writes one OtherCriteria
            /// element per slot.
            /// </summary>
            private string[] _tableothercriteria;
            
            internal string TaxReportingJurisdiction
            {
                get{return _taxereporting;}
                set{
                    int size = 35;
                    // Unlike the account setters, both branches store the trimmed text; for
                    // example, "  LU  " is stored as "LU".
                    if(value.Trim().Length <= size)
                        _taxereporting = value.Trim();
                    else
                        _taxereporting = value.Trim().Substring(0, size);
                }
            }
           
            internal string CompanyEntity 
            {
                get{return _companyentity;}
                set{
                    // Trimmed in both branches, capped at 70 characters.
                    int size = 70;
                    if(value.Trim().Length <= size)
                        _companyentity = value.Trim();
                    else
                        _companyentity = value.Trim().Substring(0, size);
                }

            }
           
            internal DateTime SelectionStartDate 
            {
                get{return _selectionstartdate;}
                set{ _selectionstartdate = value;}
            }
           
            internal DateTime SelectionEndDate
            {
                get{return _selectionenddate;}
                set{ _selectionenddate = value;}
            }

            internal int PeriodStart 
            {
                get {return _periodstart;}
                set
                {
                    // A zero or negative period code throws an exception with a French message;
                    // valid values are stored unchanged.
                    if (value <= 0) 
			            throw new Exception("Le code de période de début doit être supérieure à 0!!!");						
					_periodstart = value; 
                }
            }
            
            internal int PeriodStartYear 
            {
                get{return _periodstartyear;}
                set
                {
                    // The year must lie between 1970 and 2100, both ends included. For example,
                    // 2100 passes and 1969 throws.
                    if (value < 1970 || value > 2100)
						throw new Exception("L'année de début doit être comprise entre 1970 et 2100!!!");						
                    _periodstartyear = value;
                }
            }
            
            internal int PeriodEnd 
            {
                get{return _periodend;}
                set
                {
                    // Same rule as PeriodStart: the value must be greater than 0.
                    if (value <= 0) 
						throw new Exception("Le code de période de fin doit être supérieure à 0!!!");						
					_periodend = value; 
                }                            
            }
            
            internal  int PeriodEndYear
            {
                get{return _periodendyear;}
                set
                {
                    // Same inclusive range, 1970 to 2100, as PeriodStartYear.
                    if (value < 1970 || value > 2100)
						throw new Exception("L'année de fin doit être comprise entre 1970 et 2100!!!");												
					_periodendyear = value;
                }
            }
            
            internal string DocumentType
            {
                get{return _documenttype;}
                set
                {
                    // Trimmed in both branches, capped at 256 characters.
                    int size = 256;
                    if(value.Trim().Length <= size)
                        _documenttype = value.Trim();
                    else
                        _documenttype = value.Trim().Substring(0, size);
                }
            }

            ///
            // CONSTRUCTEUR
            ///
            internal CSelectionCriteria(CHeader _header)
            {
                header = _header;
                // One slot means the loop in FAIACreateXMLElement writes exactly one OtherCriteria
                // element, from whatever that slot holds.
                _tableothercriteria = new String[1]; 
            }
                       
            internal void FAIACreateXMLElement()
            {            
                // PeriodStart, PeriodEnd and the two year fields are not written here; only the
                // dates, texts and other criteria appear.
                header.auditfile.FAIAXMLWriteStartElement("SelectionCriteria");
                //TaxReportingJurisdiction
                header.auditfile.FAIAXMLWriteElement("TaxReportingJurisdiction", TaxReportingJurisdiction);
                
                //CompanyEntity
                header.auditfile.FAIAXMLWriteElement("CompanyEntity", CompanyEntity);
                
                //SelectionStartDate
                header.auditfile.FAIAXMLWriteElement("SelectionStartDate", SelectionStartDate);
                
                //SelectionEndDate
                header.auditfile.FAIAXMLWriteElement("SelectionEndDate", SelectionEndDate);
                
                //DocumentType
                header.auditfile.FAIAXMLWriteElement("DocumentType", DocumentType);
                
                //OtherCriteria
                for (int i = 0; i < _tableothercriteria.Length; i++)
                {                  
                    // One element per array slot, written in index order.
                    header.auditfile.FAIAXMLWriteElement("OtherCriteria", _tableothercriteria[i]);
                }          
                header.auditfile.FAIAXMLWriteEndElement();              
            }       
        }
    }
    
    ///
    // CLASSE QUI GERE LA BALISE COMPANY
    ///
    internal class CCompanyHeader : CCompany
    {
        /// <summary>
        /// Writes go through header.GetAuditFile(), so the CHeader must hold its audit file before
        /// this element is written.
        /// </summary>
        private CHeader header;
        
        ///
        // CONSTRUCTEUR
        ///
        internal  CCompanyHeader (CHeader _header)
        {
            header = _header;
        }
        
        internal void FAIACreateXMLElement()
        {
            // The lists used below come from the CCompany base class.
            header.GetAuditFile().FAIAXMLWriteStartElement("Company");

            header.GetAuditFile().FAIAXMLWriteElement("RegistrationNumber", RegistrationNumber);
            header.GetAuditFile().FAIAXMLWriteElement("Name", Name);

            #region ADRESSES SOCIETE
            // Each Address object is handed whole to an overload of FAIAXMLWriteElement, which
            // writes its content.
            foreach (Address add in addresslist)
            {
                header.GetAuditFile().FAIAXMLWriteElement("Address", add);
            }            
            #endregion

            #region CONTACT SOCIETE            
            // Each contact produces a Contact element with a nested ContactPerson element,
            // followed by the communication fields.
            foreach (Contacts cnt in contactlist)
            {
				header.GetAuditFile().FAIAXMLWriteStartElement("Contact");				
				header.GetAuditFile().FAIAXMLWriteStartElement("ContactPerson");
				header.GetAuditFile().FAIAXMLWriteElement("Title", cnt.Person.Title);
    
                // A null or blank first name is written as "n/a" instead of being left empty.
                // LastName and Telephone below follow the same rule.
                if(((cnt.Person.FirstName != null) && (cnt.Person.FirstName.Trim() != "")))
                    header.GetAuditFile().FAIAXMLWriteElement("FirstName", cnt.Person.FirstName);   
                else
                    header.GetAuditFile().FAIAXMLWriteElement("FirstName", "n/a");   
                        
				header.GetAuditFile().FAIAXMLWriteElement("Initials", cnt.Person.Initials);
                header.GetAuditFile().FAIAXMLWriteElement("LastNamePrefix", cnt.Person.LastNamePrefix);
        
                if(((cnt.Person.LastName != null) && (cnt.Person.LastName.Trim() != "")))
                    header.GetAuditFile().FAIAXMLWriteElement("LastName", cnt.Person.LastName);
                else
                    header.GetAuditFile().FAIAXMLWriteElement("LastName", "n/a");
                     
				header.GetAuditFile().FAIAXMLWriteElement("BirthName", cnt.Person.BirthName);
				header.GetAuditFile().FAIAXMLWriteElement("Salutation", cnt.Person.Salutation);
				header.GetAuditFile().FAIAXMLWriteElement("OtherTitles", cnt.Person.OtherTitles);
				// This closes ContactPerson; the end element after Website closes Contact.
				header.GetAuditFile().FAIAXMLWriteEndElement();
				
				if(cnt.Telephone == null || cnt.Telephone.Trim() == "") 
                    header.GetAuditFile().FAIAXMLWriteElement("Telephone", "n/a");
                else
                    header.GetAuditFile().FAIAXMLWriteElement("Telephone", cnt.Telephone);

				header.GetAuditFile().FAIAXMLWriteElement("Fax", cnt.Fax);
				header.GetAuditFile().FAIAXMLWriteElement("Email", cnt.Email);
				header.GetAuditFile().FAIAXMLWriteElement("Website", cnt.Website);
				header.GetAuditFile().FAIAXMLWriteEndElement();
			}
			#endregion

			#region TAXREGISTRATION
		    foreach (TaxesRegistration txes in taxregistlist)
            {				
                header.GetAuditFile().FAIAXMLWriteStartElement("TaxRegistration");
                
                // A null or blank registration number becomes "n/a"; the other tax fields are
                // written as stored.
                if(txes.TaxRegistrationNumber == null || txes.TaxRegistrationNumber.Trim() == "") 
                    header.GetAuditFile().FAIAXMLWriteElement("TaxRegistrationNumber", "n/a");
                else   
                    header.GetAuditFile().FAIAXMLWriteElement("TaxRegistrationNumber", txes.TaxRegistrationNumber);
                                      
                header.GetAuditFile().FAIAXMLWriteElement("TaxType", txes.TaxType);
                header.GetAuditFile().FAIAXMLWriteElement("TaxNumber", txes.TaxNumber);
                header.GetAuditFile().FAIAXMLWriteElement("TaxAuthority", txes.TaxAuthority);
                header.GetAuditFile().FAIAXMLWriteElement("TaxVerificationDate", txes.TaxVerificationDate);
                header.GetAuditFile().FAIAXMLWriteEndElement();
            }
            #endregion
                        
            #region COMPTE BANCAIRE
            foreach(BankAccount bk in bankaccountlist)
			{		  
                // Bank accounts with a null or blank IBAN are skipped entirely, so no empty
                // BankAccount element is written.
                if(((bk.IBANNumber != null) && (bk.IBANNumber.Trim() != ""))) 
                {
                    header.GetAuditFile().FAIAXMLWriteStartElement("BankAccount");
                    header.GetAuditFile().FAIAXMLWriteElement("IBANNumber", bk.IBANNumber);
                    header.GetAuditFile().FAIAXMLWriteEndElement();
                }
			}		    
            #endregion
            
			// This closes the "Company" element opened at the start of the method.
			header.GetAuditFile().FAIAXMLWriteEndElement();
        }    
    }
}
