/*
 * Runs a Monday-to-Sunday daily check-in grid of seven buttons. It adds coins to
 * GameManager.gameManager.jinbi, keeps a streak that carries across weeks, and offers a weekly
 * bonus once that streak reaches seven. State is loaded from GameManager into this component's
 * fields, and SaveProgress copies it back and calls SaveGame. Loading runs in Start when
 * GameManager reports TimeVerified, and again in the GetTime coroutine whenever NeedsLoading is
 * true and a web time reply falls on the device's calendar day. Both loading paths roll a stale
 * week over, recount the counters and set each button's sprite and clickability. CheckIn and
 * MakeUpCheckIn handle presses, while Update refreshes texts and the weekly button every frame
 * once time is verified.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class DailyCheckIn : MonoBehaviour
{
    /// <summary>
    /// Today's slot in the week, from Monday as 0 through Sunday as 6, set by the weekday switch
    /// during loading. Flags below this index count as past days and can be missed, flags above it
    /// are future days that never reset the streak.
    /// </summary>
    public int CurrentWeekIndex;

    /// <summary>
    /// Per-day arrays with Monday first: CheckInButtons, ButtonImages and DayCheckedFlags are read
    /// with the same index, and indices up to 6 are used directly. CheckInSprites needs at least
    /// seven entries, because entries 0, 1, 2, 5 and 6 are read.
    /// </summary>
    public GameObject[] CheckInButtons;
    public Sprite[] CheckInSprites;
    public Image[] ButtonImages;

    /// <summary>
    /// Button last pressed, taken from the EventSystem in CheckIn; MakeUpCheckIn reads it again and
    /// switches on its name.
    /// </summary>
    public GameObject buttonSelf;

    /// <summary>
    /// MissedDaysText and CheckedInDaysText are rewritten by Update each verified frame,
    /// ConsecutiveDaysText by CountConsecutiveDays.
    /// </summary>
    public Text MissedDaysText;
    public Text CheckedInDaysText;
    public Text ConsecutiveDaysText;

    /// <summary>
    /// Day key in Year_Month_Day form with no zero padding. WeeklyRewardDate is compared against it
    /// to allow one weekly bonus claim per calendar day.
    /// </summary>
    public string monthAndDay = "";
    /// <summary>
    /// Stays empty until a load runs, then holds the day label chosen by the weekday switch;
    /// CheckIn switches on that label and refuses to act while it is empty.
    /// </summary>
    public string weekstr = "";
    /// <summary>
    /// Added to today's DayOfWeek number to reach the Saturday of the current Monday-to-Sunday
    /// week. On Wednesday (DayOfWeek 3), 6 - 3 = 3 days ahead gives Saturday. Sunday is DayOfWeek
    /// 0, so the switch sets -1 and -1 - 0 steps back to the day before.
    /// </summary>
    public int WeekStartOffset = 6;

    /// <summary>
    /// The weekly bonus button, whose clickability and sprite RefreshWeeklyRewardButton sets from
    /// ConsecutiveDays.
    /// </summary>
    public GameObject WeeklyRewardButton;
    /// <summary>
    /// True while the saved state still has to be loaded into the fields; GetTime loads only when
    /// this is true and clears it afterwards.
    /// </summary>
    public bool NeedsLoading = true;

    /// <summary>
    /// Shown by GetTime on failure, using NetworkErrorSprites[0] for an unusable reply and
    /// NetworkErrorSprites[1] for a server date that differs from the device's.
    /// </summary>
    public GameObject NetworkErrorPanel;
    public Image NetworkErrorImage;
    public Sprite[] NetworkErrorSprites;

    /// <summary>
    /// Streak days carried over from earlier weeks; CountConsecutiveDays starts from it and then
    /// adds this week's flags.
    /// </summary>
    public int TotalStreakDays;
    /// <summary>
    /// Despite holding a date string, this is the week key: the short date of the Saturday of the
    /// week the flags belong to. A different key at load time means the flags are from an older
    /// week.
    /// </summary>
    public string LastCheckInDate;
    /// <summary>
    /// One flag per weekday with Monday at index 0, set true when that day is checked in or made
    /// up.
    /// </summary>
    public bool[] DayCheckedFlags;
    /// <summary>
    /// Run of checked days up to the latest checked one this week; an unchecked past day sets it
    /// back to zero.
    /// </summary>
    public int StreakDays;
    /// <summary>
    /// Count of unchecked days before today, recounted together with CheckedInDays on each load or
    /// check-in.
    /// </summary>
    public int MissedDays;
    public int CheckedInDays;
    /// <summary>
    /// Day key of the last weekly bonus claim, in the same Year_Month_Day form as monthAndDay.
    /// </summary>
    public string WeeklyRewardDate;

    /// <summary>
    /// Streak shown to the player: TotalStreakDays plus this week's run, recomputed each verified
    /// frame.
    /// </summary>
    public int ConsecutiveDays;
    /// <summary>
    /// Index 0 is used when the bonus can be claimed, 1 when the streak is under seven, 2 when it
    /// was already claimed today.
    /// </summary>
    public Sprite[] WeeklyRewardSprites;

    void Awake()
    {

    }
    void Start()
    {
        // Loading only runs when the time is already verified. Otherwise NeedsLoading stays true
        // and GetTime does the same load once the server date agrees with the device.
        if (GameManager.gameManager.TimeVerified == true)
        {
            NeedsLoading = false;
            Debug.Log(monthAndDay);
            // Builds today's day key from the device clock; a GetTime reply may later overwrite it
            // with the server's date.
            monthAndDay = System.DateTime.Now.Year + "_" + System.DateTime.Now.Month + "_" + System.DateTime.Now.Day;
            // Pulls the seven saved values from GameManager; SaveProgress writes back exactly
            // these seven, so a new persisted field needs a line in both places.
            TotalStreakDays = GameManager.gameManager.ContinuousCheckInDays;
            LastCheckInDate = GameManager.gameManager.TodayDate;
            DayCheckedFlags = GameManager.gameManager.CheckInStatus;
            StreakDays = GameManager.gameManager.CheckInStreak;
            MissedDays = GameManager.gameManager.MissedDays;
            CheckedInDays = GameManager.gameManager.CheckedInDays;
            WeeklyRewardDate = GameManager.gameManager.LastClaimDate;

            // Reset before the switch so the Sunday value of -1 from an earlier load cannot carry
            // into another weekday.
            WeekStartOffset = 6;
            weekstr = System.DateTime.Now.DayOfWeek.ToString();
            // Maps the English DayOfWeek name to a day label and a Monday-first index, since
            // DayOfWeek itself counts Sunday as 0.
            switch (weekstr)
            {
                case "Monday":
                    weekstr = "星期一";
                    CurrentWeekIndex = 0;
                    break;
                case "Tuesday":
                    weekstr = "星期二";
                    CurrentWeekIndex = 1;
                    break;
                case "Wednesday":
                    weekstr = "星期三";
                    CurrentWeekIndex = 2;
                    break;
                case "Thursday":
                    weekstr = "星期四";
                    CurrentWeekIndex = 3;
                    break;
                case "Friday":
                    weekstr = "星期五";
                    CurrentWeekIndex = 4;
                    break;
                case "Saturday":
                    weekstr = "星期六";
                    CurrentWeekIndex = 5;
                    break;
                case "Sunday":
                    weekstr = "星期日";
                    CurrentWeekIndex = 6;
                    WeekStartOffset = -1;
                    break;
            }
            // No saved week key yet: start a fresh week keyed to this week's Saturday with every
            // flag cleared, and save it before the rollover check below.
            if (LastCheckInDate == null || LastCheckInDate == "")
            {
                // Example on Thursday: DayOfWeek is 4, so 6 - 4 = 2 days ahead gives Saturday's
                // short date. Keys are compared as strings, so they depend on the culture's short
                // date format staying the same.
                LastCheckInDate = DateTime.Now.AddDays(WeekStartOffset - Convert.ToInt16(System.DateTime.Now.DayOfWeek)).ToShortDateString();

                for (int i = 0; i < DayCheckedFlags.Length; i++)
                {
                    DayCheckedFlags[i] = false;
                }
                StreakDays = 0;
                MissedDays = 0;
                CheckedInDays = 0;

                // With every flag just cleared, this recount leaves StreakDays and CheckedInDays
                // at zero.
                for (int i = 0; i < DayCheckedFlags.Length; i++)
                {
                    if (DayCheckedFlags[i] == true)
                    {
                        StreakDays++;
                        CheckedInDays++;
                    }
                    else if (i < CurrentWeekIndex)
                    {
                        StreakDays = 0;
                    }
                }
                Debug.Log(monthAndDay + "_");
                SaveProgress();
                Debug.Log("wjr");
            }
            // The saved key differs from this week's Saturday, so the flags belong to an older
            // week and must be rolled over. After a first-run reset above, the keys match and the
            // else branch runs instead.
            if (LastCheckInDate != DateTime.Now.AddDays(WeekStartOffset - Convert.ToInt16(System.DateTime.Now.DayOfWeek)).ToShortDateString())
            {
                StreakDays = 0;
                // With no past-day check here, any unchecked day resets the count, so StreakDays
                // ends as the run of checked days that reaches Sunday. Flags F,T,T,T,T,T,T give 6,
                // and a Sunday left unchecked gives 0.
                for (int i = 0; i < DayCheckedFlags.Length; i++)
                {
                    if (DayCheckedFlags[i] == true)
                    {
                        StreakDays++;
                    }
                    else
                    {
                        StreakDays = 0;
                    }
                }

                // Only a key exactly seven days older than this week's, meaning the week just
                // before, lets the streak carry on; an older key drops TotalStreakDays to zero at
                // 156.
                if (LastCheckInDate == DateTime.Now.AddDays(WeekStartOffset - 7 - Convert.ToInt16(System.DateTime.Now.DayOfWeek)).ToShortDateString())
                {
                    // A fully checked week adds its seven days to the carried total, so a total of
                    // 6 followed by a full week becomes 13.
                    if (StreakDays == 7)
                    {
                        TotalStreakDays = TotalStreakDays + StreakDays;
                    }
                    else
                    {
                        // A partial week replaces the total with its Sunday-ending run: flags
                        // F,T,T,T,T,T,T give a total of 6 whatever was carried before.
                        TotalStreakDays = StreakDays;
                    }
                }
                else
                {
                    TotalStreakDays = 0;
                }

                // Starts the new week: new Saturday key and all flags cleared before the counters
                // are recounted.
                LastCheckInDate = DateTime.Now.AddDays(WeekStartOffset - Convert.ToInt16(System.DateTime.Now.DayOfWeek)).ToShortDateString();
                for (int i = 0; i < DayCheckedFlags.Length; i++)
                {
                    DayCheckedFlags[i] = false;
                }
                StreakDays = 0;
                MissedDays = 0;
                CheckedInDays = 0;

                // With all flags false, MissedDays becomes the number of past days. On Thursday,
                // CurrentWeekIndex is 3, so MissedDays is 3 while StreakDays and CheckedInDays
                // stay 0.
                for (int i = 0; i < DayCheckedFlags.Length; i++)
                {
                    if (DayCheckedFlags[i] == true)
                    {
                        StreakDays++;
                        CheckedInDays++;
                    }
                    else if (i < CurrentWeekIndex)
                    {
                        StreakDays = 0;
                        MissedDays++;
                    }
                }
                SaveProgress();
            }
            else
            {
                // Same week: recount from the saved flags. On Thursday with flags T,F,T,F,F,F,F:
                // day 0 gives streak 1, day 1 is a past miss, so streak 0 and missed 1, then day 2
                // gives streak 1 and checked 2. Today's unchecked flag at index 3 is not counted
                // as missed.
                StreakDays = 0;
                CheckedInDays = 0;
                MissedDays = 0;

                for (int i = 0; i < DayCheckedFlags.Length; i++)
                {
                    if (DayCheckedFlags[i] == true)
                    {
                        StreakDays++;
                        CheckedInDays++;
                    }
                    else if (i < CurrentWeekIndex)
                    {
                        StreakDays = 0;
                        MissedDays++;
                    }
                }
            }
            // Sets each day's look from its position against today and its flag: future days are
            // locked, checked days are locked with sprite 1, and unchecked days up to today show
            // the bjfg child and stay clickable.
            for (int i = 0; i < CheckInButtons.Length; i++)
            {
                if (i > CurrentWeekIndex)        //未来日期未签到
                {
                    CheckInButtons[i].GetComponent<Button>().interactable = false;
                    ButtonImages[i].sprite = CheckInSprites[2];
                    CheckInButtons[i].transform.Find("bjfg").gameObject.SetActive(false);
                }
                else if (i == CurrentWeekIndex)        //当前日期
                {
                    // Today's unchecked button keeps whatever interactable state it already has;
                    // only its sprite changes, with index 6 (Sunday) using CheckInSprites[6]
                    // instead of [5].
                    if (DayCheckedFlags[i] == false)
                    {
                        if (i != 6)
                        {
                            ButtonImages[i].sprite = CheckInSprites[5];
                        }
                        else
                        {
                            ButtonImages[i].sprite = CheckInSprites[6];
                        }
                        CheckInButtons[i].transform.Find("bjfg").gameObject.SetActive(true);
                    }
                    else
                    {
                        CheckInButtons[i].GetComponent<Button>().interactable = false;
                        ButtonImages[i].sprite = CheckInSprites[1];
                        CheckInButtons[i].transform.Find("bjfg").gameObject.SetActive(false);
                    }

                }
                else if (i < CurrentWeekIndex)   //过去日期
                {
                    // A missed past day stays clickable with sprite 0, and pressing it reaches
                    // MakeUpCheckIn through CheckIn.
                    if (DayCheckedFlags[i] == false)
                    {
                        ButtonImages[i].sprite = CheckInSprites[0];
                        CheckInButtons[i].transform.Find("bjfg").gameObject.SetActive(true);
                    }
                    else
                    {
                        CheckInButtons[i].GetComponent<Button>().interactable = false;
                        ButtonImages[i].sprite = CheckInSprites[1];
                        CheckInButtons[i].transform.Find("bjfg").gameObject.SetActive(false);
                    }
                }
            }
            // Saves after every load so the rolled-over or recounted values reach GameManager even
            // when no branch above saved.
            SaveProgress();
        }
    }
    void Update()
    {
        // Starts a new GetTime request on each frame. Each one finishes on its own and can flip
        // NeedsLoading and the error panel when its reply arrives.
        StartCoroutine(GetTime());
        // Texts and the streak display are only refreshed once GameManager reports verified time,
        // so before that they keep their scene values.
        if (GameManager.gameManager.TimeVerified == true)
        {
            CheckedInDaysText.text = CheckedInDays.ToString();
            MissedDaysText.text = MissedDays.ToString();
            CountConsecutiveDays();
        }
    }
    /// <summary>
    /// Reads a web time reply, checks its calendar day against the device clock, and runs the same
    /// load as Start when the days match and NeedsLoading is true. Otherwise it shows the error
    /// panel and leaves NeedsLoading true for a later reply.
    /// </summary>
    public IEnumerator GetTime()
    {
        WWW www = new WWW("http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1");
        yield return www;

        // With an empty reply, or one that is no number after its first two characters, the device
        // date is used for the day key and NeedsLoading is set back to true, so a later successful
        // reply reloads everything.
        if (www.text == "" || www.text.Trim() == "" || www.text.Length < 2 || !double.TryParse(www.text.Substring(2), out _))
        {
            // Unusable reply: NetworkErrorSprites[0] is shown and the day key falls back to the
            // device clock.
            NetworkErrorPanel.SetActive(true);
            NetworkErrorImage.sprite = NetworkErrorSprites[0];
            monthAndDay = System.DateTime.Now.Year + "_" + System.DateTime.Now.Month + "_" + System.DateTime.Now.Day;
            NeedsLoading = true;
        }
        else
        {
            // Everything after the first two characters of the reply is taken as milliseconds.
            string realTime = www.text.Substring(2);
            // The epoch is converted with TimeZone.CurrentTimeZone.ToLocalTime before the
            // milliseconds are added, giving a local date that can be checked against
            // DateTime.Now. A value of 86400000 lands one day past the converted epoch.
            DateTime dateTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddMilliseconds(Convert.ToDouble(realTime));
            monthAndDay = dateTime.Year + "_" + dateTime.Month + "_" + dateTime.Day;
            // Year, month and day must all match the device clock. Any mismatch skips to 489, for
            // example a server day one later than the device's.
            if (System.DateTime.Now.Year == dateTime.Year)
            {
                if (System.DateTime.Now.Month == dateTime.Month)
                {
                    if (System.DateTime.Now.Day == dateTime.Day)
                    {
                        // Matching day: the error panel is hidden even when no reload is needed.
                        NetworkErrorPanel.SetActive(false);
                        if (NeedsLoading == true)
                        {
                            Debug.Log(monthAndDay);
                            monthAndDay = System.DateTime.Now.Year + "_" + System.DateTime.Now.Month + "_" + System.DateTime.Now.Day;
                            // From here to 482 this repeats Start's load step for step, so a
                            // change to the load or rollover rules has to be made in both places.
                            TotalStreakDays = GameManager.gameManager.ContinuousCheckInDays;
                            LastCheckInDate = GameManager.gameManager.TodayDate;
                            DayCheckedFlags = GameManager.gameManager.CheckInStatus;
                            StreakDays = GameManager.gameManager.CheckInStreak;
                            MissedDays = GameManager.gameManager.MissedDays;
                            CheckedInDays = GameManager.gameManager.CheckedInDays;
                            WeeklyRewardDate = GameManager.gameManager.LastClaimDate;

                            WeekStartOffset = 6;
                            weekstr = System.DateTime.Now.DayOfWeek.ToString();
                            switch (weekstr)
                            {
                                case "Monday":
                                    weekstr = "星期一";
                                    CurrentWeekIndex = 0;
                                    break;
                                case "Tuesday":
                                    weekstr = "星期二";
                                    CurrentWeekIndex = 1;
                                    break;
                                case "Wednesday":
                                    weekstr = "星期三";
                                    CurrentWeekIndex = 2;
                                    break;
                                case "Thursday":
                                    weekstr = "星期四";
                                    CurrentWeekIndex = 3;
                                    break;
                                case "Friday":
                                    weekstr = "星期五";
                                    CurrentWeekIndex = 4;
                                    break;
                                case "Saturday":
                                    weekstr = "星期六";
                                    CurrentWeekIndex = 5;
                                    break;
                                case "Sunday":
                                    weekstr = "星期日";
                                    CurrentWeekIndex = 6;
                                    // Sunday's offset of -1 points the week key back to the
                                    // previous day, the Saturday of the same Monday-first week.
                                    WeekStartOffset = -1;
                                    break;
                            }
                            // First run with no saved week key: same reset and save as at 100.
                            if (LastCheckInDate == null || LastCheckInDate == "")
                            {
                                LastCheckInDate = DateTime.Now.AddDays(WeekStartOffset - Convert.ToInt16(System.DateTime.Now.DayOfWeek)).ToShortDateString();

                                for (int i = 0; i < DayCheckedFlags.Length; i++)
                                {
                                    DayCheckedFlags[i] = false;
                                }
                                StreakDays = 0;
                                MissedDays = 0;
                                CheckedInDays = 0;

                                for (int i = 0; i < DayCheckedFlags.Length; i++)
                                {
                                    if (DayCheckedFlags[i] == true)
                                    {
                                        StreakDays++;
                                        CheckedInDays++;
                                    }
                                    else if (i < CurrentWeekIndex)
                                    {
                                        StreakDays = 0;
                                    }
                                }
                                Debug.Log(monthAndDay + "_");
                                SaveProgress();
                                Debug.Log("wjr");
                            }
                            // Week rollover check with the same keys and carry-over rules as at
                            // 128 to 181.
                            if (LastCheckInDate != DateTime.Now.AddDays(WeekStartOffset - Convert.ToInt16(System.DateTime.Now.DayOfWeek)).ToShortDateString())
                            {
                                StreakDays = 0;
                                for (int i = 0; i < DayCheckedFlags.Length; i++)
                                {
                                    if (DayCheckedFlags[i] == true)
                                    {
                                        StreakDays++;
                                    }
                                    else
                                    {
                                        StreakDays = 0;
                                    }
                                }

                                if (LastCheckInDate == DateTime.Now.AddDays(WeekStartOffset - 7 - Convert.ToInt16(System.DateTime.Now.DayOfWeek)).ToShortDateString())
                                {
                                    if (StreakDays == 7)
                                    {
                                        TotalStreakDays = TotalStreakDays + StreakDays;
                                    }
                                    else
                                    {
                                        TotalStreakDays = StreakDays;
                                    }
                                }
                                else
                                {
                                    TotalStreakDays = 0;
                                }

                                LastCheckInDate = DateTime.Now.AddDays(WeekStartOffset - Convert.ToInt16(System.DateTime.Now.DayOfWeek)).ToShortDateString();
                                for (int i = 0; i < DayCheckedFlags.Length; i++)
                                {
                                    DayCheckedFlags[i] = false;
                                }
                                StreakDays = 0;
                                MissedDays = 0;
                                CheckedInDays = 0;

                                for (int i = 0; i < DayCheckedFlags.Length; i++)
                                {
                                    if (DayCheckedFlags[i] == true)
                                    {
                                        StreakDays++;
                                        CheckedInDays++;
                                    }
                                    else if (i < CurrentWeekIndex)
                                    {
                                        StreakDays = 0;
                                        MissedDays++;
                                    }
                                }
                                SaveProgress();
                            }
                            else
                            {
                                // Same-week recount, as at 185.
                                StreakDays = 0;
                                CheckedInDays = 0;
                                MissedDays = 0;

                                for (int i = 0; i < DayCheckedFlags.Length; i++)
                                {
                                    if (DayCheckedFlags[i] == true)
                                    {
                                        StreakDays++;
                                        CheckedInDays++;
                                    }
                                    else if (i < CurrentWeekIndex)
                                    {
                                        StreakDays = 0;
                                        MissedDays++;
                                    }
                                }
                            }
                            // Same per-day button states as at 203.
                            for (int i = 0; i < CheckInButtons.Length; i++)
                            {
                                if (i > CurrentWeekIndex)        //未来日期未签到
                                {
                                    CheckInButtons[i].GetComponent<Button>().interactable = false;
                                    ButtonImages[i].sprite = CheckInSprites[2];
                                    CheckInButtons[i].transform.Find("bjfg").gameObject.SetActive(false);
                                }
                                else if (i == CurrentWeekIndex)        //当前日期
                                {
                                    if (DayCheckedFlags[i] == false)
                                    {
                                        if (i != 6)
                                        {
                                            ButtonImages[i].sprite = CheckInSprites[5];
                                        }
                                        else
                                        {
                                            ButtonImages[i].sprite = CheckInSprites[6];
                                        }
                                        CheckInButtons[i].transform.Find("bjfg").gameObject.SetActive(true);
                                    }
                                    else
                                    {
                                        CheckInButtons[i].GetComponent<Button>().interactable = false;
                                        ButtonImages[i].sprite = CheckInSprites[1];
                                        CheckInButtons[i].transform.Find("bjfg").gameObject.SetActive(false);
                                    }

                                }
                                else if (i < CurrentWeekIndex)   //过去日期
                                {
                                    if (DayCheckedFlags[i] == false)
                                    {
                                        ButtonImages[i].sprite = CheckInSprites[0];
                                        CheckInButtons[i].transform.Find("bjfg").gameObject.SetActive(true);
                                    }
                                    else
                                    {
                                        CheckInButtons[i].GetComponent<Button>().interactable = false;
                                        ButtonImages[i].sprite = CheckInSprites[1];
                                        CheckInButtons[i].transform.Find("bjfg").gameObject.SetActive(false);
                                    }
                                }
                            }
                            SaveProgress();
                            // Cleared only after a full load and save, so later matching replies
                            // skip the reload.
                            NeedsLoading = false;
                        }
                        // Ends the coroutine here so the mismatch handling below runs only when a
                        // date part differs.
                        yield break;
                    }
                }
            }
            // Server and device days differ: loading is held back and NetworkErrorSprites[1] is
            // shown. monthAndDay keeps the server's date from 280.
            NeedsLoading = true;
            NetworkErrorPanel.SetActive(true);
            NetworkErrorImage.sprite = NetworkErrorSprites[1];
        }
    }

    /// <summary>
    /// Handles a press on any day button. Today's button is checked in directly with its coin
    /// reward, and any other button is handed to MakeUpCheckIn. Both routes recount the counters
    /// from the flags and end in SaveProgress.
    /// </summary>
    public void CheckIn()
    {
        // Reads the pressed button from the EventSystem, so this method is meant to be wired to
        // the day buttons' click events.
        buttonSelf = EventSystem.current.currentSelectedGameObject;
        // weekstr is still empty while loading has not run: nothing is claimed or saved then, so
        // the unloaded fields cannot overwrite the save.
        if (weekstr == "")
        {
            return;
        }
        // Counters are zeroed here and rebuilt only in the branch that sets a flag. If the pressed
        // button matches neither today nor a name MakeUpCheckIn knows, they are saved as zero.
        StreakDays = 0;
        CheckedInDays = 0;
        MissedDays = 0;
        // The label stored during loading decides which button counts as today's; comparison is by
        // object identity with the CheckInButtons entry.
        switch (weekstr)
        {
            case "星期一":
                if (buttonSelf == CheckInButtons[0])
                {
                    DayCheckedFlags[0] = true;
                    ButtonImages[0].sprite = CheckInSprites[1];
                    CheckInButtons[0].transform.Find("bjfg").gameObject.SetActive(false);
                    buttonSelf.gameObject.GetComponent<Button>().interactable = false;
                    // Same counting rule as the loads. Monday with flag 0 just set gives
                    // StreakDays 1, CheckedInDays 1 and MissedDays 0.
                    for (int i = 0; i < DayCheckedFlags.Length; i++)
                    {
                        if (DayCheckedFlags[i] == true)
                        {
                            StreakDays++;
                            CheckedInDays++;
                        }
                        else if (i < CurrentWeekIndex)
                        {
                            StreakDays = 0;
                            MissedDays++;
                        }
                    }
                    // Monday to Friday add 200 to jinbi; the Saturday case adds 300 and the Sunday
                    // case 400.
                    GameManager.gameManager.jinbi += 200;
                }
                else
                {
                    // Any other day's button, in practice a past missed day because future buttons
                    // are locked during loading, goes to the make-up path.
                    MakeUpCheckIn();
                }
                break;
            case "星期二":
                if (buttonSelf == CheckInButtons[1])
                {
                    DayCheckedFlags[1] = true;
                    ButtonImages[1].sprite = CheckInSprites[1];
                    CheckInButtons[1].transform.Find("bjfg").gameObject.SetActive(false);
                    buttonSelf.gameObject.GetComponent<Button>().interactable = false;
                    for (int i = 0; i < DayCheckedFlags.Length; i++)
                    {
                        if (DayCheckedFlags[i] == true)
                        {
                            StreakDays++;
                            CheckedInDays++;
                        }
                        else if (i < CurrentWeekIndex)
                        {
                            StreakDays = 0;
                            MissedDays++;
                        }
                    }
                    GameManager.gameManager.jinbi += 200;
                }
                else
                {
                    MakeUpCheckIn();
                }
                break;
            case "星期三":
                if (buttonSelf == CheckInButtons[2])
                {
                    DayCheckedFlags[2] = true;
                    ButtonImages[2].sprite = CheckInSprites[1];
                    CheckInButtons[2].transform.Find("bjfg").gameObject.SetActive(false);
                    buttonSelf.gameObject.GetComponent<Button>().interactable = false;
                    for (int i = 0; i < DayCheckedFlags.Length; i++)
                    {
                        if (DayCheckedFlags[i] == true)
                        {
                            StreakDays++;
                            CheckedInDays++;
                        }
                        else if (i < CurrentWeekIndex)
                        {
                            StreakDays = 0;
                            MissedDays++;
                        }
                    }
                    GameManager.gameManager.jinbi += 200;
                }
                else
                {
                    MakeUpCheckIn();
                }
                break;
            case "星期四":
                if (buttonSelf == CheckInButtons[3])
                {
                    DayCheckedFlags[3] = true;
                    ButtonImages[3].sprite = CheckInSprites[1];
                    CheckInButtons[3].transform.Find("bjfg").gameObject.SetActive(false);
                    buttonSelf.gameObject.GetComponent<Button>().interactable = false;
                    for (int i = 0; i < DayCheckedFlags.Length; i++)
                    {
                        if (DayCheckedFlags[i] == true)
                        {
                            StreakDays++;
                            CheckedInDays++;
                        }
                        else if (i < CurrentWeekIndex)
                        {
                            StreakDays = 0;
                            MissedDays++;
                        }
                    }
                    GameManager.gameManager.jinbi += 200;
                }
                else
                {
                    MakeUpCheckIn();
                }
                break;
            case "星期五":
                if (buttonSelf == CheckInButtons[4])
                {
                    DayCheckedFlags[4] = true;
                    ButtonImages[4].sprite = CheckInSprites[1];
                    CheckInButtons[4].transform.Find("bjfg").gameObject.SetActive(false);
                    buttonSelf.gameObject.GetComponent<Button>().interactable = false;
                    for (int i = 0; i < DayCheckedFlags.Length; i++)
                    {
                        if (DayCheckedFlags[i] == true)
                        {
                            StreakDays++;
                            CheckedInDays++;
                        }
                        else if (i < CurrentWeekIndex)
                        {
                            StreakDays = 0;
                            MissedDays++;
                        }
                    }
                    GameManager.gameManager.jinbi += 200;
                }
                else
                {
                    MakeUpCheckIn();
                }
                break;
            case "星期六":
                if (buttonSelf == CheckInButtons[5])
                {
                    DayCheckedFlags[5] = true;
                    ButtonImages[5].sprite = CheckInSprites[1];
                    CheckInButtons[5].transform.Find("bjfg").gameObject.SetActive(false);
                    buttonSelf.gameObject.GetComponent<Button>().interactable = false;
                    for (int i = 0; i < DayCheckedFlags.Length; i++)
                    {
                        if (DayCheckedFlags[i] == true)
                        {
                            StreakDays++;
                            CheckedInDays++;
                        }
                        else if (i < CurrentWeekIndex)
                        {
                            StreakDays = 0;
                            MissedDays++;
                        }
                    }
                    // Saturday's check-in adds 300 instead of the weekday 200.
                    GameManager.gameManager.jinbi += 300;
                }
                else
                {
                    MakeUpCheckIn();
                }
                break;
            case "星期日":
                if (buttonSelf == CheckInButtons[6])
                {
                    DayCheckedFlags[6] = true;
                    ButtonImages[6].sprite = CheckInSprites[1];
                    CheckInButtons[6].transform.Find("bjfg").gameObject.SetActive(false);
                    buttonSelf.gameObject.GetComponent<Button>().interactable = false;
                    for (int i = 0; i < DayCheckedFlags.Length; i++)
                    {
                        if (DayCheckedFlags[i] == true)
                        {
                            StreakDays++;
                            CheckedInDays++;
                        }
                        else if (i < CurrentWeekIndex)
                        {
                            StreakDays = 0;
                            MissedDays++;
                        }
                    }
                    // Sunday's check-in adds 400.
                    GameManager.gameManager.jinbi += 400;
                }
                else
                {
                    MakeUpCheckIn();
                }
                break;
        }
        // Saves after either route; following MakeUpCheckIn this is a second save of the same
        // values.
        SaveProgress();
    }

    /// <summary>
    /// Marks a past day from the pressed button's name, with zhou1 through zhou7 mapping to indices
    /// 0 through 6. It recounts, pays the same reward scale as CheckIn, saves, and then asks the
    /// Example component on Main Camera for a full-screen video ad.
    /// </summary>
    public void MakeUpCheckIn()
    {
        StreakDays = 0;
        CheckedInDays = 0;
        MissedDays = 0;
        // The scene's button names must match these strings and their positions in CheckInButtons,
        // since the index is fixed per name here and not looked up. A button with any other name
        // changes no flag.
        switch (buttonSelf.name)
        {
            case "zhou1":
                // The pressed button is locked and that day's sprite set to the checked look, so
                // the same day cannot be made up twice.
                buttonSelf.gameObject.GetComponent<Button>().interactable = false;
                ButtonImages[0].sprite = CheckInSprites[1];
                DayCheckedFlags[0] = true;
                CheckInButtons[0].transform.Find("bjfg").gameObject.SetActive(false);
                // Recount after the flag is set. On Thursday with flags F,F,F,F before making up
                // day 0: day 0 gives streak 1 and checked 1, then days 1 and 2 are misses, giving
                // streak 0 and missed 2.
                for (int i = 0; i < DayCheckedFlags.Length; i++)
                {
                    if (DayCheckedFlags[i] == true)
                    {
                        StreakDays++;
                        CheckedInDays++;
                    }
                    else if (i < CurrentWeekIndex)
                    {
                        StreakDays = 0;
                        MissedDays++;
                    }
                }
                // Days 0 to 4 add 200 to jinbi, zhou6 adds 300 and zhou7 adds 400, matching
                // CheckIn's rewards.
                GameManager.gameManager.jinbi += 200;
                break;
            case "zhou2":
                buttonSelf.gameObject.GetComponent<Button>().interactable = false;
                ButtonImages[1].sprite = CheckInSprites[1];
                DayCheckedFlags[1] = true;
                CheckInButtons[1].transform.Find("bjfg").gameObject.SetActive(false);
                for (int i = 0; i < DayCheckedFlags.Length; i++)
                {
                    if (DayCheckedFlags[i] == true)
                    {
                        StreakDays++;
                        CheckedInDays++;
                    }
                    else if (i < CurrentWeekIndex)
                    {
                        StreakDays = 0;
                        MissedDays++;
                    }
                }
                GameManager.gameManager.jinbi += 200;
                break;
            case "zhou3":
                buttonSelf.gameObject.GetComponent<Button>().interactable = false;
                ButtonImages[2].sprite = CheckInSprites[1];
                DayCheckedFlags[2] = true;
                CheckInButtons[2].transform.Find("bjfg").gameObject.SetActive(false);
                for (int i = 0; i < DayCheckedFlags.Length; i++)
                {
                    if (DayCheckedFlags[i] == true)
                    {
                        StreakDays++;
                        CheckedInDays++;
                    }
                    else if (i < CurrentWeekIndex)
                    {
                        StreakDays = 0;
                        MissedDays++;
                    }
                }
                GameManager.gameManager.jinbi += 200;
                break;
            case "zhou4":
                buttonSelf.gameObject.GetComponent<Button>().interactable = false;
                ButtonImages[3].sprite = CheckInSprites[1];
                DayCheckedFlags[3] = true;
                CheckInButtons[3].transform.Find("bjfg").gameObject.SetActive(false);
                for (int i = 0; i < DayCheckedFlags.Length; i++)
                {
                    if (DayCheckedFlags[i] == true)
                    {
                        StreakDays++;
                        CheckedInDays++;
                    }
                    else if (i < CurrentWeekIndex)
                    {
                        StreakDays = 0;
                        MissedDays++;
                    }
                }
                GameManager.gameManager.jinbi += 200;
                break;
            case "zhou5":
                buttonSelf.gameObject.GetComponent<Button>().interactable = false;
                ButtonImages[4].sprite = CheckInSprites[1];
                DayCheckedFlags[4] = true;
                CheckInButtons[4].transform.Find("bjfg").gameObject.SetActive(false);
                for (int i = 0; i < DayCheckedFlags.Length; i++)
                {
                    if (DayCheckedFlags[i] == true)
                    {
                        StreakDays++;
                        CheckedInDays++;
                    }
                    else if (i < CurrentWeekIndex)
                    {
                        StreakDays = 0;
                        MissedDays++;
                    }
                }
                GameManager.gameManager.jinbi += 200;
                break;
            case "zhou6":
                buttonSelf.gameObject.GetComponent<Button>().interactable = false;
                ButtonImages[5].sprite = CheckInSprites[1];
                DayCheckedFlags[5] = true;
                CheckInButtons[5].transform.Find("bjfg").gameObject.SetActive(false);
                for (int i = 0; i < DayCheckedFlags.Length; i++)
                {
                    if (DayCheckedFlags[i] == true)
                    {
                        StreakDays++;
                        CheckedInDays++;
                    }
                    else if (i < CurrentWeekIndex)
                    {
                        StreakDays = 0;
                        MissedDays++;
                    }
                }
                GameManager.gameManager.jinbi += 300;
                break;
            case "zhou7":
                buttonSelf.gameObject.GetComponent<Button>().interactable = false;
                ButtonImages[6].sprite = CheckInSprites[1];
                DayCheckedFlags[6] = true;
                CheckInButtons[6].transform.Find("bjfg").gameObject.SetActive(false);
                for (int i = 0; i < DayCheckedFlags.Length; i++)
                {
                    if (DayCheckedFlags[i] == true)
                    {
                        StreakDays++;
                        CheckedInDays++;
                    }
                    else if (i < CurrentWeekIndex)
                    {
                        StreakDays = 0;
                        MissedDays++;
                    }
                }
                GameManager.gameManager.jinbi += 400;
                break;
        }
        // Saving happens before the ad call, so the claimed day and coins are stored even if the
        // ad code fails.
        SaveProgress();

        // A scene object named Main Camera must exist, because each Find result is used directly.
        // Only a missing Example component is checked for.
        if (GameObject.Find("Main Camera").GetComponent<Example>() != null)
        {
            // When fullScreenVideoAd is set, ShowFullScreenVideoAd runs and then
            // LoadFullScreenVideoAd; otherwise only LoadFullScreenVideoAd is called.
            if (GameObject.Find("Main Camera").GetComponent<Example>().fullScreenVideoAd != null)
            {
                GameObject.Find("Main Camera").GetComponent<Example>().ShowFullScreenVideoAd();
                GameObject.Find("Main Camera").GetComponent<Example>().LoadFullScreenVideoAd();
            }
            else
            {
                GameObject.Find("Main Camera").GetComponent<Example>().LoadFullScreenVideoAd();
            }

        }
    }

    /// <summary>
    /// Recomputes the displayed streak from TotalStreakDays and this week's flags, writes it to
    /// ConsecutiveDaysText, and then updates the weekly bonus button from the result. Update calls
    /// it every verified frame.
    /// </summary>
    public void CountConsecutiveDays()
    {
        // Starts from the carried total, so a seven-day run can come partly from the previous
        // week.
        ConsecutiveDays = TotalStreakDays;
        // Checked days add one each and an unchecked past day resets to zero, while today and
        // future unchecked days leave the count alone. With a carried total of 13 on Tuesday and
        // flags T,T the result is 15. On Wednesday with flags F,T the miss on day 0 drops it to 0
        // and day 1 gives 1.
        for (int i = 0; i < DayCheckedFlags.Length; i++)
        {
            if (DayCheckedFlags[i] == true)
            {
                ConsecutiveDays++;
            }
            else if (i < CurrentWeekIndex)
            {
                ConsecutiveDays = 0;
            }
        }
        ConsecutiveDaysText.text = ConsecutiveDays.ToString();
        // Must run after ConsecutiveDays is updated, since the button state is read from it.
        RefreshWeeklyRewardButton();
    }

    /// <summary>
    /// Single write path to GameManager: copies the same seven values that the loads read, then
    /// persists them with SaveGame.
    /// </summary>
    public void SaveProgress()
    {
        GameManager.gameManager.ContinuousCheckInDays = TotalStreakDays;
        GameManager.gameManager.TodayDate = LastCheckInDate;
        GameManager.gameManager.CheckInStatus = DayCheckedFlags;
        GameManager.gameManager.CheckInStreak = StreakDays;
        GameManager.gameManager.MissedDays = MissedDays;
        GameManager.gameManager.CheckedInDays = CheckedInDays;
        GameManager.gameManager.LastClaimDate = WeeklyRewardDate;
        GameManager.gameManager.SaveGame();
    }

    /// <summary>
    /// Sets the weekly bonus button from ConsecutiveDays and today's day key. It unlocks only at
    /// seven or more and only if today's key differs from the last claim's.
    /// </summary>
    public void RefreshWeeklyRewardButton()
    {
        if (ConsecutiveDays >= 7)
        {
            // A claim is blocked for the rest of the calendar day. On a later day the button
            // unlocks again as long as ConsecutiveDays is still seven or more.
            if (WeeklyRewardDate != monthAndDay)
            {
                WeeklyRewardButton.GetComponent<Button>().interactable = true;
                WeeklyRewardButton.GetComponent<Image>().sprite = WeeklyRewardSprites[0];
                Debug.Log("aa");
            }
            else
            {
                // Already claimed today: locked with WeeklyRewardSprites[2].
                WeeklyRewardButton.GetComponent<Button>().interactable = false;
                WeeklyRewardButton.GetComponent<Image>().sprite = WeeklyRewardSprites[2];
            }
        }
        else
        {
            // Streak under seven: locked with WeeklyRewardSprites[1].
            WeeklyRewardButton.GetComponent<Button>().interactable = false;
            WeeklyRewardButton.GetComponent<Image>().sprite = WeeklyRewardSprites[1];
        }
    }
    /// <summary>
    /// Pays the weekly bonus and locks the button until the day key changes.
    /// </summary>
    public void ClaimWeeklyReward()
    {
        // Recording today's key makes RefreshWeeklyRewardButton keep the button locked on every
        // later frame of the same day.
        WeeklyRewardDate = monthAndDay;
        // Adds a flat 500 to jinbi. The method does not check ConsecutiveDays itself and relies on
        // the button being clickable only when the refresh allowed it.
        GameManager.gameManager.jinbi += 500;
        WeeklyRewardButton.GetComponent<Button>().interactable = false;
        WeeklyRewardButton.GetComponent<Image>().sprite = WeeklyRewardSprites[2];
        SaveProgress();
    }

}
