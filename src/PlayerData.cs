/*
 * Holds one player's saved state: settings, currency, unlocked levels, fixed-size building, trophy
 * and dialog arrays, and a per-level result table. The table lives in a dictionary, and the
 * serialization callbacks copy it into two parallel lists before serializing and rebuild it from
 * them afterwards. Booster counts are not stored here; the booster methods read and write
 * CurrentUser.main and save it to the device.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class PlayerData : ISerializationCallbackReceiver
{	
	
				private string _name;

                private int _highest_level;

				public int relaxedmode = 1;

				public int profileSlotToSave;
				public int selectLevelPage = 1;

				public int gameStarted;

				public float volumeMusic;
				public float volumeSFX;
				public int isFullscreen;

				public int totalScore;

				public int farmLevel;
				public int money;
				public int	crystals;

			    public int maxLevelAvailable;

				public const int buildingSize=17;
				public int[] building=new int[buildingSize];

				public int resetLevel;
				public int scoreMade;
				public int levelJustPlayed;

				public int goldMade;

				public const int trophySize = 10;

				public Trophy[] trophy=new Trophy[trophySize];
				public int[] dialogPlayed=new int[27];


				/// <summary>
				/// Key is the level number; each level keeps only its latest LevelInfo.
				/// </summary>
				private Dictionary<int, LevelInfo> _levels=new Dictionary<int, LevelInfo>();
				public List<int> levels_index = new List<int>();
				public List<LevelInfo> levels_levelinfo = new List<LevelInfo>();

				public int tierBuildings;


	
				public string userSaveKey=string.Empty;
				public string userCheckSumKey=string.Empty;

				public string Name{
					get { return _name; }
					set{_name=value;}
				}

				public int HighestLevel{
					get { return _highest_level; }
					set{_highest_level=value;}
				}

				public Dictionary<int, LevelInfo> Levels {
					get { return _levels; }
				}

				public void AddLevelInfo(int level, int score, int stars){
					LevelInfo levelInfo = new LevelInfo (score, stars);
					_levels [level] = levelInfo;
				}

				public override string ToString ()
				{
					return this.Name + " " + this.HighestLevel + " " + this.Levels.Count;
				}

				public void DebugLevels(int onlyLevel=0){
					
					foreach(KeyValuePair<int, LevelInfo> node in _levels){
						// onlyLevel 0 logs every level; any other value logs just that level.
						if(onlyLevel==0 || (onlyLevel!=0 && onlyLevel==node.Key))
							Debug.Log(node.Value.ToString());
					}
				}

				public void OnBeforeSerialize(){
					levels_index.Clear ();
					levels_levelinfo.Clear ();
					// The lists are cleared first so repeated serialization does not append
					// duplicates; index i of each list belongs to the same level.
					foreach (KeyValuePair<int, LevelInfo> node in _levels){
						levels_index.Add (node.Key);
						levels_levelinfo.Add (node.Value);
					}
				}

				/// <summary>
				/// Requires both lists to be the same length and in matching order; entries are
				/// added to whatever _levels already holds rather than replacing it.
				/// </summary>
				public void OnAfterDeserialize(){
					for(int i=0;i<levels_index.Count;i++){
						_levels [levels_index [i]] = levels_levelinfo [i];
					}
				}


			    public void resetAllLevels()
                {
			        _levels.Clear();
			    }

		public void SetBoosterCount(ItemID booster, int value)
		{
			CurrentUser.main[booster]=value;
			UserUtils.WriteProfileOnDevice (CurrentUser.main);
		}

		public int GetBoosterCount(ItemID booster)
		{
			// Creates an empty user when none is loaded, so a count can be read before any profile
			// load.
			if (CurrentUser.main == null)
				CurrentUser.main = new CurrentUser();

			return CurrentUser.main[booster];
		}

		public void IncreaseBoosterBy(ItemID booster, int val=1)
		{
			// Read, add, write: with 3 boosters and val 2 the stored count becomes 5 and is
			// written to the device.
			SetBoosterCount(booster, GetBoosterCount(booster)+val);
		}


}
