/*
 * Estimates how much output an export will produce, as a weighted row count built from the same
 * year, date range and consolidation choice that the export uses. The constructor only stores
 * these settings. Each read of NombreDonnees opens a new connection and runs the counts again. The
 * total starts at 10 and adds 3 per row of TIERS, of PLAN_COMPTABLE valid for a reference year and
 * of TVA, and 4 per FACTURE_ENTETE row of types 1 to 6 dated in range, plus 4 per matching
 * DOCENT_CSD row when consolidating.
 */
using System;

using System.Data.OleDb;

using FAIAObjects.Common;
using FAIAObjects.Data;

namespace FAIAObjects.SqlData
{
    class CAccessLengthData : CAccessData
    {
        private int anneeselect;
        private bool isconsolidation;
        private DateTime datedebutselect;
        private DateTime datefinalselect;

        public CAccessLengthData(DataBaseZENSADEX _dbitype, InfosConnectZENSADEX _icidbdata, int _annee,
                                    DateTime _datedebut, DateTime _datefinal, bool _isconsolidate)
            : base(_dbitype, _icidbdata)
        {
            anneeselect = _annee;
            datedebutselect = _datedebut;
            datefinalselect = _datefinal;
            isconsolidation = _isconsolidate;
        }
        public int NombreDonnees
        {
            get { return (GetNombreDonnees()); }
        }

        private int GetNombreDonnees()
        {
            OleDbDataReader odbr;

            using OleDbConnection ic = TheNewConnection();
            ic.Open();
            int numLig = 10; //10 lignes de base (à cause de l'entête)

            // tiers
            OleDbCommand cmt = new OleDbCommand("SELECT COUNT(*) FROM TIERS ", ic);
            odbr = cmt.ExecuteReader();
            // COUNT(*) yields one row; if it is null, nothing is added.
            while (odbr.Read())
            {
                if (!odbr.IsDBNull(0))
                    numLig += 3 * odbr.GetInt32(0);
            }
            odbr.Close();

            int annseek = 0;
            // The reference year is 2020 for any selected year from 2020 on, and 2009 before that;
            // an account counts when its validity range includes that year.
            if (anneeselect >= 2020)
                annseek = 2020;
            else
                annseek = 2009;

            // plan comptable
            OleDbCommand cmr = new OleDbCommand("SELECT COUNT(*) FROM PLAN_COMPTABLE WHERE (AnneeDebValidite <= " + annseek +
                ") AND (AnneeFinValidite >= " + annseek + ") ", ic);
            odbr = cmr.ExecuteReader();
            while (odbr.Read())
            {
                if (!odbr.IsDBNull(0))
                    numLig += 3 * odbr.GetInt32(0);
            }
            odbr.Close();

            // tvalist
            OleDbCommand cmv = new OleDbCommand("SELECT COUNT(*) FROM TVA ", ic);
            odbr = cmv.ExecuteReader();
            while (odbr.Read())
            {
                if (!odbr.IsDBNull(0))
                    numLig += 3 * odbr.GetInt32(0);
            }
            odbr.Close();

            // Uses the same yyyyMMdd text bounds as the ledger export, so both ends are inclusive.
            string datedebtext = string.Format("{0:yyyyMMdd}", datedebutselect);
            string datefinaltext = string.Format("{0:yyyyMMdd}", datefinalselect);

            // nombre d'écritures (journal)
            OleDbCommand cme = new OleDbCommand("SELECT COUNT(*) FROM FACTURE_ENTETE WHERE  " +
                " (TypeDocument IN (1, 2, 3, 4, 5, 6)) AND " +
                "       (DateDocument BETWEEN ? AND ?) ", ic);
            cme.Parameters.AddWithValue("?", datedebtext);
            cme.Parameters.AddWithValue("?", datefinaltext);
            odbr = cme.ExecuteReader();
            while (odbr.Read())
            {
                if (!odbr.IsDBNull(0))
                    numLig += 4 * odbr.GetInt32(0);
            }
            odbr.Close();
            if (isconsolidation) // nombre d'écritures (journal) de type consolidation exercice
            {
                OleDbCommand cmg = new OleDbCommand("SELECT COUNT(*) FROM DOCENT_CSD WHERE  " +
                    " (TypeDocument IN (1, 2, 3, 4, 5, 6)) AND " +
                    "       (DateDocument BETWEEN ? AND ?) ", ic);
                cmg.Parameters.AddWithValue("?", datedebtext);
                cmg.Parameters.AddWithValue("?", datefinaltext);
                odbr = cmg.ExecuteReader();
                while (odbr.Read())
                {
                    if (!odbr.IsDBNull(0))
                        numLig += 4 * odbr.GetInt32(0);
                }
                odbr.Close();
            }

            ic.Close();

            // For example, 100 tiers, 200 valid accounts, 5 VAT codes and 50 documents give 10 +
            // 300 + 600 + 15 + 200 = 1125.
            return (numLig);
        }
    }
}
