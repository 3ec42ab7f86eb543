using System;

namespace FAIAObjects.Common
{
	/// <summary>
	/// Tax registration data; text setters cap length and throw on null.
	/// </summary>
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
				uint nbCars = 35;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_registernum = newvalue;
				else
					_registernum = newvalue.Trim().Substring(0, (int) nbCars);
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
				// The tax type is capped at 9 characters, like tax codes in the master files.
				uint nbCars = 9;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_taxtype = newvalue;
				else
					_taxtype = newvalue.Trim().Substring(0, (int) nbCars);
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
				uint nbCars = 35;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_taxnumber = newvalue;
				else
					_taxnumber = newvalue.Trim().Substring(0, (int) nbCars);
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
				uint nbCars = 35;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_taxauthority = newvalue;
				else
					_taxauthority = newvalue.Trim().Substring(0, (int) nbCars);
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
				// DateTime.MinValue is later written as an empty element.
				_taxcheckdate = value;
			}
		}
	}
}
