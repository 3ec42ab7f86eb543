/*
 * Drives the creation of one audit XML file and offers the XML-writing helpers its sections use.
 * FAIABuildDocument has the header, master files, general ledger entries and source documents
 * gather their data. FAIACreateDocument then opens the writer and has the same sections write
 * themselves, in the same order, inside an AuditFile root element, so the data must be built
 * before it is created. The sections hold this object and call back into its FAIAXMLWrite methods,
 * which do nothing while no writer is open. Cancellation state comes from the owning CMakeFAIAFile
 * and is checked between sections, and progress is reported through UpdateJauge.
 */
using System;
using System.Text;
using System.Xml;
using FAIAObjects.Common;
using FAIAObjects.SqlData;

namespace FAIAObjects.Data
{
	internal class CAuditFile
	{
		/// <summary>
		/// The owner supplies the database parameters, the cancellation state and the progress
		/// gauge; it is set in the constructor.
		/// </summary>
		CMakeFAIAFile makefaiafiles;
		/// <summary>
		/// The writer is open only during FAIACreateDocument and is null at other times, which
		/// turns every write helper into a no-op.
		/// </summary>
		XmlTextWriter FAIAXmlTextWriter;

		CHeader header;
		CMasterFiles masterfiles;
		CSourcesDocuments sourcesdocuments;
		CGeneralLedgerEntries generalledgerentries;

		internal DataBaseZENSADEX DbiTypeOfDb
		{
			get
			{
				return makefaiafiles.FAIAParams.DbiTypeOfDb;
			}
		}

		internal InfosConnectZENSADEX IciInfoOfData
		{
			get
			{
				return makefaiafiles.FAIAParams.IciInfoOfData;
			}
		}

		internal bool IsCancelled
		{
			get
			{
				return makefaiafiles.HasCancelled;
			}
		}

		internal CAuditFile(CMakeFAIAFile _makefaiafiles)
		{
			header = new CHeader(this);
			makefaiafiles = _makefaiafiles;
			masterfiles = new CMasterFiles(this);
			sourcesdocuments = new CSourcesDocuments(this);
			generalledgerentries = new CGeneralLedgerEntries(this);
		}

		internal void FAIACreateDocument(string _xmlfilename)
		{
			bool valretour = true;
			try
			{
				FAIAXmlTextWriter = new XmlTextWriter(_xmlfilename, System.Text.Encoding.UTF8);
				FAIAXmlTextWriter.Formatting = Formatting.Indented;

				FAIAXmlTextWriter.WriteStartDocument();

				// The root element uses the OECD Standard Audit File for Tax 2.00 namespace. The
				// sections write inside it, and WriteEndDocument closes it along with any element
				// still open.
				FAIAXmlTextWriter.WriteStartElement("AuditFile","urn:OECD:StandardAuditFile-Taxation/2.00");
    
				// Cancellation is checked before each section. An early return still passes
				// through finally, which closes the writer, but the partly written file is kept
				// because only a failure clears the flag that triggers deletion.
				if(IsCancelled)
					return;

				header.FAIACreateXMLElement();

				if(IsCancelled)
					return;

				masterfiles.FAIACreateXMLElement();

				if(IsCancelled)
					return;

				generalledgerentries.FAIACreateXMLElement();

				if(IsCancelled)
					return;

				sourcesdocuments.FAIACreateXMLElement();
			
				FAIAXmlTextWriter.WriteEndDocument();
			}
			catch(Exception e)
			{
				// Clearing the flag makes the finally block delete the incomplete file. The error
				// is rethrown as a plain Exception carrying only the message.
				valretour = false;
				throw new Exception(e.Message);
			}
			finally
			{
				if(FAIAXmlTextWriter != null)
				{
					FAIAXmlTextWriter.Flush();
					FAIAXmlTextWriter.Close();
				}

				FAIAXmlTextWriter = null;

				if((valretour == false) && System.IO.File.Exists(_xmlfilename))
				{
					try
					{
						System.IO.File.Delete(_xmlfilename);
					}
					catch(Exception e)
					{
						// A failed delete is printed rather than thrown, since an exception raised
						// inside finally would replace the one already propagating.
						System.Console.WriteLine(e.Message);
					}
				}
			}
		}

		/// <summary>
		/// Gathers the data section by section. Master files must be built before the ledger
		/// entries, because the ledger receives masterfiles.TheAccountList. The ledger gets the
		/// start year and both period dates but not the final year.
		/// </summary>
		internal void FAIABuildDocument(int _anneedebut, DateTime _datedebutper, int _anneefinal, DateTime _datefinalper, bool _isconsolidate)
		{
			try
			{
				if(IsCancelled)
					return;

				header.FAIABuildXMLElement(_anneedebut, _datedebutper, _anneefinal, _datefinalper);

				if(IsCancelled)
					return;

				masterfiles.FAIABuildXMLElement(_anneedebut, _anneefinal, _isconsolidate);

				if(IsCancelled)
					return;
				
				generalledgerentries.FAIABuildXMLElement(_anneedebut, _datedebutper, _datefinalper, _isconsolidate, masterfiles.TheAccountList);

				if(IsCancelled)
					return;

				sourcesdocuments.FAIABuildXMLElement();
			}
			catch(Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		internal void UpdateJauge(int _value)
		{
			makefaiafiles.AddValue(_value);
		}

		internal void CancelWorkAction()
		{
			makefaiafiles.CancelWork();
		}

		internal void FAIAXMLWriteStartElement(string _balisename)
		{
			if(FAIAXmlTextWriter != null)
				FAIAXmlTextWriter.WriteStartElement(_balisename);
		}

		internal void FAIAXMLWriteElement(string _balisename, string _strbalisevalue)
		{
			if(FAIAXmlTextWriter != null)
				FAIAXmlTextWriter.WriteElementString(_balisename, _strbalisevalue);
		}
		
		internal void FAIAXMLWriteElement(string _balisename, int _intbalisevalue)
		{
			if(FAIAXmlTextWriter != null)
			{
				string strbalisevalue = Convert.ToString(_intbalisevalue);
				FAIAXMLWriteElement(_balisename, strbalisevalue);
			}
		}

		internal void FAIAXMLWriteElement(string _balisename, uint _intbalisevalue)
		{
			if(FAIAXmlTextWriter != null)
			{
				string strbalisevalue = Convert.ToString(_intbalisevalue);
				FAIAXMLWriteElement(_balisename, strbalisevalue);
			}
		}

		internal void FAIAXMLWriteElement(string _balisename, DateTime _dtebalisevalue)
		{
			if(FAIAXmlTextWriter != null)
			{
				string strbalisevalue;

				// DateTime.MinValue, the value of an unset date, is written as an empty element;
				// other dates become yyyy-MM-dd without the time.
				if(_dtebalisevalue == DateTime.MinValue)
					strbalisevalue = "";
				else
					strbalisevalue = String.Format("{0:yyyy-MM-dd}", _dtebalisevalue);
				FAIAXMLWriteElement(_balisename, strbalisevalue);
			}
		}

		internal void FAIAXMLWriteElement(string _balisename, double _dblbalisevalue, uint _nbpartdec)
		{
			if(FAIAXmlTextWriter != null)
			{
				string strinitformat, strbalisevalue;
				// Builds a fixed-point format from the decimal count: 0 gives "{0:0}" and 2 gives
				// "{0:0.00}". With 1234.567 and 2 this yields "1234.57", or "1234,57" under a
				// culture with a decimal comma, which Replace turns back into "1234.57". The
				// pattern has no group separators, so the only comma is the decimal one.
				if(_nbpartdec == 0)
					strinitformat = "{0:0}";
				else
				{
					strinitformat = "{0:0.";
					for(uint idec = 1; idec <= _nbpartdec; idec++)
					{
						strinitformat += "0";
					}
					strinitformat += "}";
				}
				strbalisevalue = String.Format(strinitformat, _dblbalisevalue);
				strbalisevalue = strbalisevalue.Replace(",", ".");
				FAIAXMLWriteElement(_balisename, strbalisevalue);
			}
		}

		/// <summary>
		/// Applies the same formatting as the double overload to a decimal.
		/// </summary>
		internal void FAIAXMLWriteElement(string _balisename, decimal _decbalisevalue, uint _nbpartdec)
		{
			if(FAIAXmlTextWriter != null)
			{
				string strinitformat, strbalisevalue;
				if(_nbpartdec == 0)
					strinitformat = "{0:0}";
				else
				{
					strinitformat = "{0:0.";
					for(uint idec = 1; idec <= _nbpartdec; idec++)
					{
						strinitformat += "0";
					}
					strinitformat += "}";
				}
				strbalisevalue = String.Format(strinitformat, _decbalisevalue);
				strbalisevalue = strbalisevalue.Replace(",", ".");
				FAIAXMLWriteElement(_balisename, strbalisevalue);
			}
		}

		/// <summary>
		/// Normalises a country code the same way as the TaxesCodeDetail.Country getter. It
		/// upper-cases and trims the code, widens the single letters B, D, F and L, and maps GR to
		/// EL. The argument must not be null, since ToUpper is called on it directly.
		/// </summary>
		private string FAIAGetCodePays(string _codepays)
		{
			string sPays = _codepays.ToUpper().Trim();
			if(sPays != "")
			{
				if(sPays == "B")
					sPays = "BE";
				if(sPays == "D")
					sPays = "DE";
				if(sPays == "F")
					sPays = "FR";
				if(sPays == "L")
					sPays = "LU";
				if(sPays == "GR")
					sPays = "EL";
			}
			return sPays;
		}

		internal void FAIAXMLWriteElement(string _balisename, Address _addrelementvalue)
		{
			if(FAIAXmlTextWriter != null)
			{
				FAIAXMLWriteStartElement(_balisename);

				FAIAXMLWriteElement("StreetName", _addrelementvalue.StreetName);
				FAIAXMLWriteElement("Number", _addrelementvalue.Number);
				
				FAIAXMLWriteElement("AdditionalAddressDetail", _addrelementvalue.AdditionalAddressDetail);

				FAIAXMLWriteElement("Building", _addrelementvalue.Building);

				// A blank or missing City or PostalCode is written as "n/a", so those two elements
				// are never empty.
				if(_addrelementvalue.City == null || _addrelementvalue.City.Trim() == "")
					FAIAXMLWriteElement("City", "n/a");
				else 
					FAIAXMLWriteElement("City", _addrelementvalue.City);

				if(_addrelementvalue.PostalCode == null || _addrelementvalue.PostalCode.Trim() == "")
					FAIAXMLWriteElement("PostalCode", "n/a");
				else 
					FAIAXMLWriteElement("PostalCode", _addrelementvalue.PostalCode);

				FAIAXMLWriteElement("Region", _addrelementvalue.Region);
				FAIAXMLWriteElement("Country", FAIAGetCodePays(_addrelementvalue.Country));

				// Any AddressType outside the five cases below leaves the element empty.
				string straddrtype = "";
				switch(_addrelementvalue.AddressType)
				{
					case FAIAAddressType.StreetAddress:
						straddrtype = "StreetAddress";
						break;
					case FAIAAddressType.PostalAddress:
						straddrtype = "PostalAddress";
						break;
					case FAIAAddressType.BillingAddress:
						straddrtype = "BillingAddress";
						break;
					case FAIAAddressType.ShipToAddress:
						straddrtype = "ShipToAddress";
						break;
					case FAIAAddressType.ShipFromAddress:
						straddrtype = "ShipFromAddress";
						break;
				}
				FAIAXMLWriteElement("AddressType", straddrtype);

				FAIAXMLWriteEndElement();
			}
		}

		internal void FAIAXMLWriteElement(string _balisename, AmountStruct _amntelementvalue)
		{
			if(FAIAXmlTextWriter != null)
			{
				FAIAXMLWriteStartElement(_balisename);
				
				// The header's default currency is used unless the amount carries a non-blank code
				// of its own, which is written trimmed.
				string csetooutput = header.DefaultCurrencyCode;
				if(_amntelementvalue.CurrencyCode != null && _amntelementvalue.CurrencyCode.Trim() != "")
					csetooutput = _amntelementvalue.CurrencyCode.Trim();
				
				FAIAXMLWriteElement("Amount", _amntelementvalue.Amount, 2);		// Montant en monnaie de tenue de compte
				FAIAXMLWriteElement("CurrencyCode", csetooutput);				// Monnaie de tenue de compte
				FAIAXMLWriteElement("CurrencyAmount", _amntelementvalue.CurrencyAmount, 2);  // Montant en monnaie spécifique
				FAIAXMLWriteElement("ExchangeRate", _amntelementvalue.ExchangeRate, 4);	// Parité
				FAIAXMLWriteEndElement();
			}
		}

		internal void FAIAXMLWriteElement(string _balisename, AnalysisStruct _analelementvalue)
		{
			if(FAIAXmlTextWriter != null)
			{
				FAIAXMLWriteStartElement(_balisename);
				FAIAXMLWriteElement("AnalysisType", _analelementvalue.AnalysisType);
				FAIAXMLWriteElement("AnalysisID", _analelementvalue.AnalysisID);
				FAIAXMLWriteElement("AnalysisAmount", _analelementvalue.AnalysisAmount);
				FAIAXMLWriteEndElement();
			}
		}

		internal void FAIAXMLWriteElement(string _balisename, TaxesInformation _txifelementvalue)
		{
			if(FAIAXmlTextWriter != null)
			{
				FAIAXMLWriteStartElement(_balisename);
				FAIAXMLWriteElement("TaxType", _txifelementvalue.TaxType);
				FAIAXMLWriteElement("TaxCode", _txifelementvalue.TaxCode);
				FAIAXMLWriteElement("TaxPercentage", _txifelementvalue.TaxPercentage, 2);
				FAIAXMLWriteElement("TaxBase", _txifelementvalue.TaxBase, 2);
				FAIAXMLWriteElement("TaxBaseDescription", _txifelementvalue.TaxBaseDescription);
				FAIAXMLWriteElement("TaxAmount", _txifelementvalue.TaxAmount);
				FAIAXMLWriteElement("TaxExemptionReason", _txifelementvalue.TaxExemptionReason);
				FAIAXMLWriteElement("TaxDeclarationPeriod", _txifelementvalue.TaxDeclarationPeriod);
				FAIAXMLWriteEndElement();
			}
		}

		/// <summary>
		/// Closes the most recently opened element, so every start call must be matched by one of
		/// these calls, in reverse order.
		/// </summary>
		internal void FAIAXMLWriteEndElement()
		{
			if(FAIAXmlTextWriter != null)
			{
				FAIAXmlTextWriter.WriteEndElement();
			}
		}
	}
}
