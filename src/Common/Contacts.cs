/*
 * Groups a telephone number, fax, email and website with a nested ContactPerson. The text setters
 * follow the same keep-or-trim-and-cut rule as ContactPerson, with limits of 18, 18 and 70.
 */
using System;

namespace FAIAObjects.Common
{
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
				int nbCars = 18;
				if(value.Trim().Length <= nbCars)
					_telephone = value;
				else
					_telephone = value.Trim().Substring(0, nbCars);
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
				int nbCars = 18;
				if(value.Trim().Length <= nbCars)
					_fax = value;
				else
					_fax = value.Trim().Substring(0, nbCars);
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
				int nbCars = 70;
				if(value.Trim().Length <= nbCars)
					_email = value;
				else
					_email = value.Trim().Substring(0, nbCars);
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
				// Website is stored as given, with no length limit and no Trim, so null is
				// accepted here.
				_website = value;
			}
		}
	}
}
