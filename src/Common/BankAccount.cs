/*
 * Holds an IBAN as text; the setter trims the value and cuts it to 35 characters only when the
 * trimmed text is longer.
 */
using System;

namespace FAIAObjects.Common
{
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
				int nbCars = 35;
				if(value.Trim().Length <= nbCars)
					_ibannumber = value;
				else
					_ibannumber = value.Trim().Substring(0, nbCars);
			}
		}
	}
}
