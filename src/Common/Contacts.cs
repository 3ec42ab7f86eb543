using System;

namespace FAIAObjects.Common
{
	/// <summary>
	/// Phone, fax and email are capped; Person is a public field, so changes to a copy do not reach
	/// the original struct.
	/// </summary>
	internal struct Contacts
	{
		private string _fax;
		private string _email;
		private string _website;
		private string _telephone;

		internal ContactPerson Person;

		internal string Telephone
		{
			get
			{
				return _telephone;
			}
			set
			{
				uint nbCars = 18;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_telephone = newvalue;
				else
					_telephone = newvalue.Trim().Substring(0, (int) nbCars);
			}
		}

		internal string Fax
		{
			get
			{
				return _fax;
			}
			set
			{
				uint nbCars = 18;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_fax = newvalue;
				else
					_fax = newvalue.Trim().Substring(0, (int) nbCars);
			}
		}

		internal string Email
		{
			get
			{
				return _email;
			}
			set
			{
				uint nbCars = 70;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_email = newvalue;
				else
					_email = newvalue.Trim().Substring(0, (int) nbCars);
			}
		}

		internal string Website
		{
			get
			{
				return _website;
			}
			set
			{
				// This setter is the only one in the struct with no length cap and no Trim, so
				// null is accepted here.
				_website = value;
			}
		}
	}
}
