/*
 * Represents one customer or supplier and writes it as a "Customer" or "Supplier" XML element
 * through the audit file of the owning CMasterFiles. The CCompany base supplies the registration
 * number, name and the address, contact, tax-registration and bank-account lists. The tiers type
 * passed to the constructor selects the element name and the name of the ID element.
 * FAIACreateXMLElement writes the shared company fields first, then the tiers ID, self-billing
 * indicator and account, then the net opening and closing balances. It calls CancelWorkAction
 * after each list item and returns early once IsCancelled is set.
 */
using System;
using FAIAObjects.Common;
using FAIAObjects.SqlData;

namespace FAIAObjects.Data
{
    internal class CTiers : CCompany
    {
        ///
        // ATTRIBUTS
        ///
        private CMasterFiles masterfiles;
        /// <summary>
        /// Fixed at construction; FAIACreateXMLElement throws for any value other than client or
        /// supplier.
        /// </summary>
        private FAIATiersType faiatypetiers;
    
        private string _tiersid;
        private string _selfbillingindicator;
        private string _accountid;
        private double _openingdebitbalance;
        private double _openingcreditbalance;
        private double _closingdebitbalance;
        private double _closingcreditbalance;
																	   
        
        ///
        // ACCESSEURS ET MUTATEURS
        ///
        #region VARIABLES MANUELLES
        
        internal string TiersID
        {
            get { return _tiersid; }
            set
            {
                // Kept untrimmed when the trimmed length is 35 or less; otherwise trimmed and cut
                // to 35 characters. A null value throws at Trim().
                int size = 35;
                if(value.Trim().Length <= size)
                    _tiersid = value;
                else
                    _tiersid = value.Trim().Substring(0, size);
            }
        }

        internal string SelfBillingIndicator
        {
            get{return _selfbillingindicator;}
            set
            {
                // Same rule, capped at 9 characters.
                int size = 9;
                if(value.Trim().Length <= size)
                    _selfbillingindicator = value;
                else
                    _selfbillingindicator = value.Trim().Substring(0, size);
            }
        }
        internal string  AccountID
        {
            get { return _accountid; }
            set
            {
                // Same rule, capped at 70 characters.
                int size = 70;
                if(value.Trim().Length <= size)
                    _accountid = value;
                else
                    _accountid = value.Trim().Substring(0, size);
            }
        }
        
        internal double OpeningDebitBalance 
        {
                get { return _openingdebitbalance; }
                set { _openingdebitbalance = value; }
        }
        
        internal double OpeningCreditBalance 
        {
                get { return _openingcreditbalance; }
                set { _openingcreditbalance = value; }
        }
        
        internal double ClosingDebitBalance 
        {
                get { return _closingdebitbalance; }
                set { _closingdebitbalance = value; }
        }
        
        internal double ClosingCreditBalance 
        {
                get { return _closingcreditbalance; }
                set { _closingcreditbalance = value; }
        }
    
        #endregion
        
        ///
        // CONSTRUCTEUR
        ///
        internal CTiers(CMasterFiles _masterfiles, FAIATiersType _faiatypetiers)
        {
            // Both fields are needed before writing: the master files give the audit file, and the
            // type picks the tags.
            masterfiles = _masterfiles;
            faiatypetiers = _faiatypetiers;
        }

        ///
        // IMPLEMENTATION DES METHODES
        ///
        internal void FAIACreateXMLElement()
        {			
			string tagtiersid = "";
            // A client opens "Customer" and names its ID element CustomerID; a supplier opens
            // "Supplier" with SupplierID. The chosen name is reused when the ID is written near
            // the end.
            switch (faiatypetiers)
            {
                case FAIATiersType.ttClient :
               	    tagtiersid = "CustomerID";
                    masterfiles.GetAuditFile().FAIAXMLWriteStartElement("Customer");
                    break;
                case FAIATiersType.ttFournisseur :
                    tagtiersid = "SupplierID";
                    masterfiles.GetAuditFile().FAIAXMLWriteStartElement("Supplier");
                    break;
                default:
                    // An undefined type throws before any element has been opened.
                    throw new Exception("Le type de tiers n'a pas été défini!!!");
            }
            masterfiles.GetAuditFile().FAIAXMLWriteElement("RegistrationNumber", RegistrationNumber);
			masterfiles.GetAuditFile().FAIAXMLWriteElement("Name", Name);
			//Adresse
			foreach (Address add in addresslist)
			{
				// Each Address object goes to the overload of FAIAXMLWriteElement that takes an
				// address. A cancel returns with the Customer or Supplier element still open.
				masterfiles.GetAuditFile().FAIAXMLWriteElement("Address", add);
                masterfiles.GetAuditFile().CancelWorkAction();
			    if (masterfiles.GetAuditFile().IsCancelled) return;
			}
			
			//Contact
			foreach (Contacts cnt in contactlist)
    		{
				// Unlike CCompanyHeader, blank names and telephone numbers are written as stored,
				// with no "n/a" replacement.
				masterfiles.GetAuditFile().FAIAXMLWriteStartElement("Contact");				
				masterfiles.GetAuditFile().FAIAXMLWriteStartElement("ContactPerson");
				masterfiles.GetAuditFile().FAIAXMLWriteElement("Title", cnt.Person.Title);
				masterfiles.GetAuditFile().FAIAXMLWriteElement("FirstName", cnt.Person.FirstName);
				masterfiles.GetAuditFile().FAIAXMLWriteElement("Initials", cnt.Person.Initials);
				masterfiles.GetAuditFile().FAIAXMLWriteElement("LastNamePrefix", cnt.Person.LastNamePrefix);
				masterfiles.GetAuditFile().FAIAXMLWriteElement("LastName", cnt.Person.LastName);
				masterfiles.GetAuditFile().FAIAXMLWriteElement("BirthName", cnt.Person.BirthName);
				masterfiles.GetAuditFile().FAIAXMLWriteElement("Salutation", cnt.Person.Salutation);
				masterfiles.GetAuditFile().FAIAXMLWriteElement("OtherTitles", cnt.Person.OtherTitles);
				masterfiles.GetAuditFile().FAIAXMLWriteEndElement();
				
				masterfiles.GetAuditFile().FAIAXMLWriteElement("Telephone", cnt.Telephone);
				masterfiles.GetAuditFile().FAIAXMLWriteElement("Fax", cnt.Fax);
				masterfiles.GetAuditFile().FAIAXMLWriteElement("Email", cnt.Email);
				masterfiles.GetAuditFile().FAIAXMLWriteElement("Website", cnt.Website);
				masterfiles.GetAuditFile().FAIAXMLWriteEndElement();
				masterfiles.GetAuditFile().CancelWorkAction();				
                if (masterfiles.GetAuditFile().IsCancelled) return;
			}
			
			//TAXREGISTRATION
		    foreach (TaxesRegistration txes in taxregistlist)
     		{
				masterfiles.GetAuditFile().FAIAXMLWriteStartElement("TaxRegistration");
                
                // A null or blank registration number is written as "n/a", as in the company
                // header.
                if(txes.TaxRegistrationNumber == null || txes.TaxRegistrationNumber.Trim() == "") 
                    masterfiles.GetAuditFile().FAIAXMLWriteElement("TaxRegistrationNumber", "n/a");
                else   
                    masterfiles.GetAuditFile().FAIAXMLWriteElement("TaxRegistrationNumber", txes.TaxRegistrationNumber);
				
                masterfiles.GetAuditFile().FAIAXMLWriteElement("TaxType", txes.TaxType);
				masterfiles.GetAuditFile().FAIAXMLWriteElement("TaxNumber", txes.TaxNumber);
				masterfiles.GetAuditFile().FAIAXMLWriteElement("TaxAuthority", txes.TaxAuthority);
				masterfiles.GetAuditFile().FAIAXMLWriteElement("TaxVerificationDate", txes.TaxVerificationDate);
				masterfiles.GetAuditFile().FAIAXMLWriteEndElement();
				
				masterfiles.GetAuditFile().CancelWorkAction();				
				if (masterfiles.GetAuditFile().IsCancelled) return;
			}

			//COMPTE BANCAIRE
			if (bankaccountlist != null)
			{	
				foreach(BankAccount bk in bankaccountlist)
				{		  
                    // Accounts without an IBAN are skipped, but the cancel check below still runs
                    // for each of them.
                    if(((bk.IBANNumber != null) && (bk.IBANNumber.Trim() != ""))) 
                    {
                        masterfiles.GetAuditFile().FAIAXMLWriteStartElement("BankAccount");
                        masterfiles.GetAuditFile().FAIAXMLWriteElement("IBANNumber", bk.IBANNumber);
                        masterfiles.GetAuditFile().FAIAXMLWriteEndElement();
                    }
                    masterfiles.GetAuditFile().CancelWorkAction();				
				    if (masterfiles.GetAuditFile().IsCancelled) return;
                }
			}

			// The ID element comes after all the company lists. Its name was chosen by the switch
			// above, so one property serves both customers and suppliers.
			masterfiles.GetAuditFile().FAIAXMLWriteElement(tagtiersid, TiersID);
			masterfiles.GetAuditFile().FAIAXMLWriteElement("SelfBillingIndicator", SelfBillingIndicator);
			masterfiles.GetAuditFile().FAIAXMLWriteElement("AccountID", AccountID);
		       
			// Only the net opening balance is written. For example, debit 40 and credit 40 give 0,
			// which is written as OpeningDebitBalance 0. Debit 10 and credit 60 give -50, written
			// as OpeningCreditBalance 50.
			double solde = OpeningDebitBalance - OpeningCreditBalance;
			if(solde >= 0)
				masterfiles.GetAuditFile().FAIAXMLWriteElement("OpeningDebitBalance", Math.Abs(solde), 2);
			else
				masterfiles.GetAuditFile().FAIAXMLWriteElement("OpeningCreditBalance", Math.Abs(solde), 2);
            
			// The closing balances follow the same rule: a non-negative net goes to
			// ClosingDebitBalance, and a negative net goes to ClosingCreditBalance as its absolute
			// value.
			solde = ClosingDebitBalance - ClosingCreditBalance;
			if(solde >= 0)
				masterfiles.GetAuditFile().FAIAXMLWriteElement("ClosingDebitBalance", Math.Abs(solde), 2);
			else 
				masterfiles.GetAuditFile().FAIAXMLWriteElement("ClosingCreditBalance", Math.Abs(solde), 2);
			
			
			// This closes the Customer or Supplier element opened in the switch; it is reached
			// only when no cancel occurred.
			masterfiles.GetAuditFile().FAIAXMLWriteEndElement();			

        }       
    }
}
