/*
 * Holds the general ledger section. FAIABuildXMLElement fetches the journal list, the entry count
 * and the debit and credit totals through CAccessGeneralLedger. FAIACreateXMLElement later writes
 * them under a GeneralLedgerEntries element through the shared CAuditFile. Journals reach back to
 * the writer through GetAuditFile.
 */
using System;
using FAIAObjects.Common;
using FAIAObjects.SqlData;

namespace FAIAObjects.Data
{
	internal class CGeneralLedgerEntries
	{
		CAuditFile auditfile;
		CJournal[] journallist;

		private uint _numberofentries;
		private double _totaldebit;
		private double _totalcredit;

		internal uint NumberOfEntries
		{
			get
			{
				return _numberofentries;
			}
			set
			{
				_numberofentries = value;
			}
		}

		internal double TotalDebit
		{
			get
			{
				return _totaldebit;
			}
			set
			{
				_totaldebit = value;
			}
		}

		internal double TotalCredit
		{
			get
			{
				return _totalcredit;
			}
			set
			{
				_totalcredit = value;
			}
		}

		internal CGeneralLedgerEntries(CAuditFile _auditfile)
		{
			auditfile = _auditfile;
		}

		internal CAuditFile GetAuditFile()
		{
			return auditfile;
		}

		internal void FAIABuildXMLElement(int _annee, DateTime _datedebut, DateTime _datefinal, bool _isconsolidate, CAccount[] _accountlist)
		{
			CAccessGeneralLedger acces = new CAccessGeneralLedger(auditfile.DbiTypeOfDb, auditfile.IciInfoOfData);

			if(auditfile.IsCancelled)
				return;

			journallist = acces.GetJournalList(this, _annee, _datedebut, _datefinal, _isconsolidate, _accountlist);
			TotalDebit = acces.TotalDebit;
			TotalCredit = acces.TotalCredit;
			NumberOfEntries = acces.NumberOfEntries;
		}

		internal void FAIACreateXMLElement()
		{
			auditfile.FAIAXMLWriteStartElement("GeneralLedgerEntries");
			auditfile.FAIAXMLWriteElement("NumberOfEntries", NumberOfEntries);
			auditfile.FAIAXMLWriteElement("TotalDebit", TotalDebit, 2);
			auditfile.FAIAXMLWriteElement("TotalCredit", TotalCredit, 2);

			// Without a fetched list, as when building was skipped, a single empty Journal element
			// is written in its place.
			if(journallist == null)
			{
				auditfile.FAIAXMLWriteStartElement("Journal");
				auditfile.FAIAXMLWriteEndElement();
			}
			else
			{
				foreach(CJournal ajournal in journallist)
				{
					ajournal.FAIACreateXMLElement();

					// After each journal the owner is told through CancelWorkAction and
					// IsCancelled is read again, so a cancel stops the loop between journals and
					// the closing tag below is skipped.
					auditfile.CancelWorkAction();

					if(auditfile.IsCancelled)
						return;
				}
			}
			auditfile.FAIAXMLWriteEndElement();
		}
	}
}
