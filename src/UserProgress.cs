/*
 * Holds static race and player progress: checkpoint record times for the current scene, round
 * times for the current event, best times per location, achievement flags and a few dated user
 * actions, most of them persisted through ZPlayerPrefs. A race runs through FireRaceStarted, which
 * loads saved checkpoint records into the scene's TimingStage list and clears round times at round
 * 0. It then runs through FireRaceFinished, which writes back beaten records and stores the round
 * time. Once three rounds have times, FireRaceFinished reports the event total, and it reports the
 * championship total when every location has a best time. Default achievements go to
 * GooglePlayWrapper and are remembered locally after a successful unlock, and Initialize reloads
 * those flags from storage. SceneUnloaded empties the stage list that FireRaceFinished reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class UserProgress
{
    /// <summary>
    /// The achievements ReportAchievement knows about; each member's name is also the ZPlayerPrefs
    /// key that holds its unlocked flag.
    /// </summary>
    public enum eDefaultAchievements
    {
        FirstBackFlip,
        FirstFrontFlip,
        FirstMedal,
        FirstStunt,
        TutorialComplete1,
        TutorialComplete2,
        Backflip2x,
        Frontflip2x,
        PerfectRound_Iguazu,
        PerfectRound_Australia,
        PerfectRound_Argentina,
        PerfectRound_Yosemite,
        PerfectRound_SanFrancisco,
        PerfectRound_Spain,
        PerfectRound_Cancun,
        PerfectRound_China,
        ChampionShipMedal_1st,
        ChampionShipMedal_2nd,
        ChampionShipMedal_3rd
    }

    //em que rodada estamos
    static string mCurrentSceneName;
    /// <summary>
    /// Round of the current scene within its event, taken from GameManager in FireRaceStarted; it
    /// keys mCurrentEventTimesSeconds, and 0 marks the start of an event.
    /// </summary>
    public static int mCurrentScneeRoundIndex;
    static WorldMap.eLocation mLastReportScoreLocation;

    /// <summary>
    /// Per achievement, whether an unlock succeeded; Initialize fills it from storage and the
    /// ReportAchievement callback updates it, and a true entry stops further unlock calls.
    /// </summary>
    public static Dictionary<eDefaultAchievements, bool> mAchievementsAlreadyReported = new Dictionary<eDefaultAchievements, bool>();


    public static Dictionary<string, float[]> TrackTimingStageTimes = new Dictionary<string, float[]>();
    /// <summary>
    /// TimingStage components of the current scene in GetComponentsInChildren order, which is also
    /// the order their record times are saved and loaded in; the last entry is treated as the
    /// finish.
    /// </summary>
    public static List<TimingStage> mCurrentSceneTimingStages = new List<TimingStage>();

    /// <summary>
    /// Finish time in seconds for each round of the current event, keyed by round index; a replayed
    /// or skipped round overwrites its entry.
    /// </summary>
    public static Dictionary<int, float> mCurrentEventTimesSeconds = new Dictionary<int, float>();

    /// <summary>
    /// Raised with a null sender at the end of FireRaceStarted, after the stages and round state
    /// are set up.
    /// </summary>
    public static event EventHandler RaceStarted = null;
    /// <summary>
    /// Raised with a null sender at the end of FireRaceFinished, after records, scores and
    /// achievements are handled.
    /// </summary>
    public static event EventHandler RaceFinished = null;

    public static float? TotalTimeForCurrentEvent
    {
        get
        {
            // Needs three entries and then reads keys 0, 1 and 2, so an event total exists only
            // after three rounds; e.g. 60 + 75 + 80 gives 215 seconds.
            if (mCurrentEventTimesSeconds.Count < 3)
                return null;

            return mCurrentEventTimesSeconds[0] + mCurrentEventTimesSeconds[1] + mCurrentEventTimesSeconds[2];
        }
    }

    /// <summary>
    /// Sums the best time of every location (None is not one) and returns null as soon as one has
    /// none, so one unplayed location withholds the total.
    /// </summary>
    public static float? TotalTimeForWholeChampionship
    {
        get
        {
            float lTotalTime = 0f;
            foreach (WorldMap.eLocation l in Enum.GetValues(typeof(WorldMap.eLocation)))
            {
                if (l == WorldMap.eLocation.None)
                    continue;

                float? lScore = GetBestScore(l);
                if (!lScore.HasValue)
                    return null;

                lTotalTime += lScore.Value;
            }
            return lTotalTime;
        }
    }

    /// <summary>
    /// Date stored by SaveFacebookLikedDate; null when the key is missing, holds an empty string,
    /// or doesn't parse as dd/MM/yyyy in the invariant culture.
    /// </summary>
    public static DateTime? LikedFacebookPageDate
    {
        get
        {
            if (!ZPlayerPrefs.HasKey("LikeFacebookPageDate"))
                return null;

            string lDateStr = ZPlayerPrefs.GetString("LikeFacebookPageDate");
            
            if (String.IsNullOrEmpty(lDateStr))
                return null;

            DateTime lResultDate;
            if (DateTime.TryParseExact(lDateStr, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out lResultDate))
                return lResultDate;

            return null;
        }
    }

    /// <summary>
    /// Parsed the same way as LikedFacebookPageDate, for the date SaveRatedAppDate stores.
    /// </summary>
    public static DateTime? RatedAppDate
    {
        get
        {
            if (!ZPlayerPrefs.HasKey("RatedAppDate"))
                return null;

            string lDateStr = ZPlayerPrefs.GetString("RatedAppDate");

            if (String.IsNullOrEmpty(lDateStr))
                return null;

            DateTime lResultDate;
            if (DateTime.TryParseExact(lDateStr, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out lResultDate))
                return lResultDate;

            return null;
        }
    }

    /// <summary>
    /// Latest rank reported per location through ReportLeaderboardRank, with one entry per
    /// location.
    /// </summary>
    public static Dictionary<WorldMap.eLocation, int> mLeaderboardRanks = new Dictionary<WorldMap.eLocation, int>();

    public static void SaveFacebookLikedDate()
    {
        // Only the date part is kept, formatted with the invariant culture so the stored text
        // doesn't vary with device locale.
        string lNowDateStr = DateTime.Now.Date.ToString("dd/MM/yyy", CultureInfo.InvariantCulture);
        ZPlayerPrefs.SetString("LikeFacebookPageDate", lNowDateStr);
    }

    public static void SaveRatedAppDate()
    {
        string lNowDateStr = DateTime.Now.Date.ToString("dd/MM/yyy", CultureInfo.InvariantCulture);
        ZPlayerPrefs.SetString("RatedAppDate", lNowDateStr);
    }

    public static void GoToFacebookPage()
    {
        Application.OpenURL("http://www.facebook.com/exampleRallyPage");
        // The date is stored as soon as the page is opened; nothing here checks what the user did
        // there.
        SaveFacebookLikedDate();
    }

    public static void GoToRateAppPage()
    {
        Application.OpenURL("market://details?id=APP_PACKAGE_ID");
        // As with the Facebook page, the date is recorded when the store page is opened.
        SaveRatedAppDate();
    }

    public static bool IsLastTimeStage(TimingStage pStage)
    {
        // A stage not in the list gets -1 from IndexOf, which matches Count - 1 only when the list
        // is empty.
        int lPos = mCurrentSceneTimingStages.IndexOf(pStage);
        return lPos == mCurrentSceneTimingStages.Count - 1;
    }

    /// <summary>
    /// Joins times with single spaces using the invariant number format, so decimals use a dot;
    /// e.g. {12.5, 30, 61.25} becomes "12.5 30 61.25" with no trailing space.
    /// </summary>
    static string TimesToString(float[] times)
    {
        string lResult = string.Empty;

        int lCount = -1;
        foreach (float t in times)
        {
            lCount++;
            lResult += t.ToString(CultureInfo.InvariantCulture.NumberFormat);

            if (lCount < times.Length - 1)
                lResult += ' ';
        }
        return lResult;
    }

    /// <summary>
    /// Inverse of TimesToString: it splits on spaces, drops empty pieces so repeated spaces are
    /// ignored, and parses each piece with the invariant format; a piece that isn't a number makes
    /// float.Parse throw.
    /// </summary>
    static float[] TimesFromString(string pStr)
    {
        string[] lFloatStrings = pStr.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        float[] lResult = new float[lFloatStrings.Length];
        for (int i = 0; i < lFloatStrings.Length; i++)
            lResult[i] = float.Parse(lFloatStrings[i], CultureInfo.InvariantCulture.NumberFormat);
        return lResult;
    }

    public static void RaceSkipped()
    {
        // Removes any earlier time for this round so that Add can't throw on a duplicate key.
        if (mCurrentEventTimesSeconds.ContainsKey(mCurrentScneeRoundIndex))
            mCurrentEventTimesSeconds.Remove(mCurrentScneeRoundIndex);

        // (20 * 60) - 60 is 1140 seconds (19 minutes), stored as this round's time so the event
        // total can still be formed.
        mCurrentEventTimesSeconds.Add(mCurrentScneeRoundIndex, (20 * 60) - 60); //skip to last place
    }

    public static void ReportScore(WorldMap.eLocation pLocation, float pScoreSeconds)
    {
        mLastReportScoreLocation = pLocation;

        string lLeaderBoardId =string.Empty;
        
        GooglePlayWrapper.ReportScore(pLocation, pScoreSeconds, lLeaderBoardId, ReportScoreFinished);

        // ReportScoreFinished does nothing, so the local best time is saved whether or not the
        // online report succeeds.
        SaveBestScore(pLocation, pScoreSeconds);
    }

    public static void ReportScoreForChampionship(float pScoreSeconds)
    {
        // The championship total is sent with location None and an empty id, and no local best
        // time is kept for it.
        GooglePlayWrapper.ReportScore(WorldMap.eLocation.None, pScoreSeconds, string.Empty, ReportScoreFinished);
    }

    public static void ReportLeaderboardRank(WorldMap.eLocation pLocation, int pRank)
    {
        // Remove followed by Add overwrites the rank of a location that is already present.
        if (mLeaderboardRanks.ContainsKey(pLocation))
            mLeaderboardRanks.Remove(pLocation);

        mLeaderboardRanks.Add(pLocation, pRank);
    }

    public static void ReportAchievement(eDefaultAchievements pAchievement)
    {
        // A missing entry counts as not yet reported, so this check also works before Initialize
        // has run.
        if (mAchievementsAlreadyReported.ContainsKey(pAchievement) &&
            mAchievementsAlreadyReported[pAchievement] == true)
            return;

        string lAchievementId = String.Empty;

        switch (pAchievement)
        {
            case eDefaultAchievements.FirstBackFlip: lAchievementId = "ACHIEVEMENT_ID_FIRST_BACKFLIP"; break;
            case eDefaultAchievements.Backflip2x: lAchievementId = "ACHIEVEMENT_ID_BACKFLIP_2X"; break;
            case eDefaultAchievements.FirstFrontFlip: lAchievementId = "ACHIEVEMENT_ID_FIRST_FRONTFLIP"; break;
            case eDefaultAchievements.Frontflip2x: lAchievementId = "ACHIEVEMENT_ID_FRONTFLIP_2X"; break;
            case eDefaultAchievements.FirstMedal: lAchievementId = "ACHIEVEMENT_ID_FIRST_MEDAL"; break;
            case eDefaultAchievements.FirstStunt: lAchievementId = "ACHIEVEMENT_ID_FIRST_STUNT"; break;
            case eDefaultAchievements.TutorialComplete1: lAchievementId = "ACHIEVEMENT_ID_TUTORIAL_COMPLETE_1"; break;
            case eDefaultAchievements.TutorialComplete2: lAchievementId = "ACHIEVEMENT_ID_TUTORIAL_COMPLETE_2"; break;
            case eDefaultAchievements.PerfectRound_Argentina: lAchievementId = "ACHIEVEMENT_ID_PERFECT_ROUND_ARGENTINA"; break;
            case eDefaultAchievements.PerfectRound_Australia: lAchievementId = "ACHIEVEMENT_ID_PERFECT_ROUND_AUSTRALIA"; break;
            case eDefaultAchievements.PerfectRound_China: lAchievementId = "ACHIEVEMENT_ID_PERFECT_ROUND_CHINA"; break;
            case eDefaultAchievements.PerfectRound_Iguazu: lAchievementId = "ACHIEVEMENT_ID_PERFECT_ROUND_IGUAZU"; break;
            case eDefaultAchievements.PerfectRound_SanFrancisco: lAchievementId = "ACHIEVEMENT_ID_PERFECT_ROUND_SANFRANCISCO"; break;
            case eDefaultAchievements.PerfectRound_Spain: lAchievementId = "ACHIEVEMENT_ID_PERFECT_ROUND_SPAIN"; break;
            case eDefaultAchievements.PerfectRound_Cancun: lAchievementId = "ACHIEVEMENT_ID_PERFECT_ROUND_CANCUN"; break;
            case eDefaultAchievements.PerfectRound_Yosemite: lAchievementId = "ACHIEVEMENT_ID_PERFECT_ROUND_YOSEMITE"; break;
            case eDefaultAchievements.ChampionShipMedal_1st: lAchievementId = "ACHIEVEMENT_ID_CHAMPIONSHIP_1ST"; break;
            case eDefaultAchievements.ChampionShipMedal_2nd: lAchievementId = "ACHIEVEMENT_ID_CHAMPIONSHIP_2ND"; break;
            case eDefaultAchievements.ChampionShipMedal_3rd: lAchievementId = "ACHIEVEMENT_ID_CHAMPIONSHIP_3RD"; break;
        }

        // Every enum member has a case above, so the empty check only matters for a value without
        // a case.
        if (!string.IsNullOrEmpty(lAchievementId))
        {
            // The flag is set only inside the success callback, so a failed unlock can be retried
            // on the next call, and repeated calls made before the callback arrives each send an
            // unlock.
            GooglePlayWrapper.UnlockAchievement(lAchievementId, delegate(bool success)
            {
                if (success)
                {
                    if (mAchievementsAlreadyReported.ContainsKey(pAchievement))
                        mAchievementsAlreadyReported.Remove(pAchievement);
                    mAchievementsAlreadyReported.Add(pAchievement, true);
                    // Initialize reads this value of 1, stored under the enum name, back on the
                    // next launch.
                    ZPlayerPrefs.SetInt(pAchievement.ToString(), 1);
                }
            });
        }
    }

    /// <summary>
    /// Maps a location to its perfect-round achievement; None, or any location without a case,
    /// reports nothing.
    /// </summary>
    public static void ReportAchievementPerfectRound(WorldMap.eLocation pLocation)
    {
        switch (pLocation)
        {
            case WorldMap.eLocation.Argentina://GOOGLE_PerfectRound_Argentina
                ReportAchievement(eDefaultAchievements.PerfectRound_Argentina);
                break;

            case WorldMap.eLocation.Australia://GOOGLE_PerfectRound_Australia
                ReportAchievement(eDefaultAchievements.PerfectRound_Australia);
                break;

            case WorldMap.eLocation.China://GOOGLE_PerfectRound_China
                ReportAchievement(eDefaultAchievements.PerfectRound_China);
                break;

            case WorldMap.eLocation.Iguazu://GOOGLE_PerfectRound_Iguazu
                ReportAchievement(eDefaultAchievements.PerfectRound_Iguazu);
                break;

            case WorldMap.eLocation.SanFrancisco://GOOGLE_PerfectRound_SanFrancisco
                ReportAchievement(eDefaultAchievements.PerfectRound_SanFrancisco);
                break;

            case WorldMap.eLocation.Spain://GOOGLE_PerfectRound_Spain
                ReportAchievement(eDefaultAchievements.PerfectRound_Spain);
                break;

            case WorldMap.eLocation.Cancun://GOOGLE_PerfectRound_Cancun
                ReportAchievement(eDefaultAchievements.PerfectRound_Cancun);
                break;

            case WorldMap.eLocation.Yosemite://GOOGLE_PerfectRound_Yosemite
                ReportAchievement(eDefaultAchievements.PerfectRound_Yosemite);
                break;
        }
    }

    /// <summary>
    /// Unlocks a per-location medal achievement for 1st, 2nd or 3rd place; other medal types or
    /// locations leave the id empty and send nothing. Unlike ReportAchievement, there is no
    /// already-reported check and the result is ignored, so each call sends an unlock.
    /// </summary>
    public static void ReportAchievementMedal(WorldMap.eLocation pLocation, LeaderboardMedalScript.eMedalType pMedal)
    {
        string lAchievementId = string.Empty;

        switch (pLocation)
        {
            case WorldMap.eLocation.Argentina://GOOGLE_Argentina
                if (pMedal == LeaderboardMedalScript.eMedalType._1st) lAchievementId = "ACHIEVEMENT_ID_ARGENTINA_1ST";
                else if (pMedal == LeaderboardMedalScript.eMedalType._2nd) lAchievementId = "ACHIEVEMENT_ID_ARGENTINA_2ND";
                else if (pMedal == LeaderboardMedalScript.eMedalType._3rd) lAchievementId = "ACHIEVEMENT_ID_ARGENTINA_3RD";
                break;

            case WorldMap.eLocation.Australia://GOOGLE_Australia
                if (pMedal == LeaderboardMedalScript.eMedalType._1st) lAchievementId = "ACHIEVEMENT_ID_AUSTRALIA_1ST";
                else if (pMedal == LeaderboardMedalScript.eMedalType._2nd) lAchievementId = "ACHIEVEMENT_ID_AUSTRALIA_2ND";
                else if (pMedal == LeaderboardMedalScript.eMedalType._3rd) lAchievementId = "ACHIEVEMENT_ID_AUSTRALIA_3RD";
                break;

            case WorldMap.eLocation.China://GOOGLE_China
                if (pMedal == LeaderboardMedalScript.eMedalType._1st) lAchievementId = "ACHIEVEMENT_ID_CHINA_1ST";
                else if (pMedal == LeaderboardMedalScript.eMedalType._2nd) lAchievementId = "ACHIEVEMENT_ID_CHINA_2ND";
                else if (pMedal == LeaderboardMedalScript.eMedalType._3rd) lAchievementId = "ACHIEVEMENT_ID_CHINA_3RD";
                break;

            case WorldMap.eLocation.Iguazu://GOOGLE_Iguazu
                if (pMedal == LeaderboardMedalScript.eMedalType._1st) lAchievementId = "ACHIEVEMENT_ID_IGUAZU_1ST";
                else if (pMedal == LeaderboardMedalScript.eMedalType._2nd) lAchievementId = "ACHIEVEMENT_ID_IGUAZU_2ND";
                else if (pMedal == LeaderboardMedalScript.eMedalType._3rd) lAchievementId = "ACHIEVEMENT_ID_IGUAZU_3RD";
                break;

            case WorldMap.eLocation.SanFrancisco://GOOGLE_SanFrancisco
                if (pMedal == LeaderboardMedalScript.eMedalType._1st) lAchievementId = "ACHIEVEMENT_ID_SANFRANCISCO_1ST";
                else if (pMedal == LeaderboardMedalScript.eMedalType._2nd) lAchievementId = "ACHIEVEMENT_ID_SANFRANCISCO_2ND";
                else if (pMedal == LeaderboardMedalScript.eMedalType._3rd) lAchievementId = "ACHIEVEMENT_ID_SANFRANCISCO_3RD";
                break;

            case WorldMap.eLocation.Spain://GOOGLE_Spain
                if (pMedal == LeaderboardMedalScript.eMedalType._1st) lAchievementId = "ACHIEVEMENT_ID_SPAIN_1ST";
                else if (pMedal == LeaderboardMedalScript.eMedalType._2nd) lAchievementId = "ACHIEVEMENT_ID_SPAIN_2ND";
                else if (pMedal == LeaderboardMedalScript.eMedalType._3rd) lAchievementId = "ACHIEVEMENT_ID_SPAIN_3RD";
                break;

            case WorldMap.eLocation.Cancun://GOOGLE_Cancun
                if (pMedal == LeaderboardMedalScript.eMedalType._1st) lAchievementId = "ACHIEVEMENT_ID_CANCUN_1ST";
                else if (pMedal == LeaderboardMedalScript.eMedalType._2nd) lAchievementId = "ACHIEVEMENT_ID_CANCUN_2ND";
                else if (pMedal == LeaderboardMedalScript.eMedalType._3rd) lAchievementId = "ACHIEVEMENT_ID_CANCUN_3RD";
                break;

            case WorldMap.eLocation.Yosemite://GOOGLE_Yosemite
                if (pMedal == LeaderboardMedalScript.eMedalType._1st) lAchievementId = "ACHIEVEMENT_ID_YOSEMITE_1ST";
                else if (pMedal == LeaderboardMedalScript.eMedalType._2nd) lAchievementId = "ACHIEVEMENT_ID_YOSEMITE_2ND";
                else if (pMedal == LeaderboardMedalScript.eMedalType._3rd) lAchievementId = "ACHIEVEMENT_ID_YOSEMITE_3RD";
                break;
        }

        if(!string.IsNullOrEmpty(lAchievementId))
            GooglePlayWrapper.UnlockAchievement(lAchievementId, delegate(bool success) { });
    }

    /// <summary>
    /// Callback for score reports; the success flag is not acted on.
    /// </summary>
    private static void ReportScoreFinished(bool success)
    {

    }

    //aqui só foi setado o tempo
    public static bool SaveBestScore(WorldMap.eLocation pLocation, float pScoreSeconds)
    {
        // Lower is better: because the stored best starts at float.MaxValue, the first time for a
        // location is always stored. Example: with 120 stored, a new 118 is saved and returns
        // true, while a new 120 or more returns false and leaves 120.
        float lActualMax = float.MaxValue;
        // The key is "BestTime_" plus the enum name, shared with GetBestScore, so renaming a
        // location member leaves its stored time under the old key.
        string lBestTimeKey = "BestTime_" + pLocation.ToString();

        if (ZPlayerPrefs.HasKey(lBestTimeKey))
        {
            lActualMax = ZPlayerPrefs.GetFloat(lBestTimeKey);
        }

        if (pScoreSeconds < lActualMax)
        {
            ZPlayerPrefs.SetFloat(lBestTimeKey, pScoreSeconds);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns null when the location has never had a time saved, which is how
    /// TotalTimeForWholeChampionship withholds its total.
    /// </summary>
    public static float? GetBestScore(WorldMap.eLocation pLocation)
    {
        string lBestTimeKey = "BestTime_" + pLocation.ToString();

        if (ZPlayerPrefs.HasKey(lBestTimeKey))
        {
            return ZPlayerPrefs.GetFloat(lBestTimeKey);
        }

        return null;
    }

    public static void Initialize()
    {
        // Clearing first lets Add be used below without duplicate-key errors when Initialize runs
        // again.
        mAchievementsAlreadyReported.Clear();

        foreach (eDefaultAchievements a in Enum.GetValues(typeof(eDefaultAchievements)))
        {
            string lKey = a.ToString();

            if (ZPlayerPrefs.HasKey(lKey))
                mAchievementsAlreadyReported.Add(a, ZPlayerPrefs.GetInt(lKey) == 1 ? true : false);
            else
                mAchievementsAlreadyReported.Add(a, false);
        }
    }

    /// <summary>
    /// Empties the stage list, so a FireRaceFinished that is not preceded by a new FireRaceStarted
    /// records no checkpoint times.
    /// </summary>
    public static void SceneUnloaded()
    {
        mCurrentSceneTimingStages.Clear();
    }

    /// <summary>
    /// This method has no body, so reaching a stage changes no state here; stage times are gathered
    /// only in FireRaceFinished.
    /// </summary>
    public static void TimeStageReached(TimingStage pStage)
    {
    }

    public static void FireRaceStarted(string pSceneName, DefaultRecordTimes defaultSceneRecordTimes, GameObject timecountersRoot)
    {
        mCurrentSceneName = pSceneName;
        // The round index must be set before the round-0 check below and before FireRaceFinished
        // uses it as a key.
        mCurrentScneeRoundIndex = GameManager.Instance.GetSceneRoundIdx(pSceneName);

        //carrega e registra os tempos de passagem de cada point de passagem
        mCurrentSceneTimingStages.Clear();
        if (timecountersRoot != null)
        {
            // Saved checkpoint records live under the scene name plus "_RecordTimes", the same key
            // that FireRaceFinished writes.
            string lKey = pSceneName + "_RecordTimes";
            string lSavedTimesStr = string.Empty;
            // If the plain lookup finds nothing, the two-argument HasKey/GetString with false is
            // tried next; if neither finds the key, there are no saved times.
            if (ZPlayerPrefs.HasKey(lKey))
                lSavedTimesStr = ZPlayerPrefs.GetString(lKey);
            else if (ZPlayerPrefs.HasKey(lKey, false))
                lSavedTimesStr = ZPlayerPrefs.GetString(lKey, false);

            float[] lTimes = null;
            if (!string.IsNullOrEmpty(lSavedTimesStr))
                lTimes = TimesFromString(lSavedTimesStr);

            // Stages are matched to saved times by index, so their child order must match the
            // order used when the times were saved.
            TimingStage[] lStages = timecountersRoot.transform.GetComponentsInChildren<TimingStage>();

            for (int i = 0; i < lStages.Length; i++)
            {
                // Stages beyond the saved list, or every stage when nothing is saved, get 9999
                // seconds as their record.
                if (lTimes != null && i < lTimes.Length)
                    lStages[i].mLastRecordTime = lTimes[i];
                else
                    lStages[i].mLastRecordTime = 9999f;
                mCurrentSceneTimingStages.Add(lStages[i]);
            }
        }

        // Round 0 starts a new event, so the previous event's round times are dropped; later
        // rounds add to them.
        if (mCurrentScneeRoundIndex == 0)
            mCurrentEventTimesSeconds.Clear(); //comeco de tudo

        if (RaceStarted != null)
            RaceStarted(null, EventArgs.Empty);
    }

    public static void FireRaceFinished(float pTotalRaceTimeSeconds)
    {
        bool anyBeaten = false;
        // One slot per stage in list order, so the saved string keeps the layout that
        // FireRaceStarted reads.
        float[] lResultTimes = new float[mCurrentSceneTimingStages.Count];

        int lStageCounter = -1;
        foreach (TimingStage t in mCurrentSceneTimingStages)
        {
            lStageCounter++;
            // The finish stage takes the total race time as its registered time before
            // RecordBeaten is checked.
            if (IsLastTimeStage(t))
                t.mRegisteredTime = pTotalRaceTimeSeconds;

            if (t.RecordBeaten)
            {
                // A beaten stage saves its new time and the others keep their previous record, so
                // a partial improvement still writes a full list.
                lResultTimes[lStageCounter] = t.mRegisteredTime.Value;
                anyBeaten = true;
            }
            else
                lResultTimes[lStageCounter] = t.mLastRecordTime.Value;
        }

        // Nothing is written unless at least one stage beat its record.
        if (anyBeaten)
        {
            string lTimesStr = TimesToString(lResultTimes);
            ZPlayerPrefs.SetString(mCurrentSceneName + "_RecordTimes", lTimesStr);            
        }

        // Overwrites this round's time, as RaceSkipped does.
        if (mCurrentEventTimesSeconds.ContainsKey(mCurrentScneeRoundIndex))
            mCurrentEventTimesSeconds.Remove(mCurrentScneeRoundIndex);

        mCurrentEventTimesSeconds.Add(mCurrentScneeRoundIndex, pTotalRaceTimeSeconds);

        // Reported only after rounds 0 to 2 all have times; the event total becomes the location's
        // score and may update its best time.
        if (TotalTimeForCurrentEvent.HasValue)
            ReportScore(GameManager.Instance.CurrentWorldMapLocation, TotalTimeForCurrentEvent.Value);

        // Needs a best time for every location; the event report above may have just supplied the
        // last one.
        if (TotalTimeForWholeChampionship.HasValue)
            ReportScoreForChampionship(TotalTimeForWholeChampionship.Value);

        //achievements
        if (GameManager.Instance.CurrentWorldMapLocation == WorldMap.eLocation.Iguazu)
        {
            // At Iguazu, finishing round 0 or round 1 unlocks the matching tutorial achievement.
            if (mCurrentScneeRoundIndex == 0)
                ReportAchievement(eDefaultAchievements.TutorialComplete1);
            else if (mCurrentScneeRoundIndex == 1)
                ReportAchievement(eDefaultAchievements.TutorialComplete2);
        }

        if (RaceFinished != null)
            RaceFinished(null, EventArgs.Empty);
    }
}
