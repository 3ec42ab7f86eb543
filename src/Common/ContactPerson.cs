/*
 * Holds a contact person's name parts and titles, each limited on assignment. Unlike Address, a
 * value whose trimmed text fits its limit is stored untrimmed, with any surrounding spaces; only a
 * longer one is trimmed and cut. Assigning null throws from Trim, and unassigned fields stay null.
 */
using System;

namespace FAIAObjects.Common
{
	internal struct ContactPerson
	{
		private string _title;
		private string _firstname;
		private string _initiales;
		private string _lastnameprefix;
		private string _lastname;
		private string _birthname;
		private string _salutation;
		private string _othertitles;

		internal string Title
		{
			get
			{
				return _title;
			}
			set
			{
				int nbCars = 9;
				// For example, with the limit of 9, "  Dr  " is kept with its spaces, while a
				// 12-letter title is trimmed and cut to its first 9 letters.
				if(value.Trim().Length <= nbCars)
					_title = value;
				else
					_title = value.Trim().Substring(0, nbCars);
			}
		}

		internal string FirstName
		{
			get
			{
				return _firstname;
			}
			set
			{
				int nbCars = 35;
				// A 40-character value made of 30 letters and 10 spaces has a trimmed length of
				// 30, so all 40 characters are stored even though the limit is 35.
				if(value.Trim().Length <= nbCars)
					_firstname = value;
				else
					_firstname = value.Trim().Substring(0, nbCars);
			}
		}

		internal string Initials
		{
			get
			{
				return _initiales;
			}
			set
			{
				int nbCars = 70;
				if(value.Trim().Length <= nbCars)
					_initiales = value;
				else
					_initiales = value.Trim().Substring(0, nbCars);
			}
		}

		internal string LastNamePrefix
		{
			get
			{
				return _lastnameprefix;
			}
			set
			{
				int nbCars = 18;
				if(value.Trim().Length <= nbCars)
					_lastnameprefix = value;
				else
					_lastnameprefix = value.Trim().Substring(0, nbCars);
			}
		}

		internal string LastName
		{
			get
			{
				return _lastname;
			}
			set
			{
				int nbCars = 70;
				if(value.Trim().Length <= nbCars)
					_lastname = value;
				else
					_lastname = value.Trim().Substring(0, nbCars);
			}
		}

		internal string BirthName
		{
			get
			{
				return _birthname;
			}
			set
			{
				int nbCars = 70;
				if(value.Trim().Length <= nbCars)
					_birthname = value;
				else
					_birthname = value.Trim().Substring(0, nbCars);
			}
		}

		internal string Salutation
		{
			get
			{
				return _salutation;
			}
			set
			{
				int nbCars = 18;
				if(value.Trim().Length <= nbCars)
					_salutation = value;
				else
					_salutation = value.Trim().Substring(0, nbCars);
			}
		}

		internal string OtherTitles
		{
			get
			{
				return _othertitles;
			}
			set
			{
				int nbCars = 18;
				if(value.Trim().Length <= nbCars)
					_othertitles = value;
				else
					_othertitles = value.Trim().Substring(0, nbCars);
			}
		}
	}
}
