/*
 * Holds one postal address as a value type, with each text field length-limited on assignment and
 * the address type kept as an enum. CAuditFile.FAIAXMLWriteElement reads every field to write an
 * address element. It writes "n/a" for a blank City or PostalCode and normalises Country. Each
 * setter calls Trim on the value, so assigning null throws. A field that is never assigned stays
 * null.
 */
using System;

namespace FAIAObjects.Common
{
	internal struct Address
	{
		private string _streetname;
		private string _streetnumb;
		private string _addinfoname;
		private string _building;
		private string _cityname;
		private string _postalcode;
		private string _region;
		private string _country;
		private FAIAAddressType _addresstyp;

		internal string StreetName
		{
			get
			{
				return _streetname;
			}
			set
			{
				// Values of 70 characters or fewer are stored as given, those that fit only once
				// trimmed are stored trimmed, and longer ones are trimmed, then cut to 70. For
				// example, "  Main St  " is stored with its spaces.
				int nbCars = 70;
				if(value.Trim().Length <= nbCars)
					_streetname = (value.Length <= nbCars) ? value : value.Trim();
				else
					_streetname = value.Trim().Substring(0, nbCars);
			}
		}

		internal string Number
		{
			get
			{
				return _streetnumb;
			}
			set
			{
				// This setter follows the same rule with a limit of 18. A 20-character value with
				// two trailing spaces fits once trimmed and is stored as 18 characters, while 25
				// non-blank characters are cut to the first 18.
				int nbCars = 18;
				if(value.Trim().Length <= nbCars)
					_streetnumb = (value.Length <= nbCars) ? value : value.Trim();
				else
					_streetnumb = value.Trim().Substring(0, nbCars);
			}
		}

		internal string AdditionalAddressDetail
		{
			get
			{
				return _addinfoname;
			}
			set
			{
				int nbCars = 70;
				if(value.Trim().Length <= nbCars)
					_addinfoname = (value.Length <= nbCars) ? value : value.Trim();
				else
					_addinfoname = value.Trim().Substring(0, nbCars);
			}
		}

		internal string Building
		{
			get
			{
				return _building;
			}
			set
			{
				int nbCars = 35;
				if(value.Trim().Length <= nbCars)
					_building = (value.Length <= nbCars) ? value : value.Trim();
				else
					_building = value.Trim().Substring(0, nbCars);
			}
		}

		internal string City
		{
			get
			{
				return _cityname;
			}
			set
			{
				int nbCars = 18;
				if(value.Trim().Length <= nbCars)
					_cityname = (value.Length <= nbCars) ? value : value.Trim();
				else
					_cityname = value.Trim().Substring(0, nbCars);
			}
		}

		internal string PostalCode
		{
			get
			{
				return _postalcode;
			}
			set
			{
				int nbCars = 18;
				if(value.Trim().Length <= nbCars)
					_postalcode = (value.Length <= nbCars) ? value : value.Trim();
				else
					_postalcode = value.Trim().Substring(0, nbCars);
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
					_region = (value.Length <= nbCars) ? value : value.Trim();
				else
					_region = value.Trim().Substring(0, nbCars);
			}
		}

		internal string Country
		{
			get
			{
				return _country;
			}
			set
			{
				// Only two characters are kept, and a one-letter code such as "B" is stored as it
				// is. It is widened to a two-letter code only when CAuditFile.FAIAGetCodePays
				// writes it.
				int nbCars = 2;
				if(value.Trim().Length <= nbCars)
					_country = (value.Length <= nbCars) ? value : value.Trim();
				else
					_country = value.Trim().Substring(0, nbCars);
			}
		}

		internal FAIAAddressType AddressType
		{
			get
			{
				return _addresstyp;
			}
			set
			{
				_addresstyp = value;
			}
		}
	}
}
