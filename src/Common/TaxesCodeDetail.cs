/*
 * Describes one tax code with its rate, country, region and validity dates. A text setter keeps a
 * value whose trimmed length fits and otherwise trims and cuts it. The Country getter normalises
 * the stored code on each read, the same way as CAuditFile.FAIAGetCodePays, but it also accepts a
 * null field. Dates and the percentage are stored unchecked, so nothing here enforces that
 * EffectiveDate precedes ExpirationDate.
 */
using System;

namespace FAIAObjects.Common
{
	internal struct TaxesCodeDetail
	{
		private string _taxcode;
		private string _description;
		private decimal _taxpercentage;
		private string _country;
		private string _region;
		private DateTime _effectivedate;
		private DateTime _expirationdate;

		internal string TaxCode
		{
			get
			{
				return _taxcode;
			}
			set
			{
				int nbCars = 9;
				if(value.Trim().Length <= nbCars)
					_taxcode = value;
				else
					_taxcode = value.Trim().Substring(0, nbCars);
			}
		}

		internal DateTime EffectiveDate
		{
			get
			{
				return _effectivedate;
			}
			set
			{
				_effectivedate = value;
			}
		}

		internal DateTime ExpirationDate
		{
			get
			{
				return _expirationdate;
			}
			set
			{
				_expirationdate = value;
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
				// A description allows up to 256 characters of trimmed text.
				int nbCars = 256;
				if(value.Trim().Length <= nbCars)
					_description = value;
				else
					_description = value.Trim().Substring(0, nbCars);
			}
		}

		internal decimal TaxPercentage
		{
			get
			{
				return _taxpercentage;
			}
			set
			{
				_taxpercentage = value;
			}
		}

		internal string Country
		{
			get
			{
				// A Country that was never set reads as "". The getter normalises the value: it is
				// upper-cased, one-letter codes are widened, and "GR" becomes "EL". For example,
				// " b" gives "BE".
				string sPays = (_country ?? "").ToUpper().Trim();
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
			set
			{
				// The raw two characters are kept here, and normalisation happens only in the
				// getter, so a stored "gr" reads back as "EL".
				int nbCars = 2;
				if(value.Trim().Length <= nbCars)
					_country = value;
				else
					_country = value.Trim().Substring(0, nbCars);
			}
		}

		internal string Region
		{
			get 
			{
				return _region;
			}
			set
			{
				int nbCars = 35;
				if(value.Trim().Length <= nbCars)
					_region = value;
				else
					_region = value.Trim().Substring(0, nbCars);
			}
		}
	}
}
