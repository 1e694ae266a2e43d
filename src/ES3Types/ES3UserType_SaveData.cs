/*
 * Easy Save 3 custom type that writes a SaveData ScriptableObject property by property and reads
 * it back by name. The constructor stores itself in the static Instance, and the array type below
 * passes that Instance as its element type when it is built. Writing emits every listed property
 * in a fixed order. Reading loops over whatever names the stored data holds, so their order does
 * not matter, properties missing from the data keep the values the object already has, and unknown
 * names are skipped.
 */
using UnityEngine;
using System;
using ES3Types;

namespace ES3Types
{
	/// <summary>
	/// PreserveAttribute keeps this class from being stripped from builds. The names listed in
	/// ES3PropertiesAttribute match the keys used in the write and read methods.
	/// </summary>
	[UnityEngine.Scripting.PreserveAttribute]
	[ES3PropertiesAttribute(new string[]{"mySaveKey", "lifeCount", "soulCount", "blessingCount", "currentStage", "currentWave", "fireTier", "lightningTier", "windTier", "isInEndlessMode", "endlessStageTotal", "endlessWaveNum", "endlessSeed", "endlessHpMulti", "endlessBonusSpeed", "endlessBonusRegen", "endlessBonusArmor", "selectedDifficulty", "mapState", "isInProgress", "currentScore"})]
	public class ES3UserType_SaveData : ES3ScriptableObjectType
	{
		// Stays null until the constructor has run.
		public static ES3Type Instance = null;

		public ES3UserType_SaveData() : base(typeof(global::SaveData))
        {
            Instance = this;
            this.priority = 1;
        }

		protected override void WriteScriptableObject(object obj, ES3Writer writer)
        {
            // If obj is not a SaveData, this cast throws an InvalidCastException.
            var instance = (SaveData)obj;
            
			// Each key string must match a case label in ReadScriptableObject; a key with no
			// matching label is skipped on load, and that field keeps its current value.
			writer.WriteProperty("mySaveKey", instance.mySaveKey, ES3Type_string.Instance);
			writer.WriteProperty("lifeCount", instance.lifeCount, ES3Type_int.Instance);
			writer.WriteProperty("soulCount", instance.soulCount, ES3Type_int.Instance);
			writer.WriteProperty("blessingCount", instance.blessingCount, ES3Type_int.Instance);
			writer.WriteProperty("currentStage", instance.currentStage, ES3Type_int.Instance);
			writer.WriteProperty("currentWave", instance.currentWave, ES3Type_int.Instance);
			writer.WriteProperty("fireTier", instance.fireTier, ES3Type_int.Instance);
			writer.WriteProperty("lightningTier", instance.lightningTier, ES3Type_int.Instance);
			writer.WriteProperty("windTier", instance.windTier, ES3Type_int.Instance);
			writer.WriteProperty("isInEndlessMode", instance.isInEndlessMode, ES3Type_bool.Instance);
			writer.WriteProperty("endlessStageTotal", instance.endlessStageTotal, ES3Type_int.Instance);
			writer.WriteProperty("endlessWaveNum", instance.endlessWaveNum, ES3Type_int.Instance);
			writer.WriteProperty("endlessSeed", instance.endlessSeed, ES3Type_int.Instance);
			writer.WriteProperty("endlessHpMulti", instance.endlessHpMulti, ES3Type_float.Instance);
			writer.WriteProperty("endlessBonusSpeed", instance.endlessBonusSpeed, ES3Type_float.Instance);
			writer.WriteProperty("endlessBonusRegen", instance.endlessBonusRegen, ES3Type_int.Instance);
			writer.WriteProperty("endlessBonusArmor", instance.endlessBonusArmor, ES3Type_int.Instance);
			// These two are written by reference rather than member by member, unlike the plain
			// values around them.
			writer.WritePropertyByRef("selectedDifficulty", instance.selectedDifficulty);
			writer.WritePropertyByRef("mapState", instance.mapState);
			writer.WriteProperty("isInProgress", instance.isInProgress, ES3Type_bool.Instance);
			writer.WriteProperty("currentScore", instance.currentScore, ES3Type_int.Instance);
        }

        protected override void ReadScriptableObject<T>(ES3Reader reader, object obj)
        {
            var instance = (SaveData)obj;
            // Only properties that are present in the stored data are visited.
            foreach(string propertyName in reader.Properties)
            {
                switch(propertyName)
                {
                    
                    case "mySaveKey":
						instance.mySaveKey = reader.Read<System.String>(ES3Type_string.Instance);
						break;
                    case "lifeCount":
						instance.lifeCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
                    case "soulCount":
						instance.soulCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
                    case "blessingCount":
						instance.blessingCount = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
                    case "currentStage":
						instance.currentStage = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
                    case "currentWave":
						instance.currentWave = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
                    case "fireTier":
						instance.fireTier = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
                    case "lightningTier":
						instance.lightningTier = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
                    case "windTier":
						instance.windTier = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
                    case "isInEndlessMode":
						instance.isInEndlessMode = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
                    case "endlessStageTotal":
						instance.endlessStageTotal = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
                    case "endlessWaveNum":
						instance.endlessWaveNum = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
                    case "endlessSeed":
						instance.endlessSeed = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
                    case "endlessHpMulti":
						instance.endlessHpMulti = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
                    case "endlessBonusSpeed":
						instance.endlessBonusSpeed = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
                    case "endlessBonusRegen":
						instance.endlessBonusRegen = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
                    case "endlessBonusArmor":
						instance.endlessBonusArmor = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
                    case "selectedDifficulty":
						// This read goes through the DifficultySettings custom type's Instance,
						// while mapState below is read with only its generic type given.
						instance.selectedDifficulty = reader.Read<DifficultySettings>(ES3UserType_DifficultySettings.Instance);
						break;
                    case "mapState":
						instance.mapState = reader.Read<MapScriptable>();
						break;
                    case "isInProgress":
						instance.isInProgress = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
                    case "currentScore":
						instance.currentScore = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
                    default:
                        // Skip consumes the unknown property's value so that the next name is read
                        // from the right place; data that still holds a removed field loads
                        // without error.
                        reader.Skip();
                        break;
                }
            }
        }
	}


	/// <summary>
	/// Easy Save type for arrays of SaveData.
	/// </summary>
	public class ES3UserType_SaveDataArray : ES3ArrayType
	{
		public static ES3Type Instance;

		/// <summary>
		/// The element type is read from ES3UserType_SaveData.Instance at the moment this
		/// constructor runs, so that type has to be constructed first or the element type is null.
		/// </summary>
		public ES3UserType_SaveDataArray() : base(typeof(SaveData[]), ES3UserType_SaveData.Instance)
		{
			Instance = this;
		}
	}
}
