/*
 * Tracks a three-tier achievement: addProgress adds to progress and, when progress reaches
 * progressMax, pays the current tier's reward and moves to the next goal. A trophy does nothing
 * until stillActive is true, and it needs level at least 1; the constructor sets neither.
 */
using System;

[System.Serializable]
public class Trophy
{

    public int ID;

    public string Name;
	public string[] shortDesc;
    public int level;
    public int progress;
    public int progressMax;
    public int[] goal;
    public int[] reward;
    public bool stillActive;
    public int totalRewards;

    public Trophy()
    {
        goal = new int[3];
        reward = new int[3];
		shortDesc = new string[3];
    }

    public void createTrophy(int pID, string pName, string pDesc1, string pDesc2, string pDesc3, int pGoal1, int pGoal2, int pGoal3, int pReward1, int pReward2, int pReward3)
    {
        ID = pID;
        Name = pName;
		shortDesc [0] = pDesc1;
		shortDesc [1] = pDesc2;
		shortDesc [2] = pDesc3;
        goal[0] = pGoal1;
		goal[1] = pGoal2;
		goal[2] = pGoal3;
		reward[0] = pReward1;
		reward[1] = pReward2;
		reward[2] = pReward3;
    }

	public void addProgress(int value){

        if (!stillActive)
            return;

        progress = progress + value;

        // Only one tier is crossed per call. Example with goals 10, 20, 30: at level 1 with
        // progress 8, adding 5 pays reward[0] and moves to level 2 with progress 3 and progressMax
        // 20.
        if(progress>=progressMax && level<3){
            totalRewards = totalRewards + reward[level-1];
            level = level +1;
            progress = progress - progressMax;
			progressMax=goal[level-1];

        }
        // At level 3 the trophy closes once progress reaches or passes progressMax, and the
        // progress stops at the goal.
        if(level==3 && progress >= progressMax){
            stillActive = false;
            progress = progressMax;
            totalRewards = totalRewards + reward[2];
        }
		else{
			// Keeps progressMax in step with the current level's goal after every call that leaves
			// the trophy open.
			progressMax = goal[level-1];
		}


	}		

}
