/*
 * Holds one tax registration: the registration number, tax type, tax number, issuing authority and
 * the date it was checked. A text setter stores a value as given when its trimmed text fits the
 * limit (35, or 9 for TaxType) and otherwise trims and cuts it. The date is stored unchecked and
 * stays DateTime.MinValue if never set.
 */
using System;

namespace FAIAObjects.Common
{
	internal struct TaxesRegistration
	{
		private string _registernum;
		private string _taxtype;
		private string _taxnumber;
		private string _taxauthority;
		private DateTime _taxcheckdate;

		internal string TaxRegistrationNumber
		{
			get
			{
				return _registernum;
			}
			set
			{
				int nbCars = 35;
				if(value.Trim().Length <= nbCars)
					_registernum = value;
				else
					_registernum = value.Trim().Substring(0, nbCars);
			}
		}

		internal string TaxType
		{
			get
			{
				return _taxtype;
			}
			set
			{
				int nbCars = 9;
				if(value.Trim().Length <= nbCars)
					_taxtype = value;
				else
					_taxtype = value.Trim().Substring(0, nbCars);
			}
		}

		internal string TaxNumber
		{
			get
			{
				return _taxnumber;
			}
			set
			{
				int nbCars = 35;
				if(value.Trim().Length <= nbCars)
					_taxnumber = value;
				else
					_taxnumber = value.Trim().Substring(0, nbCars);
			}
		}

		internal string TaxAuthority
		{
			get
			{
				return _taxauthority;
			}
			set
			{
				int nbCars = 35;
				if(value.Trim().Length <= nbCars)
					_taxauthority = value;
				else
					_taxauthority = value.Trim().Substring(0, nbCars);
			}
		}

		internal DateTime TaxVerificationDate
		{
			get
			{
				return _taxcheckdate;
			}
			set
			{
				_taxcheckdate = value;
			}
		}
	}
}
