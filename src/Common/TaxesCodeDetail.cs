using System;

namespace FAIAObjects.Common
{
	/// <summary>
	/// One tax code entry; the text setters trim, cap and throw on null, while the date and
	/// percentage setters store values as given.
	/// </summary>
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
				uint nbCars = 9;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_taxcode = newvalue;
				else
					_taxcode = newvalue.Trim().Substring(0, (int) nbCars);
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
				// The description allows up to 256 characters, the longest cap in these structs.
				uint nbCars = 256;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_description = newvalue;
				else
					_description = newvalue.Trim().Substring(0, (int) nbCars);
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
				uint nbCars = 2;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_country = newvalue;
				else
					_country = newvalue.Trim().Substring(0, (int) nbCars);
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
				uint nbCars = 35;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_region = newvalue;
				else
					_region = newvalue.Trim().Substring(0, (int) nbCars);
			}
		}
	}
}
