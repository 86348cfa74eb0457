using UnityEngine;

public class AchievementData : MonoBehaviour
{
    public const int achievementCount = 8;
    static string achievementData;

    static TextAsset achievementOriginData;

	public static AchievementStruct[] achievementItems = new AchievementStruct[achievementCount];






    public static void getAchievementData()
    {
        for (int i = 0; i < achievementCount; i++)
        {
            char[] tempSpliter = new char[] { '\n' };
            string line = achievementData.Split(tempSpliter)[i + 1];
            
            achievementItems[i].id = i + 1;
			
			tempSpliter = new char[] { ',' };
            string temStr = line.Split(tempSpliter)[1];
            achievementItems[i].num = int.Parse(temStr);

            tempSpliter = new char[] { ',' };
            temStr = line.Split(tempSpliter)[2];

            tempSpliter = new char[] { ',' };
            string tempRewStr = line.Split(tempSpliter)[4];
            
			// When num is greater than 1, the values and rewards hold '-'-separated tiers parsed
			// in pairs. For example, "100-200-300" with "5-10-20" gives three tiers.
			if (achievementItems[i].num > 1)
	        {
	            tempSpliter = new char[] { '-' };
	            string[] values = temStr.Split(tempSpliter);

	            tempSpliter = new char[] { '-' };
	            string[] rewards = tempRewStr.Split(tempSpliter);

	            achievementItems[i].reward = new int[rewards.Length];
	            achievementItems[i].achieveValue = new int[values.Length];

	            // rewards must have at least as many entries as values, or indexing past the end
	            // of the rewards array throws.
	            for (int j = 0; j < values.Length; j++)
	            {
	                achievementItems[i].achieveValue[j] = int.Parse(values[j]);
	           
	                achievementItems[i].reward[j] = int.Parse(rewards[j]);                
	            }

	        }
	        else
	        {
	            achievementItems[i].achieveValue = new int[]{int.Parse(temStr)};
	           
	            achievementItems[i].reward = new int[]{int.Parse(tempRewStr)};
	        }



            tempSpliter = new char[] { ',' };
            temStr = line.Split(tempSpliter)[3];
            
			
            achievementItems[i].content = temStr;

        }

        GameFuncShow.Instance.FuncShowLogic();
    }

    public static void init()
    {

        achievementOriginData = Resources.Load("gameData/achievementData") as TextAsset;
	    achievementData = achievementOriginData.text;


        Resources.UnloadAsset(achievementOriginData);
        achievementOriginData = null;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        GameFuncShow.Instance.GameShowUpdate();

    }


}
