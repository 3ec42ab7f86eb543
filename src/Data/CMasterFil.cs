/*
 * Writes tax table entries into the audit file's XML output. Each entry carries a type, a
 * description and an array of tax code details, which SetData supplies before writing. The string
 * setters clip trimmed input to fixed lengths. All writing goes through the audit file reached
 * from the master files object, and that object is also asked about cancellation and progress
 * after each detail. A second class writes a SourceDocuments element directly to an audit file.
 */
using FAIAObjects.Common;
using System;

namespace FAIAObjects.Data
{
    class CTaxTableEntry
    {
        CMasterFiles masterfiles;
        TaxesCodeDetail[] taxcodedetaillist;

        string _taxtype;
        internal string TaxType
        {
            get { return _taxtype; }
            set
            {
                // Values whose trimmed length is at most 9 are stored as given, surrounding spaces
                // included; a 12-character trimmed value keeps only its first 9 characters.
                int maxlength = 9;
                if (value.Trim().Length <= maxlength) _taxtype = value;
                else _taxtype = (value.Trim()).Substring(0, maxlength);
            }
        }
        string _description;
        internal string Description
        {
            get { return _description; }
            set
            {
                // Same clipping rule as TaxType, with a limit of 256 characters.
                int maxlength = 256;
                if (value.Trim().Length <= maxlength) _description = value;
                else _description = (value.Trim()).Substring(0, maxlength);
            }
        }
        internal CTaxTableEntry(CMasterFiles _masterfiles)
        {
            masterfiles = _masterfiles;
        }
        /// <summary>
        /// SetData must run first, because the loop walks the array it stores.
        /// </summary>
        internal void FAIACreateXMLElement()
        {
            // TaxTableEntry line -------------------------------------------
            masterfiles.GetAuditFile().FAIAXMLWriteStartElement("TaxTableEntry");

            masterfiles.GetAuditFile().FAIAXMLWriteElement("TaxType", TaxType);
            masterfiles.GetAuditFile().FAIAXMLWriteElement("Description", Description);

            // TaxCodeDetails lines -----------------------------------------
            foreach (TaxesCodeDetail ln in taxcodedetaillist)
            {
                masterfiles.GetAuditFile().FAIAXMLWriteStartElement("TaxCodeDetails");

                masterfiles.GetAuditFile().FAIAXMLWriteElement("TaxCode", ln.TaxCode);
                masterfiles.GetAuditFile().FAIAXMLWriteElement("EffectiveDate", ln.EffectiveDate);
                masterfiles.GetAuditFile().FAIAXMLWriteElement("ExpirationDate", ln.ExpirationDate);
                masterfiles.GetAuditFile().FAIAXMLWriteElement("Description", ln.Description);
                masterfiles.GetAuditFile().FAIAXMLWriteElement("TaxPercentage", ln.TaxPercentage, 2);
                // Null, empty or whitespace-only countries are written as n/a instead of a blank
                // element.
                if (String.IsNullOrEmpty(ln.Country) || String.IsNullOrWhiteSpace(ln.Country))
                {
                    masterfiles.GetAuditFile().FAIAXMLWriteElement("Country", "n/a");
                }
                else
                {
                    masterfiles.GetAuditFile().FAIAXMLWriteElement("Country", ln.Country);
                }
                masterfiles.GetAuditFile().FAIAXMLWriteElement("Region", ln.Region);

                masterfiles.GetAuditFile().FAIAXMLWriteEndElement();

                // Cancellation is checked after each detail is closed; returning here skips the
                // closing TaxTableEntry tag.
                masterfiles.GetAuditFile().CancelWorkAction();
                if (masterfiles.GetAuditFile().IsCancelled) return;

                // Progress advances by one for each detail written.
                masterfiles.GetAuditFile().UpdateJauge(1);
            }

            masterfiles.GetAuditFile().FAIAXMLWriteEndElement();
        }
        internal void SetData(TaxesCodeDetail[] _taxcodedetaillist)
        {
            taxcodedetaillist = _taxcodedetaillist;
        }
    }
    internal class CSourcesDocuments
    {
        CAuditFile auditfile;
        internal CSourcesDocuments(CAuditFile _auditfile)
        {
            auditfile = _auditfile;
        }
        internal CAuditFile GetAuditFile()
        {
            return auditfile;
        }
        internal void FAIABuildXMLElement()
        {
            if (auditfile.IsCancelled) return;
        }
        internal void FAIACreateXMLElement()
        {
            // Writes an empty SourceDocuments element: its start tag followed at once by its end
            // tag.
            auditfile.FAIAXMLWriteStartElement("SourceDocuments");

            auditfile.FAIAXMLWriteEndElement();
        }
    }
}
