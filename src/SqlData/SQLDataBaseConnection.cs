/*
 * Declares a three-value database kind enumeration, with zero as none, and a struct of seven
 * public string fields that groups connection details.
 */
using FAIAObjects.Common;

namespace FAIAObjects.SqlData
{
    public enum DataBaseZENSADEX
    {
        dbiNone = 0,
        dbiHfSqlClassic = 1,
        dbiHfSqlCltSrvr = 2
    }

    public struct InfosConnectZENSADEX
    {
        public string LoginSurLaBD;
        public string PasseSurLaBD;
        public string NomBDDossier;
        public string NomServeurBD;
        public string NumeroPortBD;
        public string LeFichAnaWDD;
        public string ChemnDossier;
    }
}
