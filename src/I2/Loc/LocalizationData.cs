using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace I2.Loc
{
	public enum ePluralType
	{
		Zero,
		One,
		Two,
		Few,
		Many,
		Plural
	};

	/// <summary>
	/// Values combine with bitwise OR. For example, DISABLED | NOT_LOADED is 5.
	/// </summary>
	public enum eLanguageDataFlags : int
	{
		// All these flags need to be powers of 2
		DISABLED		= 1 << 0,
		KEEP_LOADED		= 1 << 1,
		NOT_LOADED		= 1 << 2,
	}
}
