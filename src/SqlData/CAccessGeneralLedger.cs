/*
 * Builds the general-ledger part of the SAF-T export from an OleDb database. GetJournalList reads
 * the journals of types 1 to 6. For each journal it reads the document headers dated in the
 * requested range, then each header's detail lines. For lines that head their own linked group, it
 * also reads the analytic movements and the VAT lines that point to them. Each level is collected
 * into a growing array of the Common structs and handed to CJournal.SetData. While reading, the
 * method sums debits and credits and counts headers into fields that the accessors expose
 * afterwards, so those values describe the last call.
 */
using System;
using System.Text;

using System.Data.OleDb;
using System.Globalization;

using FAIAObjects.Common;
using FAIAObjects.Data;

namespace FAIAObjects.SqlData
{
    /// <summary>
    /// Classe permettant de prendre les infos sur le general Ledger
    /// </summary>
    class CAccessGeneralLedger : CAccessData
    {
        /// <summary>
        /// Counters rebuilt by each GetJournalList call; before the first call they are zero.
        /// </summary>
        private UInt32 numberofentries;
        private Double totaldebit;
        private Double totalcredit;

        #region Accesseurs

        /// <summary>
        /// Nombre d'entrées
        /// </summary>
        internal uint NumberOfEntries
        {
            get { return numberofentries; }
        }

        /// <summary>
        /// Total de debit
        /// </summary>
        internal double TotalDebit
        {
            get { return totaldebit; }
        }

        /// <summary>
        /// Total de credit
        /// </summary>
        internal double TotalCredit
        {
            get { return totalcredit; }
        }
        #endregion


        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="_dbitype"></param>
        /// <param name="_icidbdata"></param>
        internal CAccessGeneralLedger(DataBaseZENSADEX _dbitype, InfosConnectZENSADEX _icidbdata)
            : base(_dbitype, _icidbdata)
        {
        }

        /// <summary>
        /// Formate le type des journaux
        /// </summary>
        /// <param name="_typejournal"></param>
        /// <returns></returns>
        private string GetTypeJournal(byte _typejournal)
        {
            // Codes outside 1 to 6 give an empty label, but the journal query only returns types 1
            // to 6.
            string btyp = "";
            switch (_typejournal)
            {
                case 1: btyp = "Achat"; break;
                case 2: btyp = "NC Achat"; break;
                case 3: btyp = "Vente"; break;
                case 4: btyp = "NC Vente"; break;
                case 5: btyp = "Financier"; break;
                case 6: btyp = "OD"; break;
            }
            return (btyp);
        }
        /// <summary>
        /// Retourne la liste des journaux de l'entreprise
        /// </summary>
        /// <param name="_generalledgerentries"></param>
        /// <param name="_annee"></param>
        /// <param name="_datedebut"></param>
        /// <param name="_datefinal"></param>
        /// <param name="_isconsolidate"></param>
        /// <param name="_accountlist"></param>
        /// <returns></returns>
        internal CJournal[] GetJournalList(CGeneralLedgerEntries _generalledgerentries, int _annee,
                                           DateTime _datedebut, DateTime _datefinal, bool _isconsolidate,
                                           CAccount[] _accountlist)
        {
            // Reset so the totals and count cover only this call; a cancel that returns early
            // leaves them partly accumulated.
            totaldebit = 0.0;
            totalcredit = 0.0;
            numberofentries = 0;

            string strsql = "";
            OleDbDataReader odbr;
            using OleDbConnection ic = TheNewConnection();
            ic.Open();

            // Bounds are passed as eight-digit yyyyMMdd text, year first, so text order follows
            // date order and BETWEEN includes both ends.
            string datedebtext = string.Format("{0:yyyyMMdd}", _datedebut);
            string datefinaltext = string.Format("{0:yyyyMMdd}", _datefinal);

            int numjournal = 0;
            // Stays null when no journal row is read, and that null is what the method returns.
            CJournal[] journallist = null;

            //Liste des journaux de type vente, nc vente, achat, nc achat, fin),OD
            if (!_isconsolidate)
                strsql = "SELECT Code, Libelle1, TypeJournal FROM JOURNAUX WHERE (TypeJournal IN (1, 2, 3, 4, 5, 6)) " +
                    "ORDER BY TypeJournal, Code";
            else //consolidation exercice
                strsql = "SELECT Code, Libelle1, TypeJournal FROM JOURNAUX WHERE (TypeJournal IN (1, 2, 3, 4, 5, 6)) " +
                    "ORDER BY TypeJournal, Code";

            // The header, detail, analytic and tax commands below all run on this same connection
            // while this reader is still open.
            OleDbCommand cmj = new OleDbCommand(strsql, ic);
            odbr = cmj.ExecuteReader();
            while (odbr.Read())
            {
                numjournal++;
                // Each row grows the array by one; Array.Resize copies into a new array, so only
                // the slot at numjournal - 1 is new.
                if (journallist == null)
                    journallist = new CJournal[numjournal];
                else
                    Array.Resize(ref journallist, numjournal);
                journallist[numjournal - 1] = new CJournal(_generalledgerentries);

                string strcodejournal = odbr.GetString(0);
                // TypeJournal is read as a byte; GetTypeJournal turns it into the label, and
                // isachatvente marks types 1 to 4, which decides below whether line-level customer
                // and supplier ids are filled.
                byte btyp = odbr.GetByte(2);
                journallist[numjournal - 1].JournalID = strcodejournal;
                journallist[numjournal - 1].Description = odbr.GetString(1);
                journallist[numjournal - 1].Type = GetTypeJournal(btyp);

                bool isachatvente = btyp == 1 || btyp == 2 || btyp == 3 || btyp == 4;
                Transaction[] transactionlist = null;

                if (!_isconsolidate)
                {
                    // Column order matters because later code reads by index, from 0 = IDFacture
                    // to 10 = company code.
                    strsql = "SELECT FE.IDFacture, FE.CodePeriode, FE.Annee, FE.DateDocument, FE.CodeUtilisateurC, FE.Commentaire, " +
                        "FE.DateCreation, " +
                       " FE.CodeFamille, FE.CodeTiers, TI.TypeFamille, FE.CodeSociete " +
                       " FROM FACTURE_ENTETE FE LEFT OUTER JOIN TIERS TI " +
                       " ON (FE.CodeFamille = TI.CodeFamille) AND (FE.CodeTiers = TI.Code) " +
                       " WHERE (FE.CodeJournal = ?) AND " +
                       " (FE.DateDocument BETWEEN ? AND ?) " +
                       " ORDER BY FE.IDFacture ";
                }
                else
                {
                    // The consolidated form unions FACTURE_ENTETE with DOCENT_CSD, aliasing the
                    // second table's CodeSociete as CodeComposante so both halves share column 10,
                    // and orders by that code, then IDFacture.
                    strsql = "SELECT FE.IDFacture, FE.CodePeriode, FE.Annee, FE.DateDocument, FE.CodeUtilisateurC, FE.Commentaire, " +
                        "FE.DateCreation, " +
                       " FE.CodeFamille, FE.CodeTiers, TI.TypeFamille, FE.CodeComposante " +
                       " FROM FACTURE_ENTETE FE LEFT OUTER JOIN TIERS TI " +
                       " ON (FE.CodeFamille = TI.CodeFamille) AND (FE.CodeTiers = TI.Code) " +
                       " WHERE (FE.CodeJournal = ?) AND " +
                       " (FE.DateDocument BETWEEN ? AND ?) " +
                       " UNION ALL " +
                       " SELECT FE.IDFacture, FE.CodePeriode, FE.Annee, FE.DateDocument, FE.CodeUtilisateurC, FE.Commentaire, " +
                       "FE.DateCreation, " +
                       " FE.CodeFamille, FE.CodeTiers, TI.TypeFamille, FE.CodeSociete AS CodeComposante " +
                       " FROM DOCENT_CSD FE LEFT OUTER JOIN TIERS TI " +
                       " ON (FE.CodeFamille = TI.CodeFamille) AND (FE.CodeTiers = TI.Code) " +
                       " WHERE (FE.CodeJournal = ?) AND " +
                       " (FE.DateDocument BETWEEN ? AND ?) " +
                       " ORDER BY CodeComposante, IDFacture ";
                }

                OleDbCommand cmf = new OleDbCommand(strsql, ic);
                // OleDb binds ? placeholders by position, not by name, so values are added in
                // placeholder order; the consolidated query has six placeholders, hence the second
                // set of three.
                cmf.Parameters.AddWithValue("?", strcodejournal);
                cmf.Parameters.AddWithValue("?", datedebtext);
                cmf.Parameters.AddWithValue("?", datefinaltext);
                if (_isconsolidate)
                {
                    cmf.Parameters.AddWithValue("?", strcodejournal);
                    cmf.Parameters.AddWithValue("?", datedebtext);
                    cmf.Parameters.AddWithValue("?", datefinaltext);
                }
                OleDbDataReader odrf = cmf.ExecuteReader();
                int numtrans = 0;
                while (odrf.Read())
                {
                    numtrans++;
                    // Counts every header read across all journals, including DOCENT_CSD rows when
                    // consolidating.
                    numberofentries++;

                    if (transactionlist == null)
                        transactionlist = new Transaction[numtrans];
                    else
                        Array.Resize(ref transactionlist, numtrans);

                    int transactid = odrf.GetInt32(0);
                    // Setters run directly on the struct element inside the array, so the values
                    // stay in the array; each string setter truncates, for example TransactionID
                    // to 70 characters.
                    transactionlist[numtrans - 1].BatchID = "";
                    transactionlist[numtrans - 1].SystemID = "";
                    transactionlist[numtrans - 1].TransactionType = "Normal";
                    transactionlist[numtrans - 1].TransactionID = transactid.ToString();
                    // The Period setter throws for 0 or less, and PeriodYear throws outside 1970
                    // to 2100; either exception leaves GetJournalList without a result.
                    transactionlist[numtrans - 1].Period = odrf.GetInt32(1);
                    transactionlist[numtrans - 1].PeriodYear = odrf.GetInt32(2);

                    // Date columns may be stored as dates or as yyyyMMdd text: GetDateTime is
                    // tried first and, if it throws, the trimmed text is parsed exactly, so text
                    // in any other shape throws from ParseExact.
                    try
                    {
                        transactionlist[numtrans - 1].TransactionDate = odrf.GetDateTime(3);
                    }
                    catch
                    {
                        string strdate = odrf.GetString(3).Trim();
                        transactionlist[numtrans - 1].TransactionDate = DateTime.ParseExact(strdate, "yyyyMMdd",
                                                                                             CultureInfo.InvariantCulture);
                    }

                    transactionlist[numtrans - 1].SourceID = odrf.GetString(4);
                    // A blank comment becomes "EMPTY", so Description is never empty; line
                    // descriptions below follow the same rule.
                    string strcommt = odrf.GetString(5).Trim();
                    if (strcommt == "")
                        strcommt = "EMPTY";
                    transactionlist[numtrans - 1].Description = strcommt;
                    try
                    {
                        // The creation date fills both SystemEntryDate and GLPostingDate.
                        transactionlist[numtrans - 1].SystemEntryDate = odrf.GetDateTime(6);
                        transactionlist[numtrans - 1].GLPostingDate = odrf.GetDateTime(6);
                    }
                    catch
                    {
                        string strdate = odrf.GetString(6).Trim();
                        DateTime datecreation = DateTime.ParseExact(strdate, "yyyyMMdd",CultureInfo.InvariantCulture);
                        transactionlist[numtrans - 1].SystemEntryDate = datecreation;
                        transactionlist[numtrans - 1].GLPostingDate = datecreation;
                    }
                    transactionlist[numtrans - 1].CustomerID = "";
                    transactionlist[numtrans - 1].SupplierID = "";
                    // The counterparty is set only when the TIERS join matched, meaning
                    // TypeFamille is not null. The id joins family and code with a dash, so family
                    // "CL" and code "0042" give "CL-0042"; if either is null or blank, the id
                    // stays empty. TypeFamille "41" sends the id to CustomerID, and any other
                    // value sends it to SupplierID.
                    if (!odrf.IsDBNull(9))
                    {
                        string straccid = "";
                        if (!odrf.IsDBNull(7) && !odrf.IsDBNull(8) && odrf.GetString(7).Trim() != "" && odrf.GetString(8).Trim() != "")
                            straccid = odrf.GetString(7).Trim() + "-" + odrf.GetString(8).Trim();

                        if (odrf.GetString(9).Trim() == "41")
                            transactionlist[numtrans - 1].CustomerID = straccid;
                        else
                            transactionlist[numtrans - 1].SupplierID = straccid;
                    }

                    // Column 10 holds the company or component code, trimmed and uppercased; it is
                    // used only as the parameter of the consolidated detail query.
                    string strcodecomposante = odrf.GetString(10).Trim().ToUpper();
                    LineTransaction[] linetransactionlist = null;
                    // Detail lines are fetched per header, with IDFacture written into the SQL as
                    // an integer. Columns are read by index: 1 = account code, 7 = Sens, 8 =
                    // currency, 9 = amount, 10 = currency amount, 11 = rate, 12 = LigneLiee. The
                    // two branches join PLAN_COMPTABLE on different columns, CodePC or IdftPC.
                    if (!_isconsolidate)
                        strsql = "SELECT FD.NumLigne, PC.Code AS CodePC, FD.DateDocument, FD.Libelle, TI.TypeFamille, FD.CodeFamille, FD.CodeTiers, FD.Sens, " +
                            "FD.CodeDevise, FD.Montant, FD.MontantDevise, FD.CoursDevise, FD.LigneLiee, FD.CodeSociete " +
                            " FROM FACTURE_DETAIL FD INNER JOIN PLAN_COMPTABLE PC ON " +
                            "(FD.CodePC = PC.Idft)  " +
                            " LEFT OUTER JOIN TIERS TI ON (FD.CodeFamille = TI.CodeFamille) AND (FD.CodeTiers = TI.Code) " +
                            " WHERE (FD.IDFacture = " + transactid + ")  " +
                            " ORDER BY FD.NumLigne ";
                    else
                        strsql = "SELECT FD.NumLigne, PC.Code AS CodePC, FD.DateDocument, FD.Libelle, TI.TypeFamille, FD.CodeFamille, FD.CodeTiers, FD.Sens, " +
                            "FD.CodeDevise, FD.Montant, FD.MontantDevise, FD.CoursDevise, FD.LigneLiee, FD.CodeComposante " +
                            " FROM FACTURE_DETAIL FD INNER JOIN PLAN_COMPTABLE PC ON " +
                            "(FD.IdftPC = PC.Idft)  " +
                            " LEFT OUTER JOIN TIERS TI ON (FD.CodeFamille = TI.CodeFamille) AND (FD.CodeTiers = TI.Code) " +
                            " WHERE (FD.IDFacture = " + transactid + ") AND (FD.CodeComposante = ?) " +
                            " UNION ALL " +
                            " SELECT FD.NumLigne, PC.Code AS CodePC, FD.DateDocument, FD.Libelle, TI.TypeFamille, FD.CodeFamille, FD.CodeTiers, FD.Sens, " +
                            "FD.CodeDevise, FD.Montant, FD.MontantDevise, FD.CoursDevise, FD.LigneLiee, FD.CodeSociete AS CodeComposante " +
                            " FROM DOCDET_CSD FD INNER JOIN PLAN_COMPTABLE PC ON " +
                            "(FD.IdftPC = PC.Idft)  " +
                            " LEFT OUTER JOIN TIERS TI ON (FD.CodeFamille = TI.CodeFamille) AND (FD.CodeTiers = TI.Code) " +
                            " WHERE (FD.IDFacture = " + transactid + ") AND (FD.CodeSociete = ?) " +
                            " ORDER BY NumLigne ";
                    OleDbCommand cmd = new OleDbCommand(strsql, ic);
                    if (_isconsolidate)
                    {
                        // The same code is added twice, once for each half of the union, in
                        // positional order.
                        cmd.Parameters.AddWithValue("?", strcodecomposante);
                        cmd.Parameters.AddWithValue("?", strcodecomposante);
                    }
                    OleDbDataReader odrd = cmd.ExecuteReader();
                    int numlign = 0;
                    while (odrd.Read())
                    {
                        //acces direct à l'element exportable ?
                        bool exportthiselem = true;
                        // With no account list, every line is exported. With a list, a line whose
                        // account is missing from it is still exported, and a listed account is
                        // exported only if its AddElementToXML is true.
                        if (_accountlist != null)
                        {
                            string straccountid = odrd.GetString(1);
                            CAccount ledelem = Array.Find<CAccount>(_accountlist,
                                                                     delegate(CAccount p) { return p.AccountID == straccountid; });
                            if (ledelem != null)
                                exportthiselem = ledelem.AddElementToXML;
                        }

                        if (exportthiselem)
                        {
                            // numlign counts exported lines only, so skipped lines leave no gap;
                            // if every line is skipped, the transaction's line list stays null.
                            numlign++;
                            if (linetransactionlist == null)
                                linetransactionlist = new LineTransaction[numlign];
                            else
                                Array.Resize(ref linetransactionlist, numlign);
                            int numliguid = odrd.GetInt32(0);
                            linetransactionlist[numlign - 1].RecordID = numliguid.ToString();
                            linetransactionlist[numlign - 1].AccountID = odrd.GetString(1);
                            try
                            {
                                linetransactionlist[numlign - 1].ValueDate = odrd.GetDateTime(2);
                            }
                            catch
                            {
                                string strdate = odrd.GetString(2).Trim();
                                linetransactionlist[numlign - 1].ValueDate = DateTime.ParseExact(strdate, "yyyyMMdd",
                                                                                                  CultureInfo.InvariantCulture);
                            }
                            string strdescript = odrd.GetString(3).Trim();
                            if (strdescript == "")
                                strdescript = "EMPTY";
                            linetransactionlist[numlign - 1].Description = strdescript;
                            linetransactionlist[numlign - 1].CustomerID = "";
                            linetransactionlist[numlign - 1].SupplierID = "";
                            // Line-level counterparty ids are filled only for journal types 5 and
                            // 6; purchase and sale lines keep empty ids and rely on the header's.
                            if (!isachatvente && !odrd.IsDBNull(4))
                            {
                                string straccid = "";
                                if (!odrd.IsDBNull(5) && !odrd.IsDBNull(6) && odrd.GetString(5).Trim() != "" && odrd.GetString(6).Trim() != "")
                                    straccid = odrd.GetString(5).Trim() + "-" + odrd.GetString(6).Trim();
                                if (odrd.GetString(4).Trim() == "41")
                                    linetransactionlist[numlign - 1].CustomerID = straccid;
                                else
                                    linetransactionlist[numlign - 1].SupplierID = straccid;
                            }
                            linetransactionlist[numlign - 1].SourceDocumentID = "";

                            // Both sides are zeroed first, so the side not chosen below carries
                            // zero amounts and an empty currency.
                            linetransactionlist[numlign - 1].DebitAmount.CurrencyCode = "";
                            linetransactionlist[numlign - 1].DebitAmount.Amount = 0.0;
                            linetransactionlist[numlign - 1].DebitAmount.CurrencyAmount = 0.0;
                            linetransactionlist[numlign - 1].DebitAmount.ExchangeRate = 0.00M;
                            linetransactionlist[numlign - 1].CreditAmount.CurrencyCode = "";
                            linetransactionlist[numlign - 1].CreditAmount.Amount = 0.0;
                            linetransactionlist[numlign - 1].CreditAmount.CurrencyAmount = 0.0;
                            linetransactionlist[numlign - 1].CreditAmount.ExchangeRate = 0.00M;

                            double valmont = odrd.GetDouble(9);
                            double valmontcurrancy = odrd.GetDouble(10);
                            string striden = odrd.GetString(7).Trim();
                            // A negative amount flips the side and is made positive: Montant -120
                            // with Sens "D" becomes 120 on the credit side, and -120 with "C"
                            // becomes 120 on the debit side. Only "+" and "D" count as debit; any
                            // other Sens is credit.
                            if (valmont < 0.0)
                            {
                                if (striden == "+" || striden == "D")
                                    striden = "-";
                                else
                                    striden = "+";
                                valmont = Math.Abs(valmont);
                                valmontcurrancy = Math.Abs(valmontcurrancy);
                            }
                            if (striden == "+" || striden == "D")
                            {
                                // The totals add the positive base-currency amount of every
                                // exported line across all journals.
                                totaldebit += valmont;
                                linetransactionlist[numlign - 1].DebitAmount.Amount = valmont;
                                linetransactionlist[numlign - 1].DebitAmount.CurrencyAmount = valmontcurrancy;
                                // The CurrencyCode setter keeps at most 3 characters.
                                linetransactionlist[numlign - 1].DebitAmount.CurrencyCode = odrd.GetString(8);
                                linetransactionlist[numlign - 1].DebitAmount.ExchangeRate = odrd.GetDecimal(11);
                            }
                            else
                            {
                                totalcredit += valmont;
                                linetransactionlist[numlign - 1].CreditAmount.Amount = valmont;
                                linetransactionlist[numlign - 1].CreditAmount.CurrencyAmount = valmontcurrancy;
                                linetransactionlist[numlign - 1].CreditAmount.CurrencyCode = odrd.GetString(8);
                                linetransactionlist[numlign - 1].CreditAmount.ExchangeRate = odrd.GetDecimal(11);
                            }

                            int numligliee = odrd.GetInt32(12);
                            AnalysisStruct[] analysislist = null;
                            if (numliguid == numligliee)//si analyse sur premiere ligne uniquement
                            {
                                // Analytic movements are matched on this header and line number;
                                // the left join keeps movements that have no PLAN_ANA entry.
                                strsql = "SELECT MA.CodePA, PA.Libelle1, MA.Montant " +
                                    " FROM MOUVEMENT_ANA MA LEFT OUTER JOIN PLAN_ANA PA " +
                                    " ON (MA.CodePA = PA.Code) " +
                                    " WHERE (MA.IDFacture = " + transactid + ") AND (MA.NumLigne = " + numliguid + ")  ";
                                OleDbCommand cma = new OleDbCommand(strsql, ic);
                                OleDbDataReader oda = cma.ExecuteReader();
                                int numanal = 0;
                                while (oda.Read())
                                {
                                    numanal++;
                                    if (analysislist == null)
                                        analysislist = new AnalysisStruct[numanal];
                                    else
                                        Array.Resize(ref analysislist, numanal);
                                    // Every analytic entry is typed "CC". Its id is the code, plus
                                    // " - " and the label when the label is not blank, as in "A10
                                    // - Sales", and the setter cuts it to 256 characters.
                                    analysislist[numanal - 1].AnalysisType = "CC";
                                    string straccid = "";
                                    if (!oda.IsDBNull(0))
                                        straccid = oda.GetString(0).Trim();
                                    if (!oda.IsDBNull(1) && oda.GetString(1).Trim() != "")
                                        straccid = straccid + " - " + oda.GetString(1).Trim();
                                    analysislist[numanal - 1].AnalysisID = straccid;
                                    analysislist[numanal - 1].AnalysisAmount.CurrencyCode = "";
                                    // The analytic amount is treated as base currency: rate 1 and
                                    // the same value in Amount and CurrencyAmount.
                                    analysislist[numanal - 1].AnalysisAmount.ExchangeRate = 1.00M;
                                    analysislist[numanal - 1].AnalysisAmount.Amount = oda.GetDouble(2);
                                    analysislist[numanal - 1].AnalysisAmount.CurrencyAmount = oda.GetDouble(2);

                                    // CancelWorkAction is called, then IsCancelled decides; a
                                    // cancel abandons the whole build and returns null rather than
                                    // a partial list. The same check repeats after each tax row,
                                    // line, header and journal.
                                    _generalledgerentries.GetAuditFile().CancelWorkAction();
                                    if (_generalledgerentries.GetAuditFile().IsCancelled)
                                        return (null);
                                }
                                oda.Close();
                            }
                            linetransactionlist[numlign - 1].AnalysisList = analysislist;

                            //Taxeslist
                            TaxesInformation[] taxlist = null;
                            if (numliguid == numligliee)//si info TVA sur premiere ligne uniquement
                            {
                                // VAT rows are the other FACTURE_DETAIL lines of the same header
                                // that point to this line through LigneLiee, excluding the line
                                // itself; both modes read only FACTURE_DETAIL here.
                                strsql = "SELECT TVA.TypeTVA, TVA.CodeMarche, FD.CodeTVA, FD.TauxTVA, FD.Libelle, FD.CodeDevise, " +
                                       " FD.Montant, FD.MontantDevise, FD.CoursDevise, FD.Sens, FD.NumLigne " +
                                       " FROM FACTURE_DETAIL FD LEFT OUTER JOIN TVA ON (FD.CodeTVA = TVA.Code) WHERE " +
                                       " (FD.IDFacture = " + transactid + ") AND (FD.LigneLiee = " + numliguid + ") AND " +
                                       "      (FD.NumLigne <> FD.LigneLiee) " +
                                       " ORDER BY FD.NumLigne ";
                                OleDbCommand cmt = new OleDbCommand(strsql, ic);
                                OleDbDataReader odt = cmt.ExecuteReader();
                                int numtax = 0;
                                while (odt.Read())
                                {
                                    // Only VAT rows whose Sens matches the parent line's Sens
                                    // column as stored are kept, not the side chosen after the
                                    // sign flip above.
                                    if (odrd.GetString(7).Trim() == odt.GetString(9).Trim())
                                    {
                                        numtax++;
                                        if (taxlist == null)
                                            taxlist = new TaxesInformation[numtax];
                                        else
                                            Array.Resize(ref taxlist, numtax);
                                        taxlist[numtax - 1].TaxExemptionReason = "";
                                        taxlist[numtax - 1].TaxDeclarationPeriod = "";
                                        // TaxType joins the two byte codes as digits, so 1 and 2
                                        // give "12"; TaxBase is the parent line's absolute amount.
                                        taxlist[numtax - 1].TaxType = odt.GetByte(0).ToString() + odt.GetByte(1).ToString();
                                        taxlist[numtax - 1].TaxCode = odt.GetString(2);
                                        taxlist[numtax - 1].TaxPercentage = odt.GetDecimal(3);
                                        taxlist[numtax - 1].TaxBase = valmont;
                                        taxlist[numtax - 1].TaxBaseDescription = odt.GetString(4);
                                        taxlist[numtax - 1].TaxAmount.CurrencyCode = odt.GetString(5);
                                        taxlist[numtax - 1].TaxAmount.Amount = odt.GetDouble(6);
                                        taxlist[numtax - 1].TaxAmount.CurrencyAmount = odt.GetDouble(7);
                                        taxlist[numtax - 1].TaxAmount.ExchangeRate = odt.GetDecimal(8);
                                    }

                                    _generalledgerentries.GetAuditFile().CancelWorkAction();
                                    if (_generalledgerentries.GetAuditFile().IsCancelled)
                                        return (null);
                                }
                                odt.Close();
                            }
                            linetransactionlist[numlign - 1].TaxesInfoList = taxlist;

                            _generalledgerentries.GetAuditFile().CancelWorkAction();
                            if (_generalledgerentries.GetAuditFile().IsCancelled)
                                return (null);
                        }
                    }
                    odrd.Close();
                    // The line array, which may be null, is attached only after all of this
                    // header's lines are read.
                    transactionlist[numtrans - 1].LineTransactList = linetransactionlist;
                    // UpdateJauge is called with 3 once per header read.
                    _generalledgerentries.GetAuditFile().UpdateJauge(3);

                    _generalledgerentries.GetAuditFile().CancelWorkAction();
                    if (_generalledgerentries.GetAuditFile().IsCancelled)
                        return (null);
                }
                odrf.Close();
                // A journal with no documents in the range gets a null transaction array.
                journallist[numjournal - 1].SetData(transactionlist);

                _generalledgerentries.GetAuditFile().CancelWorkAction();
                if (_generalledgerentries.GetAuditFile().IsCancelled)
                    return (null);
            }
            odbr.Close();
            ic.Close();

            // Null here means no journal row was read; a cancel returns null earlier.
            return (journallist);
        }
    }
}
