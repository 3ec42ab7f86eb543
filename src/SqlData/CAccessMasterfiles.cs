/*
 * Reads accounting master data (chart of accounts, customers, suppliers and the VAT table) from an
 * OLE DB database and turns it into arrays of CAccount, CTiers and CTaxTableEntry. Account and
 * third-party balances are loaded in bulk once per instance into private lists, summing the
 * opening rows of AnneeDebut and the closing rows of AnneeFinal. Each record then looks up its
 * entry and nets it into a single debit or credit amount. Every list method opens its own
 * connection from the base class and grows its result array by one slot per row. After rows it
 * asks the audit file whether work was cancelled, and if so returns null instead of a partial
 * array. IsConsolidate adds a second balance table for accounts and changes the join column used
 * for customers and suppliers.
 */
using System;
using System.Data.OleDb;
using System.Collections.Generic;

using FAIAObjects.Common;
using FAIAObjects.Data;

namespace FAIAObjects.SqlData
{
    /// <summary>
    /// Data from access
    /// </summary>
    internal class CAccessMasterfiles : CAccessData
    {
        //On récupère les soldes par année
        private Int32 AnneeDebut;
        /// <summary>
        /// AnneeFinal selects the rows summed into closing balances. AnneeDebut selects the opening
        /// rows and also decides which chart-of-accounts version GetAccountList reads.
        /// </summary>
        private Int32 AnneeFinal;

        //Récupération des soldes des comptes
        private Boolean RetrievedCpt;
        //Récupération des soldes des tiers
        private Boolean RetrievedTrs;

        //Si le fichier de consolidation a été sélectionné, il faut aller chercher les soldes aussi dans la base de consolidation
        private Boolean IsConsolidate;

        //Source des sommes des comptes
        private List<CSumSoldeCpt> SoldeCptList;
        //Source des sommes des tiers
        private List<CSumSoldeTrs> SoldeTrsList;

        /// <summary>
        /// Constructeur de la classe
        /// </summary>
        /// <param name="_dbitype">Le type de la base de données</param>
        /// <param name="_icidbdata">Informations permettant de se connecter à la base de données</param>
        /// <param name="_anneedeb">Année de début de la période de contrôle</param>
        /// <param name="_anneefin">Année de fin de la période de contrôle</param>
        /// <param name="_isconsolidate">Spécifie si on doit utiliser les soldes de la base de consolidation</param>
        internal CAccessMasterfiles(DataBaseZENSADEX _dbitype, InfosConnectZENSADEX _icidbdata, Int32 _anneedeb, Int32 _anneefin, Boolean _isconsolidate)
            : base(_dbitype, _icidbdata)
        {
            // Both cache flags start false, so the first balance lookup of each kind runs the
            // single bulk query. The balance lists stay null until that query finds at least one
            // usable row.
            RetrievedCpt = false;
            RetrievedTrs = false;
            AnneeDebut = _anneedeb;
            AnneeFinal = _anneefin;
            IsConsolidate = _isconsolidate;
        }

        /// <summary>
        /// Méthode privée retournant le type du compte
        /// </summary>
        /// <param name="_isplanlux">Spécifie un type de plan comptable particulier</param>
        /// <param name="_gentype1">Premier caractère du code comptable</param>
        /// <param name="_numclasse">Valeur du champ numéro de classe</param>
        /// <returns>Chaîne représentant le type du compte</returns>
        private String GetTypeCompte(Boolean _isplanlux, String _gentype1, String _numclasse)
        {
            // Returns one of three fixed labels. Every branch assigns one, so the result is never
            // the empty initial value.
            String strtc = "";

            //Plan comptable luxembourgeois
            if (_isplanlux)
            {
                // The class number decides the label here. For example "6" gives Expense, "7"
                // gives Sale, and anything else, including the empty string GetAccountList passes
                // in this mode, gives Asset/Liability.
                if (_numclasse == "6")
                    strtc = "Expense";
                else if (_numclasse == "7")
                    strtc = "Sale";
                else
                    strtc = "Asset/Liability";

                return strtc;
            }

            // Outside the Luxembourg plan, the GenType1 byte is compared in its decimal text form.
            // A byte of 64 arrives as "64" and gives Expense, 71 gives Sale, and a one-digit value
            // such as 6 arrives as "6" and falls to the default.
            switch (_gentype1)
            {
                case "60":
                case "64":
                    strtc = "Expense";
                    break;
                case "70":
                case "71":
                case "73":
                    strtc = "Sale";
                    break;
                default:
                    strtc = "Asset/Liability";
                    break;
            }

            return strtc;
        }

        /// <summary>
        /// Méthode privée retournant tous les soldes des comptes dans une liste
        /// </summary>
        private void GetAllTheSoldeCpt()
        {
            // The bulk load runs at most once per instance once it has completed. Later calls
            // return at once and reuse SoldeCptList.
            if (RetrievedCpt == true)
                return;

            String strsql = "";

            // Outside consolidation, only the SOLDE table is read, and its CodePC column is
            // renamed IdftPC so both queries expose the same grouping key.
            if (IsConsolidate == false)
            {
                // The inner UNION ALL puts opening rows (AnneeDebut, CodePeriode 0) and closing
                // rows (AnneeFinal, listed periods) into separate columns, with 0.00 fillers on
                // the other side. The outer SUM then adds them per account. UNION ALL keeps
                // duplicate rows, so repeated rows are all counted. When AnneeDebut equals
                // AnneeFinal, period 0 rows feed both the opening and the closing sums.
                strsql = "SELECT IdftPC, SUM(MontantOuvertureD) AS SommeOuvertureD, SUM(MontantOuvertureC) AS SommeOuvertureC, " +
                          "SUM(MontantFermetureD) AS SommeFermetureD, SUM(MontantFermetureC) AS SommeFermetureC FROM " +
                          "( " +
                          "      SELECT CodePC AS IdftPC, MontantD AS MontantOuvertureD, MontantC AS MontantOuvertureC, 0.00 AS MontantFermetureD, 0.00 AS MontantFermetureC " +
                          "      FROM SOLDE " +
                          "      WHERE (Annee = " + AnneeDebut + ") AND (CodePeriode = 0) " +
                          "      UNION ALL " +
                          "      SELECT CodePC AS IdftPC, 0.00 AS MontantOuvertureD, 0.00 AS MontantOuvertureC, MontantD AS MontantFermetureD, MontantC AS MontantFermetureC " +
                          "      FROM SOLDE " +
                          "      WHERE (Annee = " + AnneeFinal + ") AND (CodePeriode IN (0, 255, 256)) " +
                          ") AS SOLDECPT GROUP BY IdftPC ORDER BY IdftPC ";
            }
            else
            {
                // The consolidated query reads SOLDE by its IdftPC column and adds the same
                // opening and closing selections from SLDCPT_CSD. Amounts from both tables for the
                // same IdftPC end up in one group, so one list entry holds their combined sums.
                strsql = "SELECT IdftPC, SUM(MontantOuvertureD) AS SommeOuvertureD, SUM(MontantOuvertureC) AS SommeOuvertureC, " +
                         "SUM(MontantFermetureD) AS SommeFermetureD, SUM(MontantFermetureC) AS SommeFermetureC FROM " +
                         "( " +
                         "      SELECT IdftPC, MontantD AS MontantOuvertureD, MontantC AS MontantOuvertureC, 0.00 AS MontantFermetureD, 0.00 AS MontantFermetureC " +
                         "      FROM SOLDE " +
                         "      WHERE (Annee = " + AnneeDebut + ") AND (CodePeriode = 0) " +
                         "      UNION ALL " +
                         "      SELECT IdftPC, 0.00 AS MontantOuvertureD, 0.00 AS MontantOuvertureC, MontantD AS MontantFermetureD, MontantC AS MontantFermetureC " +
                         "      FROM SOLDE " +
                         "      WHERE (Annee = " + AnneeFinal + ") AND (CodePeriode IN (0, 255, 256)) " +
                         "      UNION ALL " +
                         "      SELECT IdftPC, MontantD AS MontantOuvertureD, MontantC AS MontantOuvertureC, 0.00 AS MontantFermetureD, 0.00 AS MontantFermetureC " +
                         "      FROM SLDCPT_CSD " +
                         "      WHERE (Annee = " + AnneeDebut + ") AND (CodePeriode = 0) " +
                         "      UNION ALL " +
                         "      SELECT IdftPC, 0.00 AS MontantOuvertureD, 0.00 AS MontantOuvertureC, MontantD AS MontantFermetureD, MontantC AS MontantFermetureC " +
                         "      FROM SLDCPT_CSD " +
                         "      WHERE (Annee = " + AnneeFinal + ") AND (CodePeriode IN (0, 255, 256)) " +
                         ") AS SOLDECPT GROUP BY IdftPC ORDER BY IdftPC ";
            }

            using OleDbConnection adoconn = TheNewConnection();
            // The connection comes from the base class. The using declaration disposes it when the
            // method exits, including when an exception leaves the read loop.
            adoconn.Open();
            OleDbCommand command = new OleDbCommand(strsql, adoconn);
            OleDbDataReader ireader = command.ExecuteReader();

            // The query orders by IdftPC. The list follows that order, but lookups use Find, so
            // order does not affect the result.
            while (ireader.Read())
            {
                try
                {
                    String strcodecpt = "";
                    Double smouvd = 0;
                    Double smouvc = 0;
                    Double smfermd = 0;
                    Double smfermc = 0;

                    // NULL columns keep their defaults: an empty code and zero amounts. The code
                    // is trimmed before storing, and later lookups compare it with exact string
                    // equality.
                    if (ireader.IsDBNull(0) == false) strcodecpt = ireader.GetString(0).Trim();
                    if (ireader.IsDBNull(1) == false) smouvd = ireader.GetDouble(1);
                    if (ireader.IsDBNull(2) == false) smouvc = ireader.GetDouble(2);
                    if (ireader.IsDBNull(3) == false) smfermd = ireader.GetDouble(3);
                    if (ireader.IsDBNull(4) == false) smfermc = ireader.GetDouble(4);

                    // Rows without an account code are dropped. The list is created only on the
                    // first kept row, so an empty result leaves SoldeCptList null and every lookup
                    // yields zeros.
                    if (strcodecpt != "")
                    {
                        if (SoldeCptList == null)
                            SoldeCptList = new List<CSumSoldeCpt>();

                        SoldeCptList.Add(new CSumSoldeCpt(strcodecpt, smouvd, smouvc, smfermd, smfermc));
                    }
                }
                catch (Exception _ex)
                {
                    throw _ex;
                }
            }

            ireader.Close();
            // RetrievedCpt is set only after the reader has been read to the end. An exception
            // during the read leaves the flag false.
            adoconn.Close();

            //Récupération de tous les soldes effectuée
            RetrievedCpt = true;
        }

        /// <summary>
        /// Méthode privée retournant les soldes d'un compte particulier
        /// </summary>
        /// <param name="_idftpc">Identifiant du compte</param>
        /// <param name="_soldeouvd">Solde d'ouverture débit</param>
        /// <param name="_soldeouvc">Solde d'ouverture crédit</param>
        /// <param name="_soldefind">Solde de fermeture débit</param>
        /// <param name="_soldefinc">Solde de fermeture credit</param>
        private void GetSoldeCompte(String _idftpc, ref Double _soldeouvd, ref Double _soldeouvc, ref Double _soldefind, ref Double _soldefinc)
        {
            // This is the lazy trigger for the bulk load. The first account lookup pays for the
            // query, and later lookups only search the in-memory list.
            if (RetrievedCpt == false)
                GetAllTheSoldeCpt();

            // The four outputs are cleared before any lookup. An account with no balance entry, or
            // with a null list, therefore reports zero on all four.
            _soldeouvd = 0;
            _soldeouvc = 0;
            _soldefind = 0;
            _soldefinc = 0;

            if (SoldeCptList != null)
            {
                Double smouvd = 0;
                Double smouvc = 0;
                Double smfermd = 0;
                Double smfermc = 0;

                //Récupération des valeurs
                CSumSoldeCpt SumSoldeCpt = SoldeCptList.Find(delegate(CSumSoldeCpt ssc) { return ssc.IdftPC == _idftpc; });
                // Find returns the first entry whose IdftPC equals the argument exactly, or null.
                // Because the query groups by IdftPC, there is at most one entry per code.
                if (SumSoldeCpt != null)
                {
                    smouvd = SumSoldeCpt.SommeOuvertureD;
                    smouvc = SumSoldeCpt.SommeOuvertureC;
                    smfermd = SumSoldeCpt.SommeFermetureD;
                    smfermc = SumSoldeCpt.SommeFermetureC;
                }

                // The opening debit and credit sums are netted to one side. For example, 1500
                // debit and 400 credit give 1100 debit and 0 credit, and 300 debit and 800 credit
                // give 0 debit and 500 credit. Equal non-zero sums take the debit branch and give
                // 0 and 0.
                if ((smouvd != 0) || (smouvc != 0))
                {
                    // Negative sums are handled by the same comparison. For example, -100 debit
                    // and 0 credit fail the test and give a credit of 100, because Math.Abs is
                    // applied to the difference.
                    if (smouvd >= smouvc)
                    {
                        _soldeouvd = Math.Abs(smouvd - smouvc);
                        _soldeouvc = 0;
                    }
                    else
                    {
                        _soldeouvd = 0;
                        _soldeouvc = Math.Abs(smouvd - smouvc);
                    }
                }

                // Closing sums are netted exactly like the opening ones but independently of them.
                // An account can be a debit at opening and a credit at closing.
                if ((smfermd != 0) || (smfermc != 0))
                {
                    if (smfermd >= smfermc)
                    {
                        _soldefind = Math.Abs(smfermd - smfermc);
                        _soldefinc = 0;
                    }
                    else
                    {
                        _soldefind = 0;
                        _soldefinc = Math.Abs(smfermd - smfermc);
                    }
                }
            }
        }

        /// <summary>
        /// Méthode interne retournant les comptes du plan comptable
        /// </summary>
        /// <returns>Liste de comptes du plan comptable</returns>
        internal CAccount[] GetAccountList(CMasterFiles _masterfiles)
        {
            OleDbDataReader ireader;

            //Connexion à la base de données
            using OleDbConnection adoconn = TheNewConnection();

            //Fichier plan comptable luxembourgeois ou étranger
            Boolean isluxchart = false;

            //Recherche du plan comptable utilisé
            adoconn.Open();
            // Only the first SOCIETE row is read. A TypePlan byte of 4 switches to the Luxembourg
            // chart handling, while no row or any other value keeps the default. GetByte expects
            // the column to be a byte type.
            OleDbCommand getseltype = new OleDbCommand("SELECT TypePlan FROM SOCIETE", adoconn);
            ireader = getseltype.ExecuteReader();
            if (ireader.Read() == true)
                if (ireader.GetByte(0) == 4) isluxchart = true;
            ireader.Close();
            // The connection is closed after the plan-type read and reopened for the account
            // query. The using declaration still owns it for disposal.
            adoconn.Close();

            Int32 icpt = 0;
            // The array stays null until the first account row is read. A chart with no valid
            // accounts for the chosen year therefore returns null, not an empty array.
            CAccount[] accountlist = null;

            //Récupération des comptes
            adoconn.Open();

            //S'il s'agit des années 2020, alors utilisé le plan comptable en vigueur depuis 2020, sinon utiliser la valeur par défaut
            Int32 curyear = 0; //On initialise un plan spécifique à 2009 pour support, avant on détectait les comptes d'ouverture 2009 à 2019 mais maintenant plus depuis 2020
            // Only AnneeDebut picks the chart version, as 2020 from that year onward and 2009
            // before it. For example, a period from 2019 to 2021 reads the accounts valid in 2009.
            if(AnneeDebut >= 2020)
            {
                curyear = 2020;
            }
            else
            {
                curyear = 2009;
            }

            // The year is inserted into the SQL as a number. Only rows whose validity interval
            // contains that year are kept, sorted by Code.
            OleDbCommand getcompteslist = new OleDbCommand("SELECT Idft, Code, Libelle1, CodePCN, GenType1, NumClasse, DateCreation FROM PLAN_COMPTABLE " +
                          "WHERE (AnneeDebValidite <= " + curyear + ") AND (AnneeFinValidite >= " + curyear + ") ORDER BY Code ", adoconn);
            ireader = getcompteslist.ExecuteReader();

            while (ireader.Read())
            {
                // The array grows one slot per row through Array.Resize, which copies the existing
                // elements each time. The element written is always the last, at index icpt - 1.
                icpt = icpt + 1;

                if (accountlist == null)
                    accountlist = new CAccount[icpt];
                else
                    Array.Resize(ref accountlist, icpt);

                accountlist[icpt - 1] = new CAccount(_masterfiles);

                String strgentyp1 = "";
                String strnumclasse = "";

                // Code becomes the exported AccountID. Column 0, Idft, is used only as the key
                // into the balance list. Code, Libelle1 and DateCreation are read without NULL
                // checks, so they must hold values.
                accountlist[icpt - 1].AccountID = ireader.GetString(1);
                accountlist[icpt - 1].AccountDescription = ireader.GetString(2);

                //Code standardisé
                if (isluxchart == false)
                {
                    // For a non-Luxembourg chart, every account is exported with no standard code.
                    // GroupingCategory comes from GenType1, and strnumclasse stays empty for the
                    // type lookup.
                    accountlist[icpt - 1].StandardAccountID = "";
                    accountlist[icpt - 1].AddElementToXML = true;
                    strgentyp1 = ireader.GetByte(4).ToString();
                    accountlist[icpt - 1].GroupingCategory = strgentyp1;
                }
                else
                {
                    // For a Luxembourg chart, the standard code is taken from CodePCN, falling
                    // back to the account code. Both values are trimmed first.
                    String codearetrouver = ireader.GetString(1).Trim();
                    String strcodepcn = ireader.GetString(3).Trim();

                    // If both codes are empty, strcodepcn stays empty and the account is later
                    // flagged as not exported.
                    if ((codearetrouver.Length > 0) || (strcodepcn.Length > 0))
                    {
                        Int32 inombre;
                        try
                        {
                            // The first character must parse as a digit. An empty string makes
                            // Substring throw and a non-digit makes Convert throw, and both cases
                            // end with inombre 0.
                            inombre = Convert.ToInt32(strcodepcn.Substring(0, 1));
                        }
                        catch
                        {
                            inombre = 0;
                        }

                        // A leading 0 or an unreadable CodePCN triggers the fallback to the
                        // account code. For example, CodePCN "" with Code "6150" gives strcodepcn
                        // "6150" and inombre 6.
                        if (inombre == 0)
                        {
                            strcodepcn = codearetrouver;
                            try
                            {
                                inombre = Convert.ToInt32(codearetrouver.Substring(0, 1));
                            }
                            catch
                            {
                                inombre = 0;
                            }
                        }

                        // Only leading digits 1 to 8 are accepted. For example, a code starting
                        // with 9 or 0 clears the standard code, so the account is not exported.
                        if ((inombre <= 0) | (inombre >= 9))
                        {
                            strcodepcn = "";
                        }

                    }

                    accountlist[icpt - 1].StandardAccountID = strcodepcn;

                    // Export is tied to having a standard code. In the Luxembourg branch, an
                    // account is added to the XML only when the code check above left a non-empty
                    // value.
                    if (strcodepcn != "")
                        accountlist[icpt - 1].AddElementToXML = true;
                    else
                        accountlist[icpt - 1].AddElementToXML = false;

                    // The Luxembourg branch groups by NumClasse and leaves strgentyp1 empty.
                    // GetTypeCompte then decides on the class number only.
                    strnumclasse = ireader.GetByte(5).ToString();
                    accountlist[icpt - 1].GroupingCategory = strnumclasse;
                }
                //Fin Code standardisé

                accountlist[icpt - 1].GroupingCode = "";
                // GetTypeCompte receives both strings, but only the one filled by the active
                // branch matters. The isluxchart flag decides which of the two it reads.
                accountlist[icpt - 1].AccountType = GetTypeCompte(isluxchart, strgentyp1, strnumclasse);

                accountlist[icpt - 1].AccountCreationDate = ireader.GetDateTime(6);

                Double soldeouvd = 0;
                Double soldeouvc = 0;
                Double soldefind = 0;
                Double soldefinc = 0;

                // The balance lookup uses the raw Idft value. On the first account this triggers
                // GetAllTheSoldeCpt, which opens a separate connection while this reader is still
                // open.
                GetSoldeCompte(ireader.GetString(0), ref soldeouvd, ref soldeouvc, ref soldefind, ref soldefinc);

                accountlist[icpt - 1].OpeningDebitBalance = soldeouvd;
                accountlist[icpt - 1].OpeningCreditBalance = soldeouvc;
                accountlist[icpt - 1].ClosingDebitBalance = soldefind;
                accountlist[icpt - 1].ClosingCreditBalance = soldefinc;

                // Cancellation is checked after each account. A cancelled run returns null rather
                // than a partial list, and the connection is disposed by the using declaration on
                // that return.
                _masterfiles.GetAuditFile().CancelWorkAction();
                if (_masterfiles.GetAuditFile().IsCancelled)
                    return null;

                // The progress gauge is advanced once per account exported.
                _masterfiles.GetAuditFile().UpdateJauge(2);
            }

            ireader.Close();
            // Returns the filled array in Code order, or null if no account row matched.
            adoconn.Close();

            return accountlist;
        }

        /// <summary>
        /// Méthode privée retournant tous les soldes des tiers dans une liste
        /// </summary>
        private void GetAllTheSoldeTrs()
        {
            // Same one-time guard as for accounts. SoldeTrsList is reused once RetrievedTrs is
            // set.
            if (RetrievedTrs == true)
                return;

            String strsql = "";
            // Balances are grouped per family and third-party code pair. This query has no
            // consolidated variant and does not read IsConsolidate. Its closing periods are
            // limited to 0 and 255.
            strsql = "SELECT CodeTiers, CodeFamille, SUM(MontantOuvertureD) AS SommeOuvertureD, SUM(MontantOuvertureC) AS SommeOuvertureC, " +
                              "SUM(MontantFermetureD) AS SommeFermetureD, SUM(MontantFermetureC) AS SommeFermetureC  FROM " +
                              "( " +
                              "      SELECT CodeFamille, CodeTiers, MontantD AS MontantOuvertureD, MontantC AS MontantOuvertureC, 0.00 AS MontantFermetureD, 0.00 AS MontantFermetureC " +
                              "      FROM SOLDETIERS " +
                              "      WHERE (Annee = " + AnneeDebut + ") AND (CodePeriode = 0) " +
                              "      UNION ALL " +
                              "      SELECT CodeFamille, CodeTiers, 0.00 AS MontantOuvertureD, 0.00 AS MontantOuvertureC, MontantD AS MontantFermetureD, MontantC AS MontantFermetureC " +
                              "      FROM SOLDETIERS " +
                              "      WHERE (Annee = " + AnneeFinal + ") AND (CodePeriode IN (0, 255)) " +
                              ") AS SOLDETRS GROUP BY CodeFamille, CodeTiers ORDER BY CodeFamille, CodeTiers ";

            using OleDbConnection adoconn = TheNewConnection();
            adoconn.Open();
            OleDbCommand command = new OleDbCommand(strsql, adoconn);
            OleDbDataReader ireader = command.ExecuteReader();

            while (ireader.Read())
            {
                try
                {
                    String strcodetiers = "";
                    String strcodefamille = "";
                    Double smouvd = 0;
                    Double smouvc = 0;
                    Double smfermd = 0;
                    Double smfermc = 0;

                    // The outer SELECT lists CodeTiers before CodeFamille, so column 0 is the
                    // third-party code and column 1 the family. Both are trimmed, and NULLs leave
                    // them empty.
                    if (ireader.IsDBNull(0) == false) strcodetiers = ireader.GetString(0).Trim();
                    if (ireader.IsDBNull(1) == false) strcodefamille = ireader.GetString(1).Trim();
                    if (ireader.IsDBNull(2) == false) smouvd = ireader.GetDouble(2);
                    if (ireader.IsDBNull(3) == false) smouvc = ireader.GetDouble(3);
                    if (ireader.IsDBNull(4) == false) smfermd = ireader.GetDouble(4);
                    if (ireader.IsDBNull(5) == false) smfermc = ireader.GetDouble(5);

                    // A row is kept only when both codes are present, because lookups need the
                    // pair to find it.
                    if (strcodetiers != "" && strcodefamille != "")
                    {
                        if (SoldeTrsList == null)
                            SoldeTrsList = new List<CSumSoldeTrs>();

                        // The constructor takes the family first and the third-party code second,
                        // the reverse of the column order read above.
                        SoldeTrsList.Add(new CSumSoldeTrs(strcodefamille, strcodetiers, smouvd, smouvc, smfermd, smfermc));
                    }
                }
                catch (Exception _ex)
                {
                    throw _ex;
                }
            }

            ireader.Close();
            // RetrievedTrs is set only after a complete read, like RetrievedCpt for accounts.
            adoconn.Close();

            //Récupération de tous les soldes effectuée
            RetrievedTrs = true;
        }

        /// <summary>
        /// Méthode privée retournant les soldes d'un tiers particulier
        /// </summary>
        /// <param name="_codefamille">Code de la famille du tiers</param>
        /// <param name="_codetiers">Code du tiers</param>
        /// <param name="_soldeouvd">Solde d'ouverture débit</param>
        /// <param name="_soldeouvc">Solde d'ouverture crédit</param>
        /// <param name="_soldefind">Solde de fermeture débit</param>
        /// <param name="_soldefinc">Solde de fermeture credit</param>
        private void GetSoldeTiers(String _codefamille, String _codetiers, ref Double _soldeouvd, ref Double _soldeouvc, ref Double _soldefind, ref Double _soldefinc)
        {
            // The first third-party lookup loads every third-party balance. Later lookups only
            // search the list.
            if (RetrievedTrs == false)
                GetAllTheSoldeTrs();

            // Outputs are zeroed so that a third party with no balance rows reports zero on all
            // four.
            _soldeouvd = 0;
            _soldeouvc = 0;
            _soldefind = 0;
            _soldefinc = 0;

            if (SoldeTrsList != null)
            {
                Double smouvd = 0;
                Double smouvc = 0;
                Double smfermd = 0;
                Double smfermc = 0;

                //Récupération des valeurs
                CSumSoldeTrs SumSoldeTrs = SoldeTrsList.Find(delegate(CSumSoldeTrs sst) { return ((sst.CodeFamille == _codefamille) & (sst.CodeTiers == _codetiers)); });
                // An entry matches only when both the family and the third-party code are equal.
                // The grouping by that pair leaves at most one candidate.
                if (SumSoldeTrs != null)
                {
                    smouvd = SumSoldeTrs.SommeOuvertureD;
                    smouvc = SumSoldeTrs.SommeOuvertureC;
                    smfermd = SumSoldeTrs.SommeFermetureD;
                    smfermc = SumSoldeTrs.SommeFermetureC;
                }

                // Netting works as for accounts. For example, 200 debit and 950 credit at opening
                // give a credit of 750 and a debit of 0.
                if ((smouvd != 0) || (smouvc != 0))
                {
                    if (smouvd >= smouvc)
                    {
                        _soldeouvd = Math.Abs(smouvd - smouvc);
                        _soldeouvc = 0;
                    }
                    else
                    {
                        _soldeouvd = 0;
                        _soldeouvc = Math.Abs(smouvd - smouvc);
                    }
                }

                // Closing netting is independent of the opening one, and equal non-zero sums give
                // 0 and 0.
                if ((smfermd != 0) || (smfermc != 0))
                {
                    if (smfermd >= smfermc)
                    {
                        _soldefind = Math.Abs(smfermd - smfermc);
                        _soldefinc = 0;
                    }
                    else
                    {
                        _soldefind = 0;
                        _soldefinc = Math.Abs(smfermd - smfermc);
                    }
                }
            }
        }
        
        /// <summary>
        /// Méthode privée retournant les tiers
        /// </summary>
        /// <param name="_masterfiles">La classe des mater_files</param>
        /// <param name="_faiatypetiers">Le type de tiers voulu</param>
        /// <returns>Liste de tiers</returns>
        private CTiers[] GetTiersList(CMasterFiles _masterfiles, FAIATiersType _faiatypetiers)
        {
            String strsql = "";

            OleDbDataReader ireader;

            //Connexion à la bd
            using OleDbConnection adoconn = TheNewConnection();

            // Customers map to family type "41" and suppliers to "40". Any other enum value throws
            // before the connection is opened.
            String strfamily = "";
            switch (_faiatypetiers)
            {
                case FAIATiersType.ttClient:
                    strfamily = "41";
                    break;
                case FAIATiersType.ttFournisseur:
                    strfamily = "40";
                    break;
                default:
                    throw new Exception("Le type de tiers n'a pas été défini!!!");
            }

            Int32 icpt = 0;
            CTiers[] tierslist = null;

            //Récupération des tiers
            adoconn.Open();

            // The two queries differ only in which FAMILLE column joins to PLAN_COMPTABLE.Idft:
            // CodePC normally, IdftPC under consolidation. The inner joins drop third parties
            // whose family or chart row is missing.
            if (IsConsolidate == false)
                strsql = "SELECT T.Code, T.CodeFamille, T.NumeroFiscal, T.Nom, T.Appelation, P.Code AS CodePC, T.Rue, T.Localite, " +
                                       "T.CodePostal, T.CodePays, T.BoitePostale, T.Telephone, T.Telephone2, T.Fax, T.Fax2, T.Email, " +
                                       "T.Email2, T.Site, T.NumeroTVA  FROM TIERS T INNER JOIN FAMILLE F ON (T.CodeFamille = F.Code) " +
                                       "             INNER JOIN PLAN_COMPTABLE P ON (F.CodePC = P.Idft) " +
                                       "WHERE (T.TypeFamille = '" + strfamily + "') ";
            else
                strsql = "SELECT T.Code, T.CodeFamille, T.NumeroFiscal, T.Nom, T.Appelation, P.Code AS CodePC, T.Rue, T.Localite, " +
                                       "T.CodePostal, T.CodePays, T.BoitePostale, T.Telephone, T.Telephone2, T.Fax, T.Fax2, T.Email, " +
                                       "T.Email2, T.Site, T.NumeroTVA  FROM TIERS T INNER JOIN FAMILLE F ON (T.CodeFamille = F.Code) " +
                                       "             INNER JOIN PLAN_COMPTABLE P ON (F.IdftPC = P.Idft) " +
                                       "WHERE (T.TypeFamille = '" + strfamily + "') ";
            
            OleDbCommand gettierslist = new OleDbCommand(strsql, adoconn);
            ireader = gettierslist.ExecuteReader();

            // No ORDER BY is given, so third parties come out in whatever order the provider
            // returns them.
            while (ireader.Read())
            {
                icpt = icpt + 1;

                if (tierslist == null)
                    tierslist = new CTiers[icpt];
                else
                    Array.Resize(ref tierslist, icpt);

                tierslist[icpt - 1] = new CTiers(_masterfiles, _faiatypetiers);

                tierslist[icpt - 1].SelfBillingIndicator = "";
                // The identifier joins the family and the code with a dash. For example, family
                // "CLI" and code "0042" give "CLI-0042".
                tierslist[icpt - 1].TiersID = ireader.GetString(1) + "-" + ireader.GetString(0);
                tierslist[icpt - 1].RegistrationNumber = ireader.GetString(2);
                // The name and the appellation are joined by a space and then trimmed. An empty
                // appellation therefore leaves no trailing space.
                tierslist[icpt - 1].Name = (ireader.GetString(3) + " " + ireader.GetString(4));
                tierslist[icpt - 1].Name = tierslist[icpt - 1].Name.Trim();
                tierslist[icpt - 1].AccountID = ireader.GetString(5);
                
                Double soldeouvd = 0;
                Double soldeouvc = 0;
                Double soldefind = 0;
                Double soldefinc = 0;

                // Family then code are passed in the order GetSoldeTiers expects. The first call
                // triggers the bulk third-party balance load on its own connection.
                GetSoldeTiers(ireader.GetString(1), ireader.GetString(0), ref soldeouvd, ref soldeouvc, ref soldefind, ref soldefinc);

                tierslist[icpt - 1].OpeningDebitBalance = soldeouvd;
                tierslist[icpt - 1].OpeningCreditBalance = soldeouvc;
                tierslist[icpt - 1].ClosingDebitBalance = soldefind;
                tierslist[icpt - 1].ClosingCreditBalance = soldefinc;

                //Structures
                Address[] _address = new Address[1];
                // Fields are set directly on the array element, which only works because Address
                // is used as a value type. The element exists without any new call.
                _address[0].Number = "";
                _address[0].Region = "";
                _address[0].Building = "";
                // One street address is built from the TIERS columns. Number, Region and Building
                // are left empty.
                _address[0].StreetName = ireader.GetString(6);
                _address[0].City = ireader.GetString(7);
                _address[0].PostalCode = ireader.GetString(8);
                _address[0].Country = ireader.GetString(9);
                _address[0].AdditionalAddressDetail = ireader.GetString(10);
                _address[0].AddressType = FAIAAddressType.StreetAddress;

                Contacts[] _contacts = new Contacts[1];
                // Two phone numbers are combined as "first/second" when both are non-blank.
                // Otherwise the first non-blank one is used, and the second is taken as-is when
                // the first is blank. Trim is used only for the tests, so the stored values keep
                // their spaces.
                if (ireader.GetString(11).Trim() != "" && ireader.GetString(12).Trim() != "")
                    _contacts[0].Telephone = ireader.GetString(11) + "/" + ireader.GetString(12);
                else if (ireader.GetString(11).Trim() != "")
                    _contacts[0].Telephone = ireader.GetString(11);
                else
                    _contacts[0].Telephone = ireader.GetString(12);

                // Fax numbers follow the same combining rule as phones. For example, "" and "22
                // 33" give "22 33".
                if (ireader.GetString(13).Trim() != "" && ireader.GetString(14).Trim() != "")
                    _contacts[0].Fax = ireader.GetString(13) + "/" + ireader.GetString(14);
                else if (ireader.GetString(13).Trim() != "")
                    _contacts[0].Fax = ireader.GetString(13);
                else
                    _contacts[0].Fax = ireader.GetString(14);

                // E-mail addresses follow the same rule, so two addresses become one string
                // separated by a slash.
                if (ireader.GetString(15).Trim() != "" && ireader.GetString(16).Trim() != "")
                    _contacts[0].Email = ireader.GetString(15) + "/" + ireader.GetString(16);
                else if (ireader.GetString(15).Trim() != "")
                    _contacts[0].Email = ireader.GetString(15);
                else
                    _contacts[0].Email = ireader.GetString(16);

                _contacts[0].Website = ireader.GetString(17);

                //TaxRegistration
                TaxesRegistration[] _taxrgtn = new TaxesRegistration[1];
                // One tax registration is exported, carrying NumeroTVA, the fixed authority text
                // "AED" and DateTime.MinValue as the verification date. TaxType and TaxNumber are
                // left empty.
                _taxrgtn[0].TaxRegistrationNumber = ireader.GetString(18);
                _taxrgtn[0].TaxType = "";
                _taxrgtn[0].TaxNumber = "";
                _taxrgtn[0].TaxAuthority = "AED";
                _taxrgtn[0].TaxVerificationDate = DateTime.MinValue;

                //BankAccount
                // The array stays null unless at least one bank row is found, and SetData then
                // receives null for the bank accounts.
                BankAccount[] _bkacc = null;

                // The ? placeholders are positional for OLE DB. The parameters must be added in
                // the same order as the placeholders, CodeTiers then CodeFamille, whatever their
                // names.
                strsql = "SELECT NumeroCompte FROM BANQUETIERS WHERE (CodeTiers = ?) AND (CodeFamille = ?) ";
                
                OleDbCommand getbanklist = new OleDbCommand(strsql, adoconn);
                getbanklist.Parameters.AddWithValue("@CodeTiers", ireader.GetString(0));
                getbanklist.Parameters.AddWithValue("@CodeFamille", ireader.GetString(1));
                OleDbDataReader ibreader = getbanklist.ExecuteReader();
                Int32 ibcpt = 0;
                // Each bank row adds one BankAccount holding only its IBANNumber. The array grows
                // by one per row, as the main lists do.
                while (ibreader.Read())
                {
                    ibcpt = ibcpt + 1;

                    if (_bkacc == null)
                        _bkacc = new BankAccount[ibcpt];
                    else
                        Array.Resize(ref _bkacc, ibcpt);

                    _bkacc[ibcpt - 1].IBANNumber = ibreader.GetString(0);

                    // Cancellation is also checked inside the bank loop. A cancel here returns
                    // null for the whole third-party list.
                    _masterfiles.GetAuditFile().CancelWorkAction();
                    if (_masterfiles.GetAuditFile().IsCancelled)
                        return null;
                }
                ibreader.Close();

                // The four sub-arrays are attached together. The bank array may be null when the
                // third party has no bank rows.
                tierslist[icpt - 1].SetData(_address, _contacts, _taxrgtn, _bkacc);

                //Mise à jour de la barre de défilement
                _masterfiles.GetAuditFile().CancelWorkAction();
                // This check runs once per third party after its bank accounts are read. The gauge
                // advances only when the run has not been cancelled.
                if (_masterfiles.GetAuditFile().IsCancelled)
                    return null;

                _masterfiles.GetAuditFile().UpdateJauge(2);
            }

            ireader.Close();
            adoconn.Close();

            // Returns the array of matched third parties, or null when none matched the family
            // type.
            return tierslist;
        }

        /// <summary>
        /// Méthode interne retournant les clients
        /// </summary>
        /// <param name="_masterfiles">La classe des mater_files</param>
        /// <returns>Liste des clients</returns>
        internal CTiers[] GetCustomerList(CMasterFiles _masterfiles)
        {
            // Customers are the third parties whose TypeFamille is "41" in GetTiersList.
            return GetTiersList(_masterfiles, FAIATiersType.ttClient);
        }

        /// <summary>
        /// Méthode interne retournant les fournisseurs
        /// </summary>
        /// <param name="_masterfiles">La classe des mater_files</param>
        /// <returns>Liste des fournisseurs</returns>
        internal CTiers[] GetSupplierList(CMasterFiles _masterfiles)
        {
            // Suppliers are the third parties whose TypeFamille is "40" in GetTiersList.
            return GetTiersList(_masterfiles, FAIATiersType.ttFournisseur);
        }

        /// <summary>
        /// Structure des options des TVA
        /// </summary>
        private struct OptionTVA
        {
            /// <summary>
            /// The struct pairs a one-digit code used in the SQL filters with the French label used
            /// in the exported description.
            /// </summary>
            private String _identifiant;
            private String _description;

            /// <summary>
            /// Récupère ou définit l'identifiant du champ
            /// </summary>
            internal String Identifiant
            {
                get { return _identifiant; }
                set { _identifiant = value; }
            }

            /// <summary>
            /// Récupère ou définit la description du champ
            /// </summary>
            internal String Description
            {
                get { return _description; }
                set { _description = value; }
            }
        }

        /// <summary>
        /// Méthode interne retournant les TVA
        /// </summary>
        /// <returns>Liste des TVA</returns>
        internal CTaxTableEntry[] GetTaxTableList(CMasterFiles _masterfiles)
        {
            //Champ typetva = 1
            OptionTVA[] typetva = new OptionTVA[4];
            // These four VAT type codes are concatenated straight into the SQL. They are also
            // concatenated into the exported TaxType.
            typetva[0].Identifiant = "1"; typetva[0].Description = "Achat";
            typetva[1].Identifiant = "2"; typetva[1].Description = "Vente";
            typetva[2].Identifiant = "3"; typetva[2].Description = "TVA payée à l'étranger";
            typetva[3].Identifiant = "4"; typetva[3].Description = "TVA imputée";

            //Champ codemarche = 2
            OptionTVA[] codemarche = new OptionTVA[3];
            // These three market codes are combined with each VAT type, giving twelve combinations
            // in total.
            codemarche[0].Identifiant = "1"; codemarche[0].Description = "Marché Intérieur";
            codemarche[1].Identifiant = "2"; codemarche[1].Description = "Intra-Communautaire";
            codemarche[2].Identifiant = "3"; codemarche[2].Description = "Import/Export";

            Int32 icpt = 0;
            OleDbDataReader ireader;
            CTaxTableEntry[] taxtblelist = null;

            //Connexion à la bd
            using OleDbConnection adoconn = TheNewConnection();

            //Récupération des TVA
            adoconn.Open();

            // Each type and market pair is checked. For example, type "2" with market "3" gives
            // TaxType "23" and the description "Vente - Import/Export".
            for (Int32 i = 0; i < typetva.Length; i++)
            {
                for (Int32 j = 0; j < codemarche.Length; j++)
                {
                    Boolean bexist = false;
                    OleDbCommand getexisttva = new OleDbCommand("SELECT COUNT(*) AS Nombre FROM TVA WHERE (TypeTVA = " + typetva[i].Identifiant + ") AND " +
                                       "(CodeMarche = " + codemarche[j].Identifiant + ")", adoconn);
                    ireader = getexisttva.ExecuteReader();
                    // The count is read as Int32. A missing row or a NULL leaves bexist false, and
                    // the combination is skipped.
                    if (ireader.Read() == true && ireader.IsDBNull(0) == false) bexist = (ireader.GetInt32(0) > 0);
                    ireader.Close();

                    if (bexist == true)
                    {
                        // An entry is created only for combinations with at least one TVA row. The
                        // array therefore holds at most twelve entries and is null when none
                        // exist.
                        icpt = icpt + 1;

                        if (taxtblelist == null)
                            taxtblelist = new CTaxTableEntry[icpt];
                        else
                            Array.Resize(ref taxtblelist, icpt);

                        taxtblelist[icpt - 1] = new CTaxTableEntry(_masterfiles);
                        taxtblelist[icpt - 1].TaxType = typetva[i].Identifiant + codemarche[j].Identifiant;
                        taxtblelist[icpt - 1].Description = typetva[i].Description + " - " + codemarche[j].Description;

                        // The detail array stays null if the join with TAUXTVA returns no rows,
                        // even when the count was positive. SetData then receives null.
                        TaxesCodeDetail[] _taxcodedet = null;

                        OleDbCommand gettvalist = new OleDbCommand("SELECT A.Code, A.Libelle1, A.CodePays, B.Taux, A.DateDebutValidite, A.DateFinalValidite FROM TVA A INNER JOIN TAUXTVA B ON A.CodeTauxTVA = B.Code " + "WHERE (A.TypeTVA = " + typetva[i].Identifiant + ") AND " + "(A.CodeMarche = " + codemarche[j].Identifiant + ")", adoconn);
                        ireader = gettvalist.ExecuteReader();

                        Int32 tvcpt = 0;
                        while (ireader.Read())
                        {
                            tvcpt = tvcpt + 1;

                            if (_taxcodedet == null)
                                _taxcodedet = new TaxesCodeDetail[tvcpt];
                            else
                                Array.Resize(ref _taxcodedet, tvcpt);

                            _taxcodedet[tvcpt - 1].Region = "";
                            _taxcodedet[tvcpt - 1].TaxCode = ireader.GetString(0);
                            _taxcodedet[tvcpt - 1].Description = ireader.GetString(1);
                            _taxcodedet[tvcpt - 1].Country = ireader.GetString(2);
                            // The rate is read with GetDecimal, so the Taux column must be of a
                            // decimal type.
                            _taxcodedet[tvcpt - 1].TaxPercentage = ireader.GetDecimal(3);

                            DateTime dttmstart;
                            // The start date is read as a date and falls back to parsing an
                            // eight-character yyyyMMdd string. A value of 1900-01-01 is exported
                            // as DateTime.MinValue. If the string does not parse either, the
                            // exception leaves the method.
                            DateTime dttmbegin = DateTime.ParseExact("19000101", "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                            try
                            {
                                dttmstart = ireader.GetDateTime(4);
                            }
                            catch
                            {
                                dttmstart = DateTime.ParseExact(ireader.GetString(4).Trim(), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                            }
                            if (dttmstart == dttmbegin) dttmstart = DateTime.MinValue;
                            _taxcodedet[tvcpt - 1].EffectiveDate = dttmstart;

                            DateTime dttmstop;
                            // The end date uses the same two-step read. A value of 2099-01-01 is
                            // exported as DateTime.MinValue.
                            DateTime dttmfinish = DateTime.ParseExact("20990101", "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                            try
                            {
                                dttmstop = ireader.GetDateTime(5);
                            }
                            catch
                            {
                                dttmstop = DateTime.ParseExact(ireader.GetString(5).Trim(), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                            }
                            if (dttmstop == dttmfinish) dttmstop = DateTime.MinValue;
                            _taxcodedet[tvcpt - 1].ExpirationDate = dttmstop;

                            //Mise à jour de la barre de défilement
                            _masterfiles.GetAuditFile().CancelWorkAction();
                            if (_masterfiles.GetAuditFile().IsCancelled)
                                return null;

                            // The gauge advances once per VAT code detail row, not once per type
                            // and market combination.
                            _masterfiles.GetAuditFile().UpdateJauge(2);
                        }
                        ireader.Close();

                        taxtblelist[icpt - 1].SetData(_taxcodedet);
                    }

                    // Cancellation is checked after every combination, including those with no TVA
                    // rows.
                    _masterfiles.GetAuditFile().CancelWorkAction();
                    if (_masterfiles.GetAuditFile().IsCancelled)
                        return null;
                }
            }

            // Only the connection is closed here. Every reader was closed inside the loops.
            adoconn.Close();

            // Returns the VAT table entries in type-then-market order, or null when no combination
            // exists.
            return taxtblelist;
        }

        /// <summary>
        /// Class interne servant de source de données pour la gestion des soldes par comptes
        /// </summary>
        private class CSumSoldeCpt
        {
            //Idft du plan comptable
            private String idftpc;

            //Somme de l'ouverture débit
            private Double sumouvertured;
            //Somme de l'ouverture crédit
            private Double sumouverturec;
            //Somme de la fermeture débit
            private Double sumfermetured;
            //Somme de la fermeture crédit
            private Double sumfermeturec;

            /// <summary>
            /// Retourne l'identifiant du plan comptable
            /// </summary>
            internal String IdftPC { get { return idftpc; } }

            /// <summary>
            /// Retourne la somme de l'ouverture débit
            /// </summary>
            internal Double SommeOuvertureD { get { return sumouvertured; } }

            /// <summary>
            /// Retourne la somme de l'ouverture crédit
            /// </summary>
            internal Double SommeOuvertureC { get { return sumouverturec; } }

            /// <summary>
            /// Retourne la somme de la fermeture débit
            /// </summary>
            internal Double SommeFermetureD { get { return sumfermetured; } }

            /// <summary>
            /// Retourne la somme de la fermeture crédit
            /// </summary>
            internal Double SommeFermetureC { get { return sumfermeturec; } }

            /// <summary>
            /// Constructeur de la classe
            /// </summary>
            /// <param name="_idftpc">L'identifiant du plan comptable</param>
            /// <param name="_sumouvred">La somme de l'ouverture débit</param>
            /// <param name="_sumouvrec">La somme de l'ouverture crédit</param>
            /// <param name="_sumfermed">La somme de la fermeture débit</param>
            /// <param name="_sumfermec">La somme de la fermeture crédit</param>
            internal CSumSoldeCpt(String _idftpc, Double _sumouvred, Double _sumouvrec, Double _sumfermed, Double _sumfermec)
            {
                // Values are stored as given and exposed through getters only. List entries
                // therefore keep the sums returned by the bulk query.
                idftpc = _idftpc;
                sumouvertured = _sumouvred;
                sumouverturec = _sumouvrec;
                sumfermetured = _sumfermed;
                sumfermeturec = _sumfermec;
            }
        }

        /// <summary>
        /// Class interne servant de source de données pour la gestion des soldes par tiers fournisseur et client
        /// </summary>
        private class CSumSoldeTrs
        {
            //Code du tiers et code de sa famille
            private String codetiers;
            /// <summary>
            /// Together with codetiers, this forms the key that GetSoldeTiers matches.
            /// </summary>
            private String codefamille;

            //Somme de l'ouverture débit
            private Double sumouvertured;
            //Somme de l'ouverture crédit
            private Double sumouverturec;
            //Somme de la fermeture débit
            private Double sumfermetured;
            //Somme de la fermeture crédit
            private Double sumfermeturec;

            /// <summary>
            /// Retourne le code du tiers
            /// </summary>
            internal String CodeTiers { get { return codetiers; } }

            /// <summary>
            /// Retourne le code de la famille du tiers
            /// </summary>
            internal String CodeFamille { get { return codefamille; } }

            /// <summary>
            /// Retourne la somme de l'ouverture débit
            /// </summary>
            internal Double SommeOuvertureD { get { return sumouvertured; } }

            /// <summary>
            /// Retourne la somme de l'ouverture crédit
            /// </summary>
            internal Double SommeOuvertureC { get { return sumouverturec; } }

            /// <summary>
            /// Retourne la somme de la fermeture débit
            /// </summary>
            internal Double SommeFermetureD { get { return sumfermetured; } }

            /// <summary>
            /// Retourne la somme de la fermeture crédit
            /// </summary>
            internal Double SommeFermetureC { get { return sumfermeturec; } }

            /// <summary>
            /// Constructeur de la classe
            /// </summary>
            /// <param name="_codefamille">Le code de la famille du tiers</param>
            /// <param name="_codetiers">Le code du tiers</param>
            /// <param name="_sumouvred">La somme de l'ouverture débit</param>
            /// <param name="_sumouvrec">La somme de l'ouverture crédit</param>
            /// <param name="_sumfermed">La somme de la fermeture débit</param>
            /// <param name="_sumfermec">La somme de la fermeture crédit</param>
            internal CSumSoldeTrs(String _codefamille, String _codetiers, Double _sumouvred, Double _sumouvrec, Double _sumfermed, Double _sumfermec)
            {
                // The constructor takes the family first. GetAllTheSoldeTrs passes the trimmed
                // family and third-party codes in that order.
                codetiers = _codetiers;
                codefamille = _codefamille;
                sumouvertured = _sumouvred;
                sumouverturec = _sumouvrec;
                sumfermetured = _sumfermed;
                sumfermeturec = _sumfermec;
            }
        }
    }
}
