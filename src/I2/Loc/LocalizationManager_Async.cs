/*
 * Declares bit-valued translation flags, plus interfaces that load a bundle asset by path and type
 * and look up a parameter's value.
 */
using System;
using UnityEngine;

namespace I2.Loc
{
	public enum TranslationFlag : byte
	{
		Normal			= 1,
		AutoTranslated = 1 << 1
	}

    public interface IResourceManager_Bundles
    {
		UnityEngine.Object LoadFromBundle(string path, Type assetType);
    }

	public interface ILocalizationParamsManager
    {
		string GetParameterValue (string Param);
    }
}
