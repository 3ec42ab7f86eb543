using System;

namespace FAIAObjects.Common
{
	/// <summary>
	/// Contact details for one person; text setters cap length the same way as Address and throw on
	/// null.
	/// </summary>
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
				// The cap is 9 characters: a longer title is trimmed, then cut.
				uint nbCars = 9;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_title = newvalue;
				else
					_title = newvalue.Trim().Substring(0, (int) nbCars);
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
				uint nbCars = 35;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_firstname = newvalue;
				else
					_firstname = newvalue.Trim().Substring(0, (int) nbCars);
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
				// Initials accept up to 70 characters, the same cap as the last name.
				uint nbCars = 70;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_initiales = newvalue;
				else
					_initiales = newvalue.Trim().Substring(0, (int) nbCars);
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
				uint nbCars = 18;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_lastnameprefix = newvalue;
				else
					_lastnameprefix = newvalue.Trim().Substring(0, (int) nbCars);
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
				uint nbCars = 70;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_lastname = newvalue;
				else
					_lastname = newvalue.Trim().Substring(0, (int) nbCars);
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
				uint nbCars = 70;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_birthname = newvalue;
				else
					_birthname = newvalue.Trim().Substring(0, (int) nbCars);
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
				uint nbCars = 18;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_salutation = newvalue;
				else
					_salutation = newvalue.Trim().Substring(0, (int) nbCars);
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
				// The cap is 18 characters, the same as the salutation.
				uint nbCars = 18;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_othertitles = newvalue;
				else
					_othertitles = newvalue.Trim().Substring(0, (int) nbCars);
			}
		}
	}
}
