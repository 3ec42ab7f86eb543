/*
 * Holds one general-ledger account and writes it as an "Account" XML element through the audit
 * file reached via the owning CMasterFiles. The text setters cap each value at a fixed length, and
 * the balance setters store plain numbers. FAIACreateXMLElement writes the identifying fields in a
 * fixed order. It then turns each pair of debit and credit balances into a single net element,
 * named by the sign of the difference. CMasterFiles reads AddElementToXML to decide whether the
 * account is written at all.
 */
using System;

namespace FAIAObjects.Data
{
    internal class CAccount
    {
        /// <summary>
        /// Every write goes through this object's GetAuditFile(), so the constructor must receive a
        /// usable CMasterFiles before FAIACreateXMLElement is called.
        /// </summary>
        private CMasterFiles masterfiles;

        private string _accountid;
        private bool _addelementtoxml;
        private string _accountdescription;
        private string _standardaccountid;
        private string _groupingcategory;
        private string _groupingcode;
        private string _accounttype;
        private DateTime _accountcreationdate;
        private double _openingdebitbalance;
        private double _openingcreditbalance;
        private double _closingdebitbalance;
        private double _closingcreditbalance;
        
        #region VARIABLES MANUELLES

        internal string AccountID 
        {
            get { return _accountid; }
            set
            {
                int size = 70;
                // A value of at most 70 characters after trimming is stored exactly as passed,
                // surrounding spaces included. A longer one is trimmed and cut to its first 70
                // characters. A null value throws at Trim().
                if(value.Trim().Length <= size)
                    _accountid = value;
                else
                    _accountid = value.Trim().Substring(0, size);
            }
        }
        
        internal string AccountDescription 
        {
            get { return _accountdescription; }
            set
            {
                int size = 256;
                // Same rule as AccountID, with a 256-character limit.
                if(value.Trim().Length <= size)
                    _accountdescription = value;
                else
                    _accountdescription = value.Trim().Substring(0, size);
            }
        }
        
        internal string StandardAccountID 
        {
            get { return _standardaccountid; }
            set
            {
                int size = 35;
                // Same rule, with a 35-character limit; GroupingCategory and GroupingCode below
                // use 35 as well.
                if(value.Trim().Length <= size)
                    _standardaccountid = value;
                else
                    _standardaccountid = value.Trim().Substring(0, size);
            }
        }
        
        internal string GroupingCategory 
        {
            get { return _groupingcategory; }
            set
            {
                int size = 35;
                if(value.Trim().Length <= size)
                    _groupingcategory = value;
                else
                    _groupingcategory = value.Trim().Substring(0, size);
            }
        }

        internal string GroupingCode 
        {
            get { return _groupingcode; }
            set
            {
                int size = 35;
                if(value.Trim().Length <= size)
                    _groupingcode = value;
                else
                    _groupingcode = value.Trim().Substring(0, size);
            }
        }
        
        internal string AccountType 
        {
            get { return _accounttype; }
            set
            {
                int size = 18;
                // Same rule, with an 18-character limit.
                if(value.Trim().Length <= size)
                    _accounttype = value;
                else
                    _accounttype = value.Trim().Substring(0, size);
            }
        }

        internal DateTime AccountCreationDate
        {
            get{return _accountcreationdate;}
            set{_accountcreationdate = value;}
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

        /// <summary>
        /// CMasterFiles checks this flag per account: when false, the account is skipped but the
        /// progress gauge still advances.
        /// </summary>
        internal bool AddElementToXML
        {
            get { return _addelementtoxml; }
            set { _addelementtoxml = value; }
        }
        #endregion

        ///
        // CONSTRUCTEUR
        ///
        internal CAccount(CMasterFiles _masterfiles)
        {
            masterfiles = _masterfiles;
        }

        ///
        // IMPLEMENTATION DES METHODES
        ///
        internal void FAIACreateXMLElement()
        {
            // The child elements are written in this fixed order, and the matching end element
            // closes them.
            masterfiles.GetAuditFile().FAIAXMLWriteStartElement("Account");
			masterfiles.GetAuditFile().FAIAXMLWriteElement("AccountID", AccountID);
			masterfiles.GetAuditFile().FAIAXMLWriteElement("AccountDescription", AccountDescription);
			masterfiles.GetAuditFile().FAIAXMLWriteElement("StandardAccountID", StandardAccountID);
	        masterfiles.GetAuditFile().FAIAXMLWriteElement("GroupingCategory", GroupingCategory);
			masterfiles.GetAuditFile().FAIAXMLWriteElement("GroupingCode", GroupingCode);
			masterfiles.GetAuditFile().FAIAXMLWriteElement("AccountType", AccountType);
			masterfiles.GetAuditFile().FAIAXMLWriteElement("AccountCreationDate", AccountCreationDate);

			// Only the net opening balance is written. For example, debit 100 and credit 250 give
			// -150, so OpeningCreditBalance is written as 150. A net of exactly 0 goes to the
			// debit branch and writes OpeningDebitBalance as 0.
			double solde = OpeningDebitBalance - OpeningCreditBalance;
			if(solde >= 0)
				masterfiles.GetAuditFile().FAIAXMLWriteElement("OpeningDebitBalance", Math.Abs(solde), 2);
			else
				masterfiles.GetAuditFile().FAIAXMLWriteElement("OpeningCreditBalance", Math.Abs(solde), 2);
            
			// The closing balances follow the same rule, reusing the variable: debit 500 and
			// credit 200 give 300, written as ClosingDebitBalance.
			solde = ClosingDebitBalance - ClosingCreditBalance;
			if(solde >= 0)
				masterfiles.GetAuditFile().FAIAXMLWriteElement("ClosingDebitBalance", Math.Abs(solde), 2);
			else 
				masterfiles.GetAuditFile().FAIAXMLWriteElement("ClosingCreditBalance", Math.Abs(solde), 2);
                
			masterfiles.GetAuditFile().FAIAXMLWriteEndElement();
        }
    }
}
