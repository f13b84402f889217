/*
 * Scores a finished level with one to three stars and keeps the best score per level in
 * PlayerPrefs. starMethod reads the headshot count and the elapsed time from the scene's FPS
 * object, then dispatches on GameConstants.levelNo to one rule method per level. Each rule sets
 * the static numberOfStars for this run and raises the saved LevelNStars value only when the new
 * score is higher, so replaying a level never lowers it. Callers read numberOfStars after calling
 * starMethod.
 */
using UnityEngine;

public class StarClass : MonoBehaviour
{
    /// <summary>
    /// These statics are filled by starMethod, and the level methods rely on starMethod having set
    /// them first.
    /// </summary>
    private static int timeOfMissionCompleted;
    public static int numberOfStars;
    
    private static int NumberOfHeadShots = 0;

    public static void starMethod()
    {
        // starMethod needs an active FPS object in the scene at the time it is called.
        NumberOfHeadShots = FindObjectOfType<FPS>().totalHeadshots;
        // Elapsed time is the level's entry in LevelSelection.timeSeconds minus the FPS field ss.
        // For example, an entry of 60 and ss of 45 give 15. levelNo must be at least 1 to index
        // the array.
        timeOfMissionCompleted = LevelSelection.timeSeconds[GameConstants.levelNo-1]-FindObjectOfType<FPS>().ss;

        // A levelNo outside 1 to 12 matches no branch, leaving numberOfStars at whatever the
        // previous call set.
        if (GameConstants.levelNo == 1)
            level1();
        if (GameConstants.levelNo == 2)
            level2();
        if (GameConstants.levelNo == 3)
            level3();
        if (GameConstants.levelNo == 4)
            level4();
        if (GameConstants.levelNo == 5)
            level5();

        if (GameConstants.levelNo == 6)
            level6();

        if (GameConstants.levelNo == 7)
            level7();

        if (GameConstants.levelNo == 8)
            level8();

        if (GameConstants.levelNo == 9)
            level9();

        if (GameConstants.levelNo == 10)
            level10();

        if (GameConstants.levelNo == 11)
            level11();
        
        if (GameConstants.levelNo == 12)
            level12();

    }



    static void level1()
    {
        
        // Three stars need exactly one headshot within 20 seconds; anything else earns one, so
        // level 1 never gives two.
        if (NumberOfHeadShots == 1 && timeOfMissionCompleted <= 20)
        {
            // GetInt returns 0 for a key never saved, so the first completion always writes.
            int l1 = PlayerPrefs.GetInt("Level1Stars");
            if (l1 < 3)
            {
                PlayerPrefs.SetInt("Level1Stars", 3);
            }

            numberOfStars = 3;
        }
        else
        {
            int l1 = PlayerPrefs.GetInt("Level1Stars");
            if (l1 < 1)
            {
                PlayerPrefs.SetInt("Level1Stars", 1);
            }

            numberOfStars = 1;
        }
    }
    static void level2()
    {
        // Level 2 tiers: one headshot within 15 seconds earns three, being within 15 seconds alone
        // earns two, otherwise one.
        if (NumberOfHeadShots == 1 && timeOfMissionCompleted <= 15)
        {
            int l2 = PlayerPrefs.GetInt("Level2Stars");
            if (l2 < 3)
            {
                PlayerPrefs.SetInt("Level2Stars", 3);
            }

            numberOfStars = 3;

        }
        else if (timeOfMissionCompleted <= 15)
        {
            int l2 = PlayerPrefs.GetInt("Level2Stars");
            if (l2 < 2)
            {
                PlayerPrefs.SetInt("Level2Stars", 2);
            }

            numberOfStars = 2;

        }
        else
        {
            int l2 = PlayerPrefs.GetInt("Level2Stars");
            if (l2 < 1)
            {
                PlayerPrefs.SetInt("Level2Stars", 1);
            }


            numberOfStars = 1;
        }
    }
    static void level3()
    {
        // Level 3 ignores time. It gives three stars if the FPS flag isFirseBulletTalvonor is set,
        // two if isSecondBulletTalvonor is set with exactly one headshot, otherwise one. Each
        // check calls FindObjectOfType again, so the FPS object must still exist.
        if (FindObjectOfType<FPS>().isFirseBulletTalvonor)
        {
            int l3 = PlayerPrefs.GetInt("Level3Stars");
            if (l3 < 3)
            {
                PlayerPrefs.SetInt("Level3Stars", 3);
            }
            numberOfStars = 3;

        }
        else if (FindObjectOfType<FPS>().isSecondBulletTalvonor && NumberOfHeadShots == 1)
        {
            int l3 = PlayerPrefs.GetInt("Level3Stars");
            if (l3 < 2)
            {
                PlayerPrefs.SetInt("Level3Stars", 2);
            }
            numberOfStars = 2;

        }
        else
        {
            int l3 = PlayerPrefs.GetInt("Level3Stars");
            if (l3 < 1)
            {
                PlayerPrefs.SetInt("Level3Stars", 1);
            }

            numberOfStars = 1;
        }
    }
    static void level4()
    {
        int l4 = PlayerPrefs.GetInt("Level4Stars");
        // Level 4 awards one star per headshot with no upper bound; for example, 2 headshots give
        // 2 stars.
        if (l4 < NumberOfHeadShots)
        {
            PlayerPrefs.SetInt("Level4Stars", NumberOfHeadShots);
        }
        // numberOfStars reports this run even when the saved best is higher.
        numberOfStars = NumberOfHeadShots;
    }
    static void level5()
    {
        // Level 5 bands: 1–10 seconds earns three, 11–20 two, and 21–30 one. A time below 1 or
        // above 30 matches nothing and sets neither numberOfStars nor the saved value.
        if (timeOfMissionCompleted >= 1 && timeOfMissionCompleted <= 10)
        {
            int l5 = PlayerPrefs.GetInt("Level5Stars");
            if (l5 < 3)
            {
                PlayerPrefs.SetInt("Level5Stars", 3);
            }
            numberOfStars = 3;

        }
        else if (timeOfMissionCompleted > 10 && timeOfMissionCompleted <= 20)
        {
            int l5 = PlayerPrefs.GetInt("Level5Stars");
            if (l5 < 2)
            {
                PlayerPrefs.SetInt("Level5Stars", 2);
            }
            numberOfStars = 2;

        }
        else if (timeOfMissionCompleted > 20 && timeOfMissionCompleted <= 30)
        {
            int l5 = PlayerPrefs.GetInt("Level5Stars");
            if (l5 < 1)
            {
                PlayerPrefs.SetInt("Level5Stars", 1);
            }
            numberOfStars = 1;
        }
    }

    static void level6()
    {
        // Level 6: one headshot within 1–10 seconds earns three, any time from 1 to 13 seconds
        // earns two, and everything else, including times under 1, earns one.
        if (NumberOfHeadShots == 1 && timeOfMissionCompleted >= 1 && timeOfMissionCompleted <= 10)
        {
            int l6 = PlayerPrefs.GetInt("Level6Stars");
            if (l6 < 3)
            {
                PlayerPrefs.SetInt("Level6Stars", 3);
            }
            numberOfStars = 3;

        }
        else if (timeOfMissionCompleted >= 1 && timeOfMissionCompleted <= 13)
        {
            int l6 = PlayerPrefs.GetInt("Level6Stars");
            if (l6 < 2)
            {
                PlayerPrefs.SetInt("Level6Stars", 2);
            }

            numberOfStars = 2;
        }
        else
        {
            int l6 = PlayerPrefs.GetInt("Level6Stars");
            if (l6 < 1)
            {
                PlayerPrefs.SetInt("Level6Stars", 1);
            }
            numberOfStars = 1;
        }
    }

    static void level7()
    {
        // Level 7: 1–15 seconds earns three and 16–30 earns two. Longer times and times under 1
        // fall to one star.
        if (timeOfMissionCompleted >= 1 && timeOfMissionCompleted <= 15)
        {
            int l7 = PlayerPrefs.GetInt("Level7Stars");
            if (l7 < 3)
            {
                PlayerPrefs.SetInt("Level7Stars", 3);
            }
            numberOfStars = 3;

        }
        else if (timeOfMissionCompleted > 15 && timeOfMissionCompleted <= 30)
        {
            int l7 = PlayerPrefs.GetInt("Level7Stars");
            if (l7 < 2)
            {
                PlayerPrefs.SetInt("Level7Stars", 2);
            }
            numberOfStars = 2;

        }
        else
        {
            int l7 = PlayerPrefs.GetInt("Level7Stars");
            if (l7 < 1)
            {
                PlayerPrefs.SetInt("Level7Stars", 1);
            }

            numberOfStars = 1;
        }
    }

    static void level8()
    {
        // Level 8: exactly five headshots earns three regardless of time; otherwise 1–15 seconds
        // earns two, and anything else earns one.
        if (NumberOfHeadShots == 5)
        {
            int l8 = PlayerPrefs.GetInt("Level8Stars");
            if (l8 < 3)
            {
                PlayerPrefs.SetInt("Level8Stars", 3);
            }
            numberOfStars = 3;

        }
        else if (timeOfMissionCompleted >= 1 && timeOfMissionCompleted <= 15)
        {
            int l8 = PlayerPrefs.GetInt("Level8Stars");
            if (l8 < 2)
            {
                PlayerPrefs.SetInt("Level8Stars", 2);
            }
  
            numberOfStars = 2;
        }
        else
        {
            int l8 = PlayerPrefs.GetInt("Level8Stars");
            if (l8 < 1)
            {
                PlayerPrefs.SetInt("Level8Stars", 1);
            }

            numberOfStars = 1;
        }

    }

    static void level9()
    {
        // Level 9 needs exactly one headshot for more than one star: within 1–15 seconds it is
        // three, at any other time two.
        if (NumberOfHeadShots == 1 && timeOfMissionCompleted >= 1 && timeOfMissionCompleted <= 15)
        {
            int l9 = PlayerPrefs.GetInt("Level9Stars");
            if (l9 < 3)
            {
                PlayerPrefs.SetInt("Level9Stars", 3);
            }

            numberOfStars = 3;

        }
        else if (NumberOfHeadShots == 1)
        {
            int l9 = PlayerPrefs.GetInt("Level9Stars");
            if (l9 < 2)
            {
                PlayerPrefs.SetInt("Level9Stars", 2);
            }

            numberOfStars = 2;
        }
        else
        {
            int l9 = PlayerPrefs.GetInt("Level9Stars");
            if (l9 < 1)
            {
                PlayerPrefs.SetInt("Level9Stars", 1);
            }

            numberOfStars = 1;
        }
    }

    static void level10()
    {
        // Level 10 gives three stars when the FPS first-bullet flag is set and two when the
        // second-bullet flag is set, each needing exactly one headshot. Without exactly one
        // headshot, nothing is set.
        if (NumberOfHeadShots == 1 && FindObjectOfType<FPS>().isFirseBulletTalvonor)
        {
            int l10 = PlayerPrefs.GetInt("Level10Stars");
            if (l10 < 3)
            {
                PlayerPrefs.SetInt("Level10Stars", 3);
            }

            numberOfStars = 3;

        }
        else if (NumberOfHeadShots == 1 && FindObjectOfType<FPS>().isSecondBulletTalvonor)
        {
            int l10 = PlayerPrefs.GetInt("Level10Stars");
            if (l10 < 2)
            {
                PlayerPrefs.SetInt("Level10Stars", 2);
            }

            numberOfStars = 2;

        }
        else if (NumberOfHeadShots == 1)
        {
            int l10 = PlayerPrefs.GetInt("Level10Stars");
            if (l10 < 1)
            {
                PlayerPrefs.SetInt("Level10Stars", 1);
            }
            numberOfStars = 1;
        }

    }

    static void level11()
    {
        // Level 11 bands: 1–40 seconds earns three, 41–60 earns two, and anything else earns one.
        if (timeOfMissionCompleted >= 1 && timeOfMissionCompleted <= 40)
        {
            int l11 = PlayerPrefs.GetInt("Level11Stars");
            if (l11 < 3)
            {
                PlayerPrefs.SetInt("Level11Stars", 3);
            }

            numberOfStars = 3;

        }
        else if (timeOfMissionCompleted > 40 && timeOfMissionCompleted <= 60)
        {
            int l11 = PlayerPrefs.GetInt("Level11Stars");
            if (l11 < 2)
            {
                PlayerPrefs.SetInt("Level11Stars", 2);
            }

            numberOfStars = 2;

        }
        else
        {
            int l11 = PlayerPrefs.GetInt("Level11Stars");
            if (l11 < 1)
            {
                PlayerPrefs.SetInt("Level11Stars", 1);
            }
            numberOfStars = 1;
        }
    }

    static void level12()
    {
        // Uses the same bands as level 11, stored under Level12Stars.
        if (timeOfMissionCompleted >= 1 && timeOfMissionCompleted <= 40)
        {
            int l12 = PlayerPrefs.GetInt("Level12Stars");
            if (l12 < 3)
            {
                PlayerPrefs.SetInt("Level12Stars", 3);
            }

            numberOfStars = 3;

        }
        else if (timeOfMissionCompleted > 40 && timeOfMissionCompleted <= 60)
        {
            int l12 = PlayerPrefs.GetInt("Level12Stars");
            if (l12 < 2)
            {
                PlayerPrefs.SetInt("Level12Stars", 2);
            }

            numberOfStars = 2;

        }
        else
        {
            int l12 = PlayerPrefs.GetInt("Level12Stars");
            if (l12 < 1)
            {
                PlayerPrefs.SetInt("Level12Stars", 1);
            }

            numberOfStars = 1;
        }
    }
}
