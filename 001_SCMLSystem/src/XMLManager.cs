/*
 * Saves and loads the player's progress by copying the static PlayerData and StatePlayer fields
 * into a ShadowPlayerData snapshot that FileManager writes, and copying a read snapshot back.
 * writeData targets the grdt name and backupData the grbu name; readData hands both to
 * FileManager, and on handheld builds every name is prefixed with Application.persistentDataPath.
 * After loading, appyDailyItem recomputes daily-item unlocks from today's date, reapplies
 * activated purchases and resets any selection that points at a locked or unbought entry.
 * Collections are matched by ID when restored, so saved entries absent from the current lists are
 * dropped and current entries absent from the save keep their defaults.
 */
using UnityEngine;
using LanreRa;
using System;

/// <summary>
/// This script is created to handle the players save-data related to GameState
/// so that the GameState can store in the xml file and externally accessed 
/// by this XMLManager script
/// </summary>
public static class XMLManager
{
    /// <summary>
    /// Writes the data to the file using FileManager
    /// </summary>
    public static void writeData()
    {
        // Both public writers go through the same private overload and differ only in the relative
        // file name.
        writeData("grdt");
    }

    public static void backupData()
    {
        // Writes the same snapshot as writeData under the second name, which readData also passes
        // to FileManager.
        writeData("grbu");
    }

    /// <summary>
    /// Writes the data to the file using FileManager
    /// </summary>
    /// <param name="path">Path.</param>
    private static void writeData(string path)
    {
        //Create empty PlayerData
        ShadowPlayerData playerdata = new ShadowPlayerData();

        //store player game data to PlayerData
        playerdata.IsPro = PlayerData.IsPro;
        playerdata.TutorialFlag = PlayerData.TutorialFlag;
        playerdata.DistanceRecord = PlayerData.DistanceRecord;
        //item integer
        playerdata.EnergyIntLevel = PlayerData.EnergyIntLevel.CurrentLevel;
        playerdata.EnergyAmtLevel = PlayerData.EnergyAmtLevel.CurrentLevel;
        playerdata.ShieldIntLevel = PlayerData.ShieldIntLevel.CurrentLevel;
        playerdata.ShieldAmtLevel = PlayerData.ShieldAmtLevel.CurrentLevel;
        playerdata.MunchIntLevel = PlayerData.MunchIntLevel.CurrentLevel;
        playerdata.WarpDisLevel = PlayerData.WarpDisLevel.CurrentLevel;
        playerdata.JetIntLevel = PlayerData.JetIntLevel.CurrentLevel;
        playerdata.SplicerIntLevel = PlayerData.SplicerIntLevel.CurrentLevel;
        //level integer
        playerdata.CurrentLevel = PlayerData.CurrentLevel;
        playerdata.CurrentDistance = PlayerData.CurrentDistance;
        playerdata.DailyCompleteCount = PlayerData.DailyCompleteCount;
        //item ability counter
        playerdata.ShieldCount = PlayerData.ShieldCount;
        playerdata.MuncherCount = PlayerData.MuncherCount;
        playerdata.PowerCount = PlayerData.PowerCount;
        playerdata.WarpCount = PlayerData.WarpCount;
        playerdata.JetpackCount = PlayerData.JetpackCount;
        playerdata.SplicerCount = PlayerData.SplicerCount;
        //character counter
        playerdata.JumpCount = PlayerData.JumpCount;
        playerdata.DashCount = PlayerData.DashCount;
        playerdata.AirdashCount = PlayerData.AirdashCount;
        playerdata.DeathCount = PlayerData.DeathCount;
        playerdata.ReviveCount = PlayerData.ReviveCount;
        playerdata.RollCount = PlayerData.RollCount;
        //greenhole counter
        playerdata.GreenHoleCount = PlayerData.GreenHoleCount;
        playerdata.GreenHoleRecord = PlayerData.GreenHoleRecord;
        //currency counter
        playerdata.CoinCount = PlayerData.CoinCount;
        playerdata.CoinSpent = PlayerData.CoinSpent;
        playerdata.DNACount = PlayerData.DNACount;
        playerdata.DNASpent = PlayerData.DNASpent;
        //social flag
        playerdata.RateFlag = PlayerData.RateFlag;
        playerdata.LikeFlag = PlayerData.LikeFlag;
        playerdata.FollowFlag = PlayerData.FollowFlag;
        playerdata.FBConnectFlag = PlayerData.FBConnectFlag;
        //daily challenge
        playerdata.ChallengeID = PlayerData.DailyChallenge.ID;
        playerdata.ChallengeDay = PlayerData.ChallengeDay;
        playerdata.ChallengeMonth = PlayerData.ChallengeMonth;
        playerdata.ChallengeCurrentValue = PlayerData.DailyChallenge.CurrentValue;
        // Enums are stored as ints here and cast back on load, so reordering the enum members
        // would change what old saves mean.
        playerdata.ChallengeStatus = (int)PlayerData.DailyChallenge.Status;
        playerdata.ChallengeModifier = PlayerData.DailyChallenge.Modifier;
        //current selection
        playerdata.SelectedLevel = StatePlayer.SelectedLevel;
        playerdata.SelectedCharacter = StatePlayer.SelectedCharacter;
        playerdata.SelectedMuncher = StatePlayer.SelectedMuncher;
        playerdata.PrevLevel = StatePlayer.PrevLevel;
        playerdata.PrevCharacter = StatePlayer.PrevCharacter;
        playerdata.PrevMuncher = StatePlayer.PrevMuncher;
        //setting game data
        playerdata.EnableBGM = PlayerData.EnableBGM;
        playerdata.EnableSFX = PlayerData.EnableSFX;
        playerdata.EnableVibration = PlayerData.EnableVibration;
        playerdata.SwipeSensitivity = PlayerData.SwipeSensitivity;

        //store all item data
        foreach (CharaData cdata in PlayerData.CharacterDatas)
        {
            ShadowItemData data = new ShadowItemData();
            data.ID = cdata.ID;
            data.Status = (int)cdata.Status;
            playerdata.CharacterDatas.Add(data);
        }
        foreach (MuncherData cdata in PlayerData.MuncherDatas)
        {
            ShadowItemData data = new ShadowItemData();
            data.ID = cdata.ID;
            data.Status = (int)cdata.Status;
            playerdata.MuncherDatas.Add(data);
        }
        foreach (LevelData cdata in PlayerData.LevelDatas)
        {
            ShadowItemData data = new ShadowItemData();
            data.ID = cdata.ID;
            data.Status = (int)cdata.Status;
            data.Flag = cdata.CompleteFlag;
            playerdata.LevelDatas.Add(data);
        }
        //store achievements data
        foreach (Achievement ac in PlayerData.Achievements)
        {
            ShadowItemData data = new ShadowItemData();
            data.ID = ac.ID;
            data.Status = (int)ac.Status;
            data.Flag = ac.ShowFlag;
            playerdata.Achievements.Add(data);
        }
        //store product data
        foreach (IAPProduct p in PlayerData.IAPProductDatas)
        {
            ShadowProductData data = new ShadowProductData();
            data.ID = p.ProductKey;
            data.Flag = p.IsActivated;
            playerdata.ProductDatas.Add(data);
        }
        //store daily item data
        foreach (DailyItem di in PlayerData.DailyItems)
        {
            ShadowItemData data = new ShadowItemData();
            data.ID = di.ID;
            data.Flag = di.IsUnlocked;
            playerdata.DailyItemDatas.Add(data);
        }

        //write PlayerData to file, using FileManager
        if (!StatePlayer.HandHeld)
        {
            FileManager.writeData(playerdata, path, false);
        }
        else
        {
            FileManager.writeData(playerdata, Application.persistentDataPath + "/" + path, true);
        }
    }

    /// <summary>
    /// Reads the data from file using FileManager
    /// No parameter
    /// </summary>
    public static void readData()
    {
        // Whatever FileManager returns replaces this fresh instance; the code below dereferences
        // ch, so readData relies on a non-null result.
        ShadowPlayerData ch = new ShadowPlayerData();
        //read data from file and store the result to PlayerData
        if(!StatePlayer.HandHeld)
        {
            // Both the primary and backup names are passed; this branch uses the bare relative
            // names.
            ch = FileManager.readData("grdt", "grbu", false);
        }
        else
        {
            ch = FileManager.readData(Application.persistentDataPath + "/grdt", Application.persistentDataPath + "/grbu", true);
        }

        // An empty CharacterDatas list is taken as no save, leaving all defaults in place;
        // appyDailyItem still runs afterwards.
        if (ch.CharacterDatas.Count > 0)//if PlayerData is not empty
        {
            //read player game data
            PlayerData.IsPro = ch.IsPro;
            PlayerData.TutorialFlag = ch.TutorialFlag;
            PlayerData.DistanceRecord = ch.DistanceRecord;
            //item integer
            PlayerData.EnergyIntLevel.setLevel(ch.EnergyIntLevel);
            PlayerData.EnergyAmtLevel.setLevel(ch.EnergyAmtLevel);
            PlayerData.ShieldIntLevel.setLevel(ch.ShieldIntLevel);
            PlayerData.ShieldAmtLevel.setLevel(ch.ShieldAmtLevel);
            PlayerData.MunchIntLevel.setLevel(ch.MunchIntLevel);
            PlayerData.WarpDisLevel.setLevel(ch.WarpDisLevel);
            PlayerData.JetIntLevel.setLevel(ch.JetIntLevel);
            PlayerData.SplicerIntLevel.setLevel(ch.SplicerIntLevel);
            //level integer
            PlayerData.CurrentLevel = ch.CurrentLevel;
            PlayerData.CurrentDistance = ch.CurrentDistance;
            PlayerData.DailyCompleteCount = ch.DailyCompleteCount;
            //item ability counter
            PlayerData.ShieldCount = ch.ShieldCount;
            PlayerData.MuncherCount = ch.MuncherCount;
            PlayerData.PowerCount = ch.PowerCount;
            PlayerData.WarpCount = ch.WarpCount;
            PlayerData.JetpackCount = ch.JetpackCount;
            PlayerData.SplicerCount = ch.SplicerCount;
            //character counter
            PlayerData.RollCount = ch.RollCount;
            PlayerData.JumpCount = ch.JumpCount;
            PlayerData.DashCount = ch.DashCount;
            PlayerData.AirdashCount = ch.AirdashCount;
            PlayerData.DeathCount = ch.DeathCount;
            PlayerData.ReviveCount = ch.ReviveCount;
            //greenhole
            PlayerData.GreenHoleCount = ch.GreenHoleCount;
            PlayerData.GreenHoleRecord = ch.GreenHoleRecord;
            //currency counter
            PlayerData.CoinCount = ch.CoinCount;
            PlayerData.CoinSpent = ch.CoinSpent;
            PlayerData.DNACount = ch.DNACount;
            PlayerData.DNASpent = ch.DNASpent;
            //social flag
            PlayerData.RateFlag = ch.RateFlag;
            PlayerData.LikeFlag = ch.LikeFlag;
            PlayerData.FollowFlag = ch.FollowFlag;
            PlayerData.FBConnectFlag = ch.FBConnectFlag;
            //daily challenge
            if (ch.ChallengeDay == DateTime.Now.Day)
            {
                if (ch.ChallengeMonth == DateTime.Now.Month)
                {
                    // generateDailyChallenge builds the challenge from ID and modifier, and the
                    // saved progress, status and modifier are then laid over it.
                    PlayerData.DailyChallenge =
                    PlayerData.generateDailyChallenge(ch.ChallengeID, ch.ChallengeModifier);
                    PlayerData.DailyChallenge.CurrentValue = ch.ChallengeCurrentValue;
                    PlayerData.DailyChallenge.Status = (DailyChallengeStatus)ch.ChallengeStatus;
                    PlayerData.DailyChallenge.Modifier = ch.ChallengeModifier;
                    PlayerData.ChallengeDay = ch.ChallengeDay;
                    PlayerData.ChallengeMonth = ch.ChallengeMonth;
                }
                else
                {
                    // A stale challenge is replaced by a fresh one with an ID from Next(0, 35),
                    // which returns 0 to 34, a modifier of -1, and today's day and month.
                    PlayerData.DailyChallenge =
                        PlayerData.generateDailyChallenge
                        (PlayerData.RandomVal.Next(0, 35), -1);
                    PlayerData.ChallengeDay = DateTime.Now.Day;
                    PlayerData.ChallengeMonth = DateTime.Now.Month;
                }
            }
            else
            {
                PlayerData.DailyChallenge =
                    PlayerData.generateDailyChallenge
                    (PlayerData.RandomVal.Next(0, 35), -1);
                PlayerData.ChallengeDay = DateTime.Now.Day;
                PlayerData.ChallengeMonth = DateTime.Now.Month;
            }
            //current selection
            StatePlayer.SelectedLevel = ch.SelectedLevel;
            StatePlayer.SelectedCharacter = ch.SelectedCharacter;
            StatePlayer.SelectedMuncher = ch.SelectedMuncher;
            StatePlayer.PrevLevel = ch.PrevLevel;
            StatePlayer.PrevCharacter = ch.PrevCharacter;
            StatePlayer.PrevMuncher = ch.PrevMuncher;
            //setting game data
            PlayerData.EnableBGM = ch.EnableBGM;
            PlayerData.EnableSFX = ch.EnableSFX;
            PlayerData.EnableVibration = ch.EnableVibration;
            // An out-of-range saved sensitivity falls back to the midpoint; with bounds 1 and 3, a
            // saved 5 becomes 2.
            if (ch.SwipeSensitivity < PlayerData.MinSwipeVal || ch.SwipeSensitivity > PlayerData.MaxSwipeVal)
            {
                PlayerData.SwipeSensitivity = (PlayerData.MaxSwipeVal + PlayerData.MinSwipeVal) / 2.0f;
            }
            else
            {
                PlayerData.SwipeSensitivity = ch.SwipeSensitivity;
            }

            //store all item data
            foreach (ShadowItemData data in ch.CharacterDatas)
            {
                foreach (CharaData cdata in PlayerData.CharacterDatas)
                {
                    if (cdata.ID == data.ID)
                    {
                        cdata.Status = (ItemStatus)data.Status;
                        break;
                    }
                }
            }
            foreach (ShadowItemData data in ch.MuncherDatas)
            {
                foreach (MuncherData cdata in PlayerData.MuncherDatas)
                {
                    if (cdata.ID == data.ID)
                    {
                        cdata.Status = (ItemStatus)data.Status;
                        break;
                    }
                }
            }
            // Achievements restore both Status, cast back from int, and ShowFlag.
            foreach (ShadowItemData data in ch.Achievements)
            {
                foreach (Achievement ac in PlayerData.Achievements)
                {
                    if (ac.ID == data.ID)
                    {
                        ac.Status = (AchievementStatus)data.Status;
                        ac.ShowFlag = data.Flag;
                        break;
                    }
                }
            }
            // Levels also restore CompleteFlag from Flag, and each restored level name is logged
            // with it.
            foreach (ShadowItemData data in ch.LevelDatas)
            {
                foreach (LevelData cdata in PlayerData.LevelDatas)
                {
                    if (cdata.ID == data.ID)
                    {
                        cdata.Status = (ItemStatus)data.Status;
                        cdata.CompleteFlag = data.Flag;
                        Debug.Log(cdata.LevelName + " "+cdata.CompleteFlag);
                        break;
                    }
                }
            }
            //store product data
            foreach (ShadowProductData data in ch.ProductDatas)
            {
                foreach (IAPProduct p in PlayerData.IAPProductDatas)
                {
                    if (p.ProductKey == data.ID)
                    {
                        p.IsActivated = data.Flag;
                        break;
                    }
                }
            }
            //store daily item data
            foreach (ShadowItemData data in ch.DailyItemDatas)
            {
                foreach (DailyItem di in PlayerData.DailyItems)
                {
                    if (di.ID == data.ID)
                    {
                        di.IsUnlocked = data.Flag;
                        break;
                    }
                }
            }
        }
        // Runs even when no save was found, so date-based unlocks and purchases apply to default
        // data as well.
        appyDailyItem();
    }

    /// <summary>
    /// Three passes in a fixed order: daily items set their contents to Unlocked or Unbought by
    /// date, activated products then unlock their contents again, and finally selections are
    /// checked. Because products run second, an item in both an expired daily set and an activated
    /// product ends up Unlocked.
    /// </summary>
    private static void appyDailyItem()
    {
        foreach (DailyItem di in PlayerData.DailyItems)
        {
            // The date test is repeated on every load, so the saved IsUnlocked flag is overwritten
            // here in both branches.
            bool conflag = IsDailyItemUnlockDate(di.ID);
            if (conflag)
            {
                di.IsUnlocked = true;
                foreach (IAPItem i in di.Items)
                {
                    if (i.IAPType == IAPItemType.Level)
                    {
                        setLevel(i.Parameter, ItemStatus.Unlocked);
                    }
                    else if(i.IAPType == IAPItemType.Character)
                    {
                        setChara(i.Parameter, ItemStatus.Unlocked);
                    }
                    else if(i.IAPType == IAPItemType.Muncher)
                    {
                        setMuncher(i.Parameter, ItemStatus.Unlocked);
                    }
                }
            }
            else
            {
                // Outside the window the same contents are forced back to Unbought, even if a save
                // had them unlocked, unless a product restores them below.
                di.IsUnlocked = false;
                foreach (IAPItem i in di.Items)
                {
                    if (i.IAPType == IAPItemType.Level)
                    {
                        setLevel(i.Parameter, ItemStatus.Unbought);
                    }
                    else if (i.IAPType == IAPItemType.Character)
                    {
                        setChara(i.Parameter, ItemStatus.Unbought);
                    }
                    else if (i.IAPType == IAPItemType.Muncher)
                    {
                        setMuncher(i.Parameter, ItemStatus.Unbought);
                    }
                }
            }
        }

        // Only products whose IsActivated is true, as restored from the save, are applied.
        foreach (IAPProduct p in PlayerData.IAPProductDatas)
        {
            if (p.IsActivated)
            {
                applyProduct(p);
            }
        }

        // Selections index the lists by position, not ID; a selected character, muncher or level
        // that is Unbought or Locked falls back to index 0.
        if (PlayerData.CharacterDatas[StatePlayer.SelectedCharacter].Status == ItemStatus.Unbought
            || PlayerData.CharacterDatas[StatePlayer.SelectedCharacter].Status == ItemStatus.Locked)
        {
            StatePlayer.SelectedCharacter = 0;
        }
        if (PlayerData.MuncherDatas[StatePlayer.SelectedMuncher].Status == ItemStatus.Unbought
            || PlayerData.MuncherDatas[StatePlayer.SelectedMuncher].Status == ItemStatus.Locked)
        {
            StatePlayer.SelectedMuncher = 0;
        }
        if (PlayerData.LevelDatas[StatePlayer.SelectedLevel].Status == ItemStatus.Unbought
            || PlayerData.LevelDatas[StatePlayer.SelectedLevel].Status == ItemStatus.Locked)
        {
            StatePlayer.SelectedLevel = 0;
        }
    }

    /// <summary>
    /// Compares day-of-year counts, all computed in the current year, so the window is inclusive at
    /// both ends. itemID is used as a list index, so it must match the item's position in
    /// PlayerData.DailyItems.
    /// </summary>
    public static bool IsDailyItemUnlockDate(int itemID)
    {
        //daily item
        int startcount =
            getDateCount
            (PlayerData.DailyItems[itemID].StartDay,
            PlayerData.DailyItems[itemID].StartMonth,
            DateTime.Now.Year);
        int endcount =
            getDateCount
            (PlayerData.DailyItems[itemID].EndDay,
            PlayerData.DailyItems[itemID].EndMonth,
            DateTime.Now.Year);
        int curcount =
            getDateCount
            (DateTime.Now.Day,
            DateTime.Now.Month,
            DateTime.Now.Year);

        // For example, a window from 1 March to 10 March in a non-leap year spans counts 60 to 69,
        // and 5 March (64) is inside.
        if (curcount >= startcount && curcount <= endcount)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the day of the year: day plus the lengths of all earlier months of that year, so
    /// DaysInMonth gives February 29 days in leap years.
    /// </summary>
    private static int getDateCount(int day, int month, int year)
    {
        int sum = 0;
        sum += day;
        for(int i=1;i<month;i++)
        {
            sum += DateTime.DaysInMonth(year, i);
        }

        return sum;
    }

    /// <summary>
    /// setChara, setMuncher and setLevel each change only the first entry whose ID matches; an
    /// unknown ID changes nothing.
    /// </summary>
    private static void setChara(int id, ItemStatus status)
    {
        foreach (CharaData data in PlayerData.CharacterDatas)
        {
            if (data.ID == id)
            {
                data.Status = status;
                break;
            }
        }
    }

    private static void setMuncher(int id, ItemStatus status)
    {
        foreach (MuncherData data in PlayerData.MuncherDatas)
        {
            if (data.ID == id)
            {
                data.Status = status;
                break;
            }
        }
    }

    private static void setLevel(int id, ItemStatus status)
    {
        foreach (LevelData data in PlayerData.LevelDatas)
        {
            if (data.ID == id)
            {
                data.Status = status;
                break;
            }
        }
    }

    /// <summary>
    /// Unlocks every level, character or muncher the product lists by matching ID; item types other
    /// than these three are ignored.
    /// </summary>
    private static void applyProduct(IAPProduct product)
    {
        foreach (IAPItem i in product.Items)
        {
            switch (i.IAPType)
            {
                case IAPItemType.Level:
                    // Each case stops at the first ID match, so duplicate IDs leave later entries
                    // untouched.
                    foreach (LevelData data in PlayerData.LevelDatas)
                    {
                        if (data.ID == i.Parameter)
                        {
                            data.Status = ItemStatus.Unlocked;
                            break;
                        }
                    }
                    break;
                case IAPItemType.Character:
                    foreach (CharaData data in PlayerData.CharacterDatas)
                    {
                        if (data.ID == i.Parameter)
                        {
                            data.Status = ItemStatus.Unlocked;
                            break;
                        }
                    }
                    break;
                case IAPItemType.Muncher:
                    foreach (MuncherData data in PlayerData.MuncherDatas)
                    {
                        if (data.ID == i.Parameter)
                        {
                            data.Status = ItemStatus.Unlocked;
                            break;
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
