/*
 * Converts a DifficultySettings scriptable object to and from Easy Save 3 data as a set of named
 * properties. The constructor registers this converter in the static Instance.
 * WriteScriptableObject writes twelve keyed values, with ints and floats going through the
 * library's primitive types. ReadScriptableObject walks whatever keys the stream holds, in any
 * order, and assigns each one onto an existing object, so a field missing from the data keeps its
 * current value.
 */
using UnityEngine;
using System;
using ES3Types;

namespace ES3Types
{
	/// <summary>
	/// Easy Save 3 serializer for DifficultySettings. The names listed here, the keys written below
	/// and the cases in the read switch must stay identical, or a saved field stops loading.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"difficultyType", "lives", "startingSouls", "upgradeCostMulti", "startingBlessings", "blessingsPerStage", "monsterHealthMulti", "monsterSpeedMulti", "baseEliteHealthMod", "minArmoredDamage", "regenTickRate", "scoreMultiplier"})]
	public class ES3UserType_DifficultySettings : ES3ScriptableObjectType
	{
		// Set only by the constructor; SaveData reads selectedDifficulty through it.
		public static ES3Type Instance = null;

		// Binds this converter to the DifficultySettings type, which is how the library picks it
		// for that type.
		public ES3UserType_DifficultySettings() : base(typeof(global::DifficultySettings))
		{
			// Each new construction overwrites Instance, so the most recently built converter is
			// the one it holds.
			Instance = this;
		}

		// The write order only fixes the layout of the saved data; the read side finds each value
		// by key, so reordering these lines keeps old saves loadable.
		protected override void WriteScriptableObject(object obj, ES3Writer writer)
		{
			var instance = (DifficultySettings)obj;

			// The enum is stored as its number.
			writer.WriteProperty("difficultyType", (int)instance.difficultyType, ES3Type_int.Instance);
			writer.WriteProperty("lives", instance.lives, ES3Type_int.Instance);
			writer.WriteProperty("startingSouls", instance.startingSouls, ES3Type_int.Instance);
			writer.WriteProperty("upgradeCostMulti", instance.upgradeCostMulti, ES3Type_float.Instance);
			writer.WriteProperty("startingBlessings", instance.startingBlessings, ES3Type_int.Instance);
			writer.WriteProperty("blessingsPerStage", instance.blessingsPerStage, ES3Type_int.Instance);
			writer.WriteProperty("monsterHealthMulti", instance.monsterHealthMulti, ES3Type_float.Instance);
			writer.WriteProperty("monsterSpeedMulti", instance.monsterSpeedMulti, ES3Type_float.Instance);
			// The elite modifier asset is written by reference rather than copied inline.
			writer.WritePropertyByRef("baseEliteHealthMod", instance.baseEliteHealthMod);
			writer.WriteProperty("minArmoredDamage", instance.minArmoredDamage, ES3Type_int.Instance);
			writer.WriteProperty("regenTickRate", instance.regenTickRate, ES3Type_float.Instance);
			writer.WriteProperty("scoreMultiplier", instance.scoreMultiplier, ES3Type_float.Instance);
		}

		// obj is an already existing asset that is changed in place rather than replaced with a
		// new object.
		protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
		{
			var instance = (DifficultySettings)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					case "difficultyType":
						// The stored int is cast straight back, so the number behind each
						// DifficultyType member must stay the same between saving and loading.
						instance.difficultyType = (DifficultyType)reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "lives":
						instance.lives = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "startingSouls":
						instance.startingSouls = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "upgradeCostMulti":
						// Each read type must match its write: float fields use Single with
						// ES3Type_float, and int fields use Int32 with ES3Type_int.
						instance.upgradeCostMulti = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "startingBlessings":
						instance.startingBlessings = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "blessingsPerStage":
						instance.blessingsPerStage = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "monsterHealthMulti":
						instance.monsterHealthMulti = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "monsterSpeedMulti":
						instance.monsterSpeedMulti = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "baseEliteHealthMod":
						// This is read with the generic overload and no primitive ES3Type, which
						// pairs with the by-reference write.
						instance.baseEliteHealthMod = reader.Read<EliteHealthModifier>();
						break;
					case "minArmoredDamage":
						instance.minArmoredDamage = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "regenTickRate":
						instance.regenTickRate = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "scoreMultiplier":
						instance.scoreMultiplier = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					// Unknown keys are skipped so the rest of the asset still loads.
					default:
						reader.Skip();
						break;
				}
			}
		}
	}
}
