using System;

namespace FAIAObjects.Common
{
	/// <summary>
	/// The only field is the IBAN, capped at 35 characters.
	/// </summary>
	internal struct BankAccount
	{
		private string _ibannumber;

		internal string IBANNumber
		{
			get
			{
				return _ibannumber;
			}
			set
			{
				uint nbCars = 35;
				string newvalue = value;
				if(newvalue.Trim().Length <= nbCars)
					_ibannumber = newvalue;
				else
					_ibannumber = newvalue.Trim().Substring(0, (int) nbCars);
			}
		}
	}
}
