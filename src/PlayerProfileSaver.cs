/*
 * Saves, loads and deletes the player's profile as binary files named profileN.dat under
 * Defines.GetSavePath(), and resets the live profile to defaults. Saving and loading both go
 * through PlayerProfile.control.playerdata, so that singleton must exist first. Loading replaces
 * the PlayerData object wholesale and then reloads CurrentUser.main from the device. During
 * loading, a nested binder limits which types the file may name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


public class PlayerProfileSaver : MonoBehaviour
{
	/// <summary>
	/// Each file method reassigns this before use, so the initial value matters only until the
	/// first call.
	/// </summary>
	string filename = "default.dat";

	/// <summary>
	/// Resolves each type named in the stream and throws SerializationException unless IsAllowed
	/// accepts it, which stops deserialization.
	/// </summary>
	private sealed class ProfileBinder : SerializationBinder
	{
		public override System.Type BindToType(string assemblyName, string typeName)
		{
			System.Type type = System.Type.GetType(typeName + ", " + assemblyName);
			if (type == null || !IsAllowed(type))
				throw new SerializationException("Unexpected type in profile: " + typeName);
			return type;
		}

		/// <summary>
		/// Arrays are judged by element type, and primitives and string pass. Generics pass only as
		/// List, Dictionary, KeyValuePair or System.Collections.Generic equality comparers whose
		/// arguments are allowed. Anything else must come from the assembly of PlayerData or
		/// LevelInfo. Example: List&lt;LevelInfo&gt; passes via List&lt;&gt; and then LevelInfo,
		/// while decimal, which is not primitive, fails.
		/// </summary>
		private static bool IsAllowed(System.Type type)
		{
			if (type.IsArray)
				return IsAllowed(type.GetElementType());
			if (type.IsPrimitive || type == typeof(string))
				return true;
			if (type.IsGenericType)
			{
				System.Type definition = type.GetGenericTypeDefinition();
				// A serialized Dictionary carries its equality comparer, whose generic type or
				// enclosing type is named after EqualityComparer, so those are let through.
				bool comparer = definition.Namespace == "System.Collections.Generic"
					&& (definition.Name.Contains("EqualityComparer")
						|| (definition.DeclaringType != null && definition.DeclaringType.Name.Contains("EqualityComparer")));
				if (definition != typeof(List<>) && definition != typeof(Dictionary<,>) && definition != typeof(KeyValuePair<,>) && !comparer)
					return false;
				foreach (System.Type argument in type.GetGenericArguments())
				{
					if (!IsAllowed(argument))
						return false;
				}
				return true;
			}
			return type.Assembly == typeof(PlayerData).Assembly || type.Assembly == typeof(LevelInfo).Assembly;
		}
	}

    public void deleteProfile(int fileID)
    {
        filename = "profile" + fileID + ".dat";
        string saveFilePath = Defines.GetSavePath() + "/" + filename;
        File.Delete(saveFilePath);
        Debug.Log("File Deleted: " + saveFilePath);
    }

	public void SaveProfile ()
	{
	    if (!Directory.Exists(Defines.GetSavePath()))
	    {
	        Directory.CreateDirectory(Defines.GetSavePath());
            Debug.Log("Save Folder was missing, created now.");
	    }
        filename = "profile" + PlayerProfile.control.playerdata.profileSlotToSave + ".dat";
        
		BinaryFormatter bf = new BinaryFormatter ();
		// FileMode.Create overwrites any existing file for the same slot.
		FileStream file = File.Open (Defines.GetSavePath() + "/" + filename, FileMode.Create);
		bf.Serialize (file, PlayerProfile.control.playerdata);
		file.Close ();
		Debug.Log ("Save file created");
	    // Reached only when serialization did not throw, so the key names a slot whose file was
	    // written.
	    PlayerPrefs.SetInt ("lastProfileUsed", PlayerProfile.control.playerdata.profileSlotToSave);
	}

    public int LoadProfile(int profileSlotToLoad)
    {
        filename = "profile" + profileSlotToLoad + ".dat";

        Debug.Log("Load File");
        if (File.Exists(Defines.GetSavePath() + "/" + filename))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new ProfileBinder();
            FileStream file = File.Open(Defines.GetSavePath() + "/" + filename, FileMode.Open);
            // The finally block closes the stream even when the binder rejects a type; the
            // exception still leaves the method, so CurrentUser.main is not reloaded and no value
            // is returned.
            try { PlayerProfile.control.playerdata =  (PlayerData)bf.Deserialize(file); }
            finally { file.Close(); }
			CurrentUser.main = UserUtils.ReadProfileFromDevice ();
            Debug.Log("Profile Loaded");
            // Returns 1 when a file was found and loaded, and 0 when the slot has no file.
            return 1;
        }
        else
        {   Debug.LogError("nu am gasit fisierul de salvare");
            return 0;
        }
    }

	public void DefaultData()
	{
	    // Resets fields on the existing PlayerData in place; fields not listed here, such as
	    // profileSlotToSave and goldMade, keep their current values.
	    PlayerProfile.control.playerdata.gameStarted = 0;
        PlayerProfile.control.playerdata.volumeMusic = 0.5f;
        PlayerProfile.control.playerdata.volumeSFX = 1f;
        PlayerProfile.control.playerdata.isFullscreen = 1;
        PlayerProfile.control.playerdata.Name = "Default Player";
        PlayerProfile.control.playerdata.totalScore = 0;
        PlayerProfile.control.playerdata.HighestLevel = 0;
        PlayerProfile.control.playerdata.money = 200;
        PlayerProfile.control.playerdata.crystals = 0;
        PlayerProfile.control.playerdata.farmLevel = 1;
		PlayerProfile.control.playerdata.relaxedmode = 1;
		PlayerProfile.control.playerdata.maxLevelAvailable = 1;
        PlayerProfile.control.playerdata.tierBuildings = 0;
		PlayerProfile.control.playerdata.selectLevelPage = 1;

	    for (int i = 0; i < PlayerData.buildingSize; i++)
	    {
	        PlayerProfile.control.playerdata.building[i] = 0;
	    }
		PlayerProfile.control.playerdata.resetAllLevels ();


	    PlayerProfile.control.playerdata.userCheckSumKey = string.Empty;
        PlayerProfile.control.playerdata.userSaveKey = string.Empty;

		// Each trophy is replaced with a fresh Trophy, dropping its progress and any createTrophy
		// setup.
		for(int k=0; k < PlayerData.trophySize; k++)
		{ PlayerProfile.control.playerdata.trophy[k] = new Trophy();}
		
		for (int k=0;k<27;k++) {PlayerProfile.control.playerdata.dialogPlayed[k]=0;}

		PlayerProfile.control.playerdata.levelJustPlayed = 0;
	}
}
