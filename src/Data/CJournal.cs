/*
 * Writes one journal of the general ledger: the journal's own fields, then each Transaction given
 * through SetData, and within each transaction its lines with their analyses, amounts and tax
 * details. All output goes through the CAuditFile reached through the owning
 * CGeneralLedgerEntries. After each transaction, line, analysis and tax entry, the owner is told
 * through CancelWorkAction and cancellation is checked. A cancel therefore returns from the
 * innermost loop, and each enclosing loop checks again when control comes back to it.
 */
using System;
using FAIAObjects.Common;
using FAIAObjects.SqlData;

namespace FAIAObjects.Data
{
	internal class CJournal
	{
		/// <summary>
		/// This list is set only through SetData. When it is null or empty, the journal is written
		/// with its own fields and no Transaction element.
		/// </summary>
		Transaction[] transactionlist;

		CGeneralLedgerEntries generalledgerentries;

		private string _journalid;
		private string _description;
		private string _type;

		internal string JournalID
		{
			get
			{
				return _journalid;
			}
			set
			{
				// A value that fits 18 characters is kept as given, one that fits only after
				// trimming is stored trimmed, and a longer one is trimmed and cut to 18.
				// Description and Type follow the same rule with limits of 256 and 9.
				int nbCars = 18;
				if(value.Trim().Length <= nbCars)
					_journalid = (value.Length <= nbCars) ? value : value.Trim();
				else
					_journalid = value.Trim().Substring(0, nbCars);
			}
		}

		internal string Description
		{
			get
			{
				return _description;
			}
			set
			{
				int nbCars = 256;
				if(value.Trim().Length <= nbCars)
					_description = (value.Length <= nbCars) ? value : value.Trim();
				else
					_description = value.Trim().Substring(0, nbCars);
			}
		}

		internal string Type
		{
			get
			{
				return _type;
			}
			set
			{
				int nbCars = 9;
				if(value.Trim().Length <= nbCars)
					_type = (value.Length <= nbCars) ? value : value.Trim();
				else
					_type = value.Trim().Substring(0, nbCars);
			}
		}

		internal CJournal(CGeneralLedgerEntries _generalledgerentries)
		{
			generalledgerentries = _generalledgerentries;
		}

		private void FAIACreateXMLSubElement(LineTransaction _tleelement)
		{
			generalledgerentries.GetAuditFile().FAIAXMLWriteStartElement("Line");

			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("RecordID", _tleelement.RecordID);
			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("AccountID", _tleelement.AccountID);

			// Analyses are optional for each line, so a null list writes none. A cancel in the
			// middle of the list returns before the line is closed.
			if(_tleelement.AnalysisList != null)
			{
				foreach(AnalysisStruct astelement in _tleelement.AnalysisList)
				{
					generalledgerentries.GetAuditFile().FAIAXMLWriteElement("Analysis", astelement);
					
					generalledgerentries.GetAuditFile().CancelWorkAction();

					if(generalledgerentries.GetAuditFile().IsCancelled)
						return;
				}
			}

			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("ValueDate", _tleelement.ValueDate);
			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("SourceDocumentID", _tleelement.SourceDocumentID);
			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("CustomerID", _tleelement.CustomerID);
			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("SupplierID", _tleelement.SupplierID);
			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("Description", _tleelement.Description);

			// Exactly one amount is written for each line: DebitAmount when its Amount is
			// positive, otherwise CreditAmount. For example, a line with a debit of 0 and a credit
			// of 150 writes CreditAmount, and a debit of -20 also falls to the credit branch.
			if(_tleelement.DebitAmount.Amount > 0)
				generalledgerentries.GetAuditFile().FAIAXMLWriteElement("DebitAmount", _tleelement.DebitAmount);
			else
				generalledgerentries.GetAuditFile().FAIAXMLWriteElement("CreditAmount", _tleelement.CreditAmount);

			// Tax details are likewise optional, and each entry written is followed by the same
			// cancel check.
			if(_tleelement.TaxesInfoList != null)
			{
				foreach(TaxesInformation aftaxelement in _tleelement.TaxesInfoList)
				{
					generalledgerentries.GetAuditFile().FAIAXMLWriteElement("TaxInformation", aftaxelement);
				
					generalledgerentries.GetAuditFile().CancelWorkAction();

					if(generalledgerentries.GetAuditFile().IsCancelled)
						return;
				}
			}
	
			generalledgerentries.GetAuditFile().FAIAXMLWriteEndElement();
		}

		private void FAIACreateXMLSubElement(Transaction _trselement)
		{
			generalledgerentries.GetAuditFile().FAIAXMLWriteStartElement("Transaction");
		
			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("TransactionID", _trselement.TransactionID);
			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("Period", _trselement.Period);
			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("PeriodYear", _trselement.PeriodYear);
			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("TransactionDate", _trselement.TransactionDate);
			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("SourceID", _trselement.SourceID);
			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("TransactionType", _trselement.TransactionType);
			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("Description", _trselement.Description);
			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("BatchID", _trselement.BatchID);
			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("SystemEntryDate", _trselement.SystemEntryDate);
			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("GLPostingDate", _trselement.GLPostingDate);
			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("CustomerID", _trselement.CustomerID);
			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("SupplierID", _trselement.SupplierID);
			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("SystemID", _trselement.SystemID);

			// A transaction must carry a line list. A null list throws, and the exception reaches
			// CAuditFile.FAIACreateDocument, which rethrows it and deletes the incomplete file. An
			// empty array is accepted and gives a Transaction with no Line.
			if(_trselement.LineTransactList == null)
				throw new Exception("La liste des détails de transaction ne peut être vide!");

			foreach(LineTransaction altelement in _trselement.LineTransactList)
			{
				FAIACreateXMLSubElement(altelement);

				generalledgerentries.GetAuditFile().CancelWorkAction();

				if(generalledgerentries.GetAuditFile().IsCancelled)
					return;
			}

			generalledgerentries.GetAuditFile().FAIAXMLWriteEndElement();
		}

		internal void FAIACreateXMLElement()
		{
			generalledgerentries.GetAuditFile().FAIAXMLWriteStartElement("Journal");
			
			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("JournalID", JournalID);
			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("Description", Description);
			generalledgerentries.GetAuditFile().FAIAXMLWriteElement("Type", Type);
	
			if(transactionlist != null)
			{
				if(transactionlist.Length != 0)
				{
					foreach(Transaction acttransaction in transactionlist)
					{
						FAIACreateXMLSubElement(acttransaction);

						generalledgerentries.GetAuditFile().CancelWorkAction();

						if(generalledgerentries.GetAuditFile().IsCancelled)
							return;

						// The gauge advances by one only after a transaction is fully written and
						// no cancel is pending, so it counts completed transactions.
						generalledgerentries.GetAuditFile().UpdateJauge(1);
					}
				}
			}

			generalledgerentries.GetAuditFile().FAIAXMLWriteEndElement();
		}


		/// <summary>
		/// Stores the caller's array reference rather than a copy, so later changes to that array
		/// show in the output. This method must be called before FAIACreateXMLElement.
		/// </summary>
		internal void SetData(Transaction[] _transactionlist)
		{
			transactionlist = _transactionlist;
		}
	}
}
