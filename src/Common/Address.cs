using System;

namespace FAIAObjects.Common
{
	/// <summary>
	/// Value type holding one address; every text setter caps its field at a fixed length, and a
	/// null value throws because Trim is called before any check.
	/// </summary>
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
				uint nbCars = 70;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_streetname = (newvalue.Length <= nbCars) ? newvalue : newvalue.Trim();
				else
					_streetname = newvalue.Trim().Substring(0, (int) nbCars);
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
				uint nbCars = 18;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_streetnumb = (newvalue.Length <= nbCars) ? newvalue : newvalue.Trim();
				else
					_streetnumb = newvalue.Trim().Substring(0, (int) nbCars);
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
				uint nbCars = 70;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_addinfoname = (newvalue.Length <= nbCars) ? newvalue : newvalue.Trim();
				else
					_addinfoname = newvalue.Trim().Substring(0, (int) nbCars);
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
				uint nbCars = 35;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_building = (newvalue.Length <= nbCars) ? newvalue : newvalue.Trim();
				else
					_building = newvalue.Trim().Substring(0, (int) nbCars);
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
				// The cap is 18 characters; an empty city is replaced by "n/a" only when the
				// address is written, not here.
				uint nbCars = 18;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_cityname = (newvalue.Length <= nbCars) ? newvalue : newvalue.Trim();
				else
					_cityname = newvalue.Trim().Substring(0, (int) nbCars);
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
				uint nbCars = 18;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_postalcode = (newvalue.Length <= nbCars) ? newvalue : newvalue.Trim();
				else
					_postalcode = newvalue.Trim().Substring(0, (int) nbCars);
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
					_region = (newvalue.Length <= nbCars) ? newvalue : newvalue.Trim();
				else
					_region = newvalue.Trim().Substring(0, (int) nbCars);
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
				// Two characters; a one-letter code such as "B" is widened to "BE" only at write
				// time.
				uint nbCars = 2;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_country = (newvalue.Length <= nbCars) ? newvalue : newvalue.Trim();
				else
					_country = newvalue.Trim().Substring(0, (int) nbCars);
			}
		}

		/// <summary>
		/// A default struct holds the enum's zero value, which may map to no known type when
		/// written.
		/// </summary>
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
