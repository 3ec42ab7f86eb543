/*
 * Collects the master data of the audit file and writes it as the "MasterFiles" element.
 * FAIABuildXMLElement loads accounts, customers, suppliers and tax-table entries through
 * CAccessMasterfiles, passing this object so that each item can reach the audit file.
 * FAIACreateXMLElement then writes four container elements in a fixed order and asks each item to
 * write itself. Between items it calls CancelWorkAction and checks IsCancelled, and it advances
 * the progress gauge for accounts, customers and suppliers.
 */
using FAIAObjects.Common;
using FAIAObjects.SqlData;

namespace FAIAObjects.Data
{
    /// <summary>
    /// Description résumée de CMasterFiles.    
    /// </summary>
    internal class CMasterFiles
    {       
        private CAuditFile auditfile;
        /// <summary>
        /// Customers and suppliers share the CTiers type; each item's own tiers type decides the
        /// tag it writes.
        /// </summary>
        private CTiers[] customerlist;
        private CTiers[] supplierlist;
        private CAccount[] accountlist;
        private CTaxTableEntry[] taxtableentrylist;
        
        ///
        // CONSTRUCTEURS
        ///
        internal CMasterFiles(CAuditFile _auditfile)
        {
            auditfile = _auditfile;
        }
        
        ///
        // ACCESSEURS ET MUTATEURS
        ///
        internal CAccount[] TheAccountList
        {
            // Exposes the loaded accounts, which are null until FAIABuildXMLElement has run.
            get{ return accountlist; }
        }
        
        ///
        // IMPLEMENTATION DES FONCTIONS
        ///
        internal CAuditFile GetAuditFile()
        {
            return auditfile;
        }
        
        internal void FAIABuildXMLElement(int _anneedebut, int _anneefinal, bool _isconsolidate)
        {
            // The year range and consolidation flag go to the accessor only; this class does not
            // keep them.
            CAccessMasterfiles _accessmasterfiles = new CAccessMasterfiles(auditfile.DbiTypeOfDb, auditfile.IciInfoOfData, _anneedebut,_anneefinal,_isconsolidate);
            if (auditfile.IsCancelled) return;
            
            // The lists load in a fixed order, with a cancellation check after each. A cancel can
            // therefore leave later lists null, which FAIACreateXMLElement writes as empty
            // containers.
            accountlist = _accessmasterfiles.GetAccountList(this);
            if (auditfile.IsCancelled) return;
            
            customerlist = _accessmasterfiles.GetCustomerList(this);
            if (auditfile.IsCancelled) return;
            
            supplierlist = _accessmasterfiles.GetSupplierList(this);
            if (auditfile.IsCancelled) return;
		
            taxtableentrylist = _accessmasterfiles.GetTaxTableList(this);
        }
        
        internal void FAIACreateXMLElement()
        {
            // After a cancel the method returns at once without writing further end elements.
            auditfile.FAIAXMLWriteStartElement("MasterFiles");
            if (auditfile.IsCancelled) return;
            
            auditfile.FAIAXMLWriteStartElement("GeneralLedgerAccounts");
            // A null list still produces an empty GeneralLedgerAccounts element.
            if (accountlist != null)
            {
                foreach (CAccount acc in accountlist)
                {
                    // Accounts with AddElementToXML false are skipped, but the gauge below still
                    // advances. The progress total therefore counts every loaded account.
                    if (acc.AddElementToXML)
                    {
                        acc.FAIACreateXMLElement();
                        // CancelWorkAction is called after each written item, and IsCancelled is
                        // then checked; only written accounts trigger this pair.
                        auditfile.CancelWorkAction();
                        if (auditfile.IsCancelled) return;
                    }
                    auditfile.UpdateJauge(1);             
                }
            }
            auditfile.FAIAXMLWriteEndElement();
            if (auditfile.IsCancelled) return;
            
            auditfile.FAIAXMLWriteStartElement("Customers");
            if (customerlist != null)
            {
                foreach (CTiers cht in customerlist)
                {
                    cht.FAIACreateXMLElement();
                    auditfile.CancelWorkAction();
                    if (auditfile.IsCancelled) return;
                    auditfile.UpdateJauge(1);
                }
            }
            auditfile.FAIAXMLWriteEndElement();
            if (auditfile.IsCancelled) return;
            
            auditfile.FAIAXMLWriteStartElement("Suppliers");
            if (supplierlist != null)
            {
                foreach (CTiers fo in supplierlist)
                {
                    fo.FAIACreateXMLElement();
                    auditfile.CancelWorkAction();
                    if (auditfile.IsCancelled) return;
                    auditfile.UpdateJauge(1);
                }
            }
            auditfile.FAIAXMLWriteEndElement();
            if (auditfile.IsCancelled) return;
            
            // Tax-table entries are written without advancing the progress gauge, unlike the three
            // lists above.
            auditfile.FAIAXMLWriteStartElement("TaxTable");
            if (taxtableentrylist != null)
            {
                foreach (CTaxTableEntry tte in taxtableentrylist)
                {
                    tte.FAIACreateXMLElement();
                    auditfile.CancelWorkAction();
                    if (auditfile.IsCancelled) return;
                }
            }
            auditfile.FAIAXMLWriteEndElement();
		    
		    // This closes the outer MasterFiles element.
		    auditfile.FAIAXMLWriteEndElement();
        }
    }
}
