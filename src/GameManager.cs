/*
 * Drives the game's menus and matches and keeps the saved profile. Awake loads the save file
 * before any Start runs, so Start shows loaded settings, check-in state and names, and menu
 * actions call SaveGame after each change. During a match, AddScore changes the score arrays, and
 * Update turns them into ranks, leaderboard rows and crown positions each frame. StartGame runs
 * the Matchmaking coroutine, which loads scene 1; ReturnToMenu adds the player's score to the coin
 * total and loads scene 0. While scene 0 is active, GetTime compares the device date with a reply
 * from a remote time service.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.IO;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts reach the instance whose Awake ran last.
    /// </summary>
    public static GameManager gameManager;
    public GameObject SpareObject;
    /// <summary>
    /// Participant roots; index 0 is the player. defen, wanjianame, PlayerWeapons and Ranks are
    /// read with the same indices, so their lengths must match.
    /// </summary>
    public GameObject[] wanjia;
    public GameObject[] Characters;
    public int[] defen;
    public GameObject LeaderScoreLabel;
    public string[] wanjianame;
    public Text[] wjgstextname;
    public GameObject[] PlayerWeapons;
    /// <summary>
    /// One-based place of each participant, written by the ranking pass in Update.
    /// </summary>
    public int[] Ranks;
    public Text jbtext;
    public Text[] RankNameTexts;
    public Text[] defentext;
    public GameObject ScorePopup;
    public GameObject[] RoleIcons;
    public GameObject RoleSelectPanel;
    /// <summary>
    /// True only when the last GetTime reply gave the same calendar day as the device clock.
    /// </summary>
    public bool TimeVerified;
    public GameObject SettingsPanel;
    public Sprite[] OnOffSprites;
    public Image[] ToggleImages;
    public GameObject ComingSoonPanel;
    public GameObject[] WeaponTypes;
    public Material[] Materials;
    public GameObject UpgradeEffect;
    public GameObject[] huanguan;
    public bool GameEnded;
    public GameObject ppym;
    public Image[] MatchIcons;
    public Sprite BlankSprite;
    public Sprite[] Icons;
    /// <summary>
    /// Kept so CancelGame can stop this exact coroutine instance.
    /// </summary>
    public IEnumerator matchRoutine;
    public InputField NameInput;
    public GameObject NamePrompt;
    public string wjname;
    public int SelectedRole;//选择角色编号
    /// <summary>
    /// Icon index for each matchmaking slot; slot 0 is the player's own icon.
    /// </summary>
    public int[] AiIconIndices;
    public int SelectedWeapon;//选择武器编号
    public int SelectedSkin;//选择衣服编号
    public int SelectedIcon;//头像选择
    public GameObject CheckInPanel;//签到页面
    public int ContinuousCheckInDays;//上周连续签到天数
    public string TodayDate;//记录日期
    /// <summary>
    /// One flag per weekday, Monday at 0 through Sunday at 6, matching weekdayIndex in Start.
    /// </summary>
    public bool[] CheckInStatus=new bool[7];//本周签到情况
    public int CheckInStreak;//连续签到天数
    public int MissedDays;
    public int CheckedInDays;
    public string LastClaimDate;
    public int jinbi;//金币
    public bool MusicOn=true;/*背景音乐*/public bool SoundOn=true;/*游戏音效*/
    /// <summary>
    /// The array sizes only hold until LoadGame replaces these arrays with the arrays read from the
    /// file.
    /// </summary>
    public int[] OwnedRoleIndices=new int[9];
    public int[] OwnedWeaponIndices=new int[19];
    public int[] OwnedSkinIndices=new int[7];
    /// <summary>
    /// Loading in Awake rather than Start means every Start in the scene sees saved values,
    /// including those that read this instance.
    /// </summary>
    void Awake()
    {
        gameManager = this;
        LoadGame();//读取数据       
    }
    // Start is called before the first frame update
    void Start()
    {
        
        // Cleared so a match that ended before a scene reload accepts scores again.
        GameEnded = false;
        //音乐开关
        if (ToggleImages != null && ToggleImages.Length != 0)
        {
            if (MusicOn)
            {
                ToggleImages[0].sprite = OnOffSprites[0];
            }
            else
            {
                ToggleImages[0].sprite = OnOffSprites[1];
            }
            //音效开关
            if (SoundOn)
            {
                ToggleImages[1].sprite = OnOffSprites[0];
            }
            else
            {
                ToggleImages[1].sprite = OnOffSprites[1];
            }
        }
        // The music switch works by enabling or disabling the camera's AudioSource, so its state
        // follows MusicOn.
        if (GameObject.Find("Main Camera").GetComponent<AudioSource>() != null)
        {
            GameObject.Find("Main Camera").GetComponent<AudioSource>().enabled = MusicOn;
        }
        if (RoleSelectPanel != null)
        {
            // Only the icon of the saved role is shown.
            for (int i = 0; i < RoleIcons.Length; i++)
            {
                if (i == SelectedRole)
                {
                    RoleIcons[i].SetActive(true);
                }
                else
                {
                    RoleIcons[i].SetActive(false);
                }
            }
        }
        //签到页面
        if (CheckInPanel != null)
        {
            string weekNow = System.DateTime.Now.DayOfWeek.ToString();
            // Defaults to Monday's slot; the switch covers all seven DayOfWeek names, so every day
            // sets it.
            int weekdayIndex = 0;
            switch (weekNow)
            {
                case "Monday":
                    weekNow = "星期一"; weekdayIndex = 0;
                    break;
                case "Tuesday":
                    weekNow = "星期二"; weekdayIndex = 1;
                    break;
                case "Wednesday":
                    weekNow = "星期三"; weekdayIndex = 2;
                    break;
                case "Thursday":
                    weekNow = "星期四"; weekdayIndex = 3;
                    break;
                case "Friday":
                    weekNow = "星期五"; weekdayIndex = 4;
                    break;
                case "Saturday":
                    weekNow = "星期六"; weekdayIndex = 5;
                    break;
                case "Sunday":
                    weekNow = "星期日"; weekdayIndex = 6;
                    break;
            }
            // The check-in panel opens by itself only when today's flag is still false.
            if (!CheckInStatus[weekdayIndex])
            {
                CheckInPanel.SetActive(true);
            }
            else
            {
                CheckInPanel.SetActive(false);
            }
        }
        //名称输入框
        if(NameInput!=null)
        {
            NameInput.text = wjname;
        }        
        // Slot 0 takes the player's own name, and every other slot takes a random nickname, so two
        // AI slots can get the same name.
        if (wanjia.Length!=0)
        {
            for (int i = 0; i < wanjianame.Length; i++)
            {
                if(i==0)
                {
                    wanjianame[i] = wjname;
                }
                else
                {
                    wanjianame[i] = gameObject.GetComponent<NicknameList>().names[UnityEngine.Random.Range(0, gameObject.GetComponent<NicknameList>().names.Length)];
                }                
                wjgstextname[i].text = wanjianame[i];
            }
        }
        if (GameObject.Find("Scene") != null)
        {
            foreach (Transform item in GameObject.Find("Scene").transform)
            {
                // Every child of the Scene object must carry a BlockLevel. Children at tier 2 or
                // higher get a NavMeshObstacle, so navigating agents route around them.
                if ((int)item.GetComponent<BlockLevel>().CurrentTier >= 2)
                {
                    item.gameObject.AddComponent<UnityEngine.AI.NavMeshObstacle>();
                }
            }
        }


    }

    // Update is called once per frame
    void Update()
    {


        // Ranks is written later in this method, so the crowns follow the ranks from the previous
        // frame. Crowns 0, 1 and 2 float 4 units above the participants in first, second and third
        // place.
        if (huanguan != null && huanguan.Length != 0)
        {
            for (int i = 0; i < Ranks.Length; i++)
            {
                if (Ranks[i] == 1)
                {
                    huanguan[0].transform.position = wanjia[i].transform.position + new Vector3(0, 4, 0);
                }
                if (Ranks[i] == 2)
                {
                    huanguan[1].transform.position = wanjia[i].transform.position + new Vector3(0, 4, 0);
                }
                if (Ranks[i] == 3)
                {
                    huanguan[2].transform.position = wanjia[i].transform.position + new Vector3(0, 4, 0);
                }
            }
        }
        //金币文本
        if (jbtext != null)
        {
            jbtext.text = jinbi.ToString();
        }
        //检测网络
        if (SceneManager.GetActiveScene().buildIndex==0)
        {
            // Starts a new time check on every frame while build index 0 is active.
            StartCoroutine(GetTime());
        }
        //得分排序
        if (defentext.Length != 0)
        {
            // num starts at the participant count and drops once for each rival this score beats.
            // A rival is beaten by a higher score, or by an equal score when this index is lower.
            // Example: scores [5, 8, 5] give i=0 rank 2, since it ties index 2 and wins the tie,
            // i=1 rank 1, and i=2 rank 3.
            for (int i = 0; i < defen.Length; i++)
            {
                int num = wanjia.Length;
                for (int j = 0; j < defen.Length; j++)
                {
                    if (i != j && defen[i] >= defen[j])
                    {
                        if (defen[i] == defen[j])
                        {
                            if (i < j)
                            {
                                num -= 1;
                            }
                        }
                        else
                        {
                            num -= 1;
                        }
                    }
                }
                // Ties are broken by index, so each place from 1 to the count is used once, and
                // num - 1 always lands on a valid leaderboard row.
                defentext[num - 1].text = defen[i].ToString();
                RankNameTexts[num - 1].text = wanjianame[i];
                Ranks[i] = num;
                // Index 0 is the player. The label shows the player's score, and only the player's
                // row has its wjbj background enabled.
                if (i == 0)
                {
                    LeaderScoreLabel.GetComponent<Text>().text = defen[i].ToString();
                    defentext[Ranks[i] - 1].gameObject.transform.parent.Find("wjbj").gameObject.GetComponent<Image>().enabled = true;
                }
                else
                {
                    defentext[Ranks[i] - 1].gameObject.transform.parent.Find("wjbj").gameObject.GetComponent<Image>().enabled = false;
                }
            }


        }


    }
    /// <summary>
    /// Adds a score change to the participant whose root object is given. Scores are clamped at
    /// zero, and weapon tier, scale and mass are recomputed from the new total. Nothing changes
    /// once the match has ended.
    /// </summary>
    public void AddScore(GameObject participant, int points)
    {
        if (!GameEnded)
        {
            // Matches by object identity. A participant not found in wanjia changes nothing.
            for (int i = 0; i < wanjia.Length; i++)
            {
                if (participant == wanjia[i].gameObject)
                {

                    defen[i] += points;
                    // Clamping happens before the threshold checks, so defen[i] - points may not
                    // equal the true old score. Example: 3 with -5 clamps to 0, and the check then
                    // sees an old score of 5.
                    if (defen[i] < 0)
                    {
                        defen[i] = 0;
                    }


                    defentext[i].text = defen[i].ToString();
                    //如果是玩家
                    if (i == 0)
                    {
                        // Each threshold of 10, 20 and 40 fires once per upward crossing. Example:
                        // 8 + 15 = 23 crosses 10 and 20, so two effects spawn on the same frame.
                        // Each effect is removed after 10 seconds.
                        if (defen[0] >= 10 && defen[i] - points < 10)
                        {
                            GameObject effect = Instantiate(UpgradeEffect, new Vector3(wanjia[0].transform.position.x, UpgradeEffect.transform.position.y, wanjia[0].transform.position.z), UpgradeEffect.transform.rotation);
                            effect.SetActive(true);
                            Destroy(effect, 10);
                            wanjia[0].GetComponent<GrowAndFade>().IsSwitching = true;
                        }
                        if (defen[0] >= 20 && defen[i] - points < 20)
                        {
                            GameObject effect = Instantiate(UpgradeEffect, new Vector3(wanjia[0].transform.position.x, UpgradeEffect.transform.position.y, wanjia[0].transform.position.z), UpgradeEffect.transform.rotation);
                            effect.SetActive(true);
                            Destroy(effect, 10);
                            wanjia[0].GetComponent<GrowAndFade>().IsSwitching = true;
                        }
                        if (defen[0] >= 40 && defen[i] - points < 40)
                        {
                            GameObject effect = Instantiate(UpgradeEffect, new Vector3(wanjia[0].transform.position.x, UpgradeEffect.transform.position.y, wanjia[0].transform.position.z), UpgradeEffect.transform.rotation);
                            effect.SetActive(true);
                            Destroy(effect, 10);
                            wanjia[0].GetComponent<GrowAndFade>().IsSwitching = true;
                        }
                        // The popup copies the template's parent, local position and scale, so it
                        // appears where the template sits in the UI. Gains show as white with a
                        // plus sign, zero and losses as red. It is destroyed after 3 seconds.
                        GameObject popup = Instantiate(ScorePopup, ScorePopup.transform.position, ScorePopup.transform.rotation).gameObject;
                        popup.gameObject.transform.parent = ScorePopup.transform.parent;
                        popup.transform.localPosition = ScorePopup.transform.localPosition;
                        popup.transform.localScale = ScorePopup.transform.localScale;
                        if (points > 0)
                        {
                            popup.GetComponent<Text>().text = "+" + points;
                            popup.GetComponent<Text>().color = new Vector4(1, 1, 1, 1);
                        }
                        else
                        {
                            popup.GetComponent<Text>().color = new Vector4(1, 0, 0, 1);
                            popup.GetComponent<Text>().text = "" + points;
                        }
                        popup.SetActive(true);
                        Destroy(popup, 3);
                    }
                    // The tier is recomputed from the total for every participant, not only the
                    // player. Level 1 to 4 sets scale and mass to 1, 1.6, 2.2 and 3.
                    if (defen[i] >= 40)
                    {
                        PlayerWeapons[i].GetComponent<Weapon>().WeaponLevel = 4;
                        PlayerWeapons[i].transform.localScale = new Vector3(3, 3, 3);
                        PlayerWeapons[i].GetComponent<Rigidbody>().mass = 3;
                    }
                    else if (defen[i] >= 20)
                    {
                        PlayerWeapons[i].GetComponent<Weapon>().WeaponLevel = 3;
                        PlayerWeapons[i].transform.localScale = new Vector3(2.2f, 2.2f, 2.2f);
                        PlayerWeapons[i].GetComponent<Rigidbody>().mass = 2.2f;
                    }
                    else if (defen[i] >= 10)
                    {
                        PlayerWeapons[i].GetComponent<Weapon>().WeaponLevel = 2;
                        PlayerWeapons[i].transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
                        PlayerWeapons[i].GetComponent<Rigidbody>().mass = 1.6f;
                    }
                    else if (defen[i] >= 0)
                    {
                        // After the clamp above the score is never negative, so this branch covers
                        // every score below 10.
                        PlayerWeapons[i].GetComponent<Weapon>().WeaponLevel = 1;
                        PlayerWeapons[i].transform.localScale = new Vector3(1, 1, 1);
                        PlayerWeapons[i].GetComponent<Rigidbody>().mass = 1;
                    }

                }
            }
        }

    }
    public void PullPlayerToWeapon()
    {
        // Acts only beyond 10 units. The impulse is the raw offset plus 3 upward, so it grows with
        // distance: a weapon 12 units away gives an impulse of length 12 plus the lift.
        if (Vector3.Distance(wanjia[0].gameObject.transform.position, PlayerWeapons[0].transform.position) > 10)
        {
            Vector3 pull = PlayerWeapons[0].transform.position - wanjia[0].gameObject.transform.position;
            wanjia[0].gameObject.GetComponent<Rigidbody>().AddForce(pull + new Vector3(0, 3, 0), ForceMode.Impulse);
        }
    }

    public void StartGame()
    {
        // Without a saved name, the name prompt opens instead of matchmaking.
        if (wjname == null || wjname == "")
        {
            NamePrompt.SetActive(true);
        }
        else
        {
            // Stored before starting so CancelGame can stop it.
            matchRoutine = Matchmaking();
            ppym.SetActive(true);
            StartCoroutine(matchRoutine);
        }

    }
    //输入框进入
    public void ShowNameInput()
    {
        NameInput.ActivateInputField();

        NamePrompt.SetActive(false);
    }
    public void ConfirmName()
    {
        NamePrompt.SetActive(false);
        wjname = NameInput.text;
        SaveGame();
    }
    public void CancelGame()
    {
        ppym.SetActive(false);
        // StopCoroutine with a null matchRoutine throws, so cancelling must follow StartGame.
        StopCoroutine(matchRoutine);
        for (int i = 0; i < MatchIcons.Length; i++)
        {
            AiIconIndices[i] = 0;
            MatchIcons[i].sprite = BlankSprite;
        }
    }
    IEnumerator Matchmaking()
    {
        MatchIcons[0].sprite = Icons[SelectedIcon];
        AiIconIndices[0] = SelectedIcon;
        // Each AI slot fills after a random 0 to 1 second wait. Its icon index comes from 0 to 8,
        // since the integer Random.Range excludes 9, so Icons needs at least nine entries.
        for (int i = 1; i < MatchIcons.Length; i++)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0, 1.0f));

            AiIconIndices[i] = UnityEngine.Random.Range(0, 9);
            MatchIcons[i].sprite = Icons[AiIconIndices[i]];
        }
        yield return new WaitForSeconds(UnityEngine.Random.Range(0, 1.0f));
        // Scene 1 loads one more random delay after the last slot fills, unless CancelGame stops
        // the coroutine first.
        SceneManager.LoadScene(1);

    }
    public void LoadRoleScene()
    {
        SceneManager.LoadScene("rwsd");
    }
    public void LoadWeaponScene()
    {
        SceneManager.LoadScene("wqsd");

    }
    public void LoadSkinScene()
    {
        SceneManager.LoadScene("szsd");
    }
    public void ReturnToMenu()
    {
        GameEnded = false;
        if (defen!=null && defen.Length!=0)
        {
            // The player's final score, defen[0], becomes coins one to one, and the result is
            // saved before scene 0 loads. With no score array, only the scene change happens.
            jinbi += defen[0];
            Tianti.AppLogger.onReward("直接领取金币", defen[0], "@last");
            Tianti.AppLogger.onSubEnd(SceneManager.GetActiveScene().buildIndex.ToString());//结束子关卡
            Debug.Log("结束" + SceneManager.GetActiveScene().buildIndex.ToString());//结束子关卡
            SaveGame();
        }
        SceneManager.LoadScene(0);
    }

    public void ksphsy()
    {
        // Shows a reward ad when one is already loaded, and otherwise only asks for one to load,
        // so a second press can show it.
        if (GameObject.Find("Main Camera").GetComponent<Example>() != null)
        {
            if (GameObject.Find("Main Camera").GetComponent<Example>().rewardAd != null)
            {
                GameObject.Find("Main Camera").GetComponent<Example>().ShowRewardAd();
            }
            else
            {
                GameObject.Find("Main Camera").GetComponent<Example>().LoadRewardAd();
            }
        }
    }

    public void OpenCheckIn()
    {
        CheckInPanel.SetActive(true);
    }
    public void CloseCheckIn()
    {
        CheckInPanel.SetActive(false);
    }
    public void OpenSettings()
    {
        SettingsPanel.SetActive(true);
    }
    public void CloseSettings()
    {
        SettingsPanel.SetActive(false);
    }
    public void ToggleMusic()
    {
        // Sprite 0 stands for on and sprite 1 for off, the same as in Start. The new state is
        // saved at once.
        if (MusicOn)
        {
            MusicOn = false;
            ToggleImages[0].sprite = OnOffSprites[1];
        }
        else
        {
            MusicOn = true;
            ToggleImages[0].sprite = OnOffSprites[0];
        }
        SaveGame();
    }
    public void ToggleSound()
    {
        if (SoundOn)
        {
            SoundOn = false;
            ToggleImages[1].sprite = OnOffSprites[1];
        }
        else
        {
            SoundOn = true;
            ToggleImages[1].sprite = OnOffSprites[0];
        }
        SaveGame();
    }

    //功能暂未开发
    public void ShowComingSoon()
    {
        ComingSoonPanel.active = true;
        // The panel hides itself after 2 seconds.
        StartCoroutine(HideComingSoon());
    }
    IEnumerator HideComingSoon()
    {
        yield return new WaitForSeconds(2f);
        ComingSoonPanel.active = false;
    }
    public void jiaqun()
    {
        Application.OpenURL("https://jq.qq.com/?_wv=1027&k=GROUP_KEY_PLACEHOLDER");
    }

    //获取网络时间
    IEnumerator GetTime()
    {

        WWW www = new WWW("http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1");
        yield return www;
        // An empty reply, a failed request or a reply that is no number after its first two
        // characters marks the time as unverified.
        if (www.text == "" || www.text.Trim() == "" || www.text.Length < 2 || !double.TryParse(www.text.Substring(2), out _))
        {
            TimeVerified = false;
        }
        else
        {
            string dateTimeStr = www.text.Substring(2);
            // The text after the first two characters is read as milliseconds added to the 1970
            // epoch converted to local time.
            DateTime currenttime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddMilliseconds(Convert.ToDouble(dateTimeStr));


            // Only the calendar day is compared, so any time of day on the same date counts as
            // verified.
            if (System.DateTime.Now.Year == currenttime.Year)
            {
                if (System.DateTime.Now.Month == currenttime.Month)
                {
                    if (System.DateTime.Now.Day == currenttime.Day)
                    {
                        TimeVerified = true;

                        yield break;
                    }
                }
            }
            TimeVerified = false;
        }
    }
    //保存游戏
    private Save CreateSaveGameObject()
    {
        // Copies fields onto Save members that have different names, for example MissedDays into
        // ClaimedRewardCount. LoadGame must read each member back into the same field. The arrays
        // are assigned by reference, not copied.
        Save save = new Save();
        
        save.name = wjname;
        save.TotalCheckInDays = ContinuousCheckInDays;
        save.TodayDate = TodayDate;
        save.SignInStatus = CheckInStatus;
        save.ConsecutiveCheckInDays = CheckInStreak;
        save.ClaimedRewardCount = MissedDays;
        save.MakeupSignCount = CheckedInDays;
        save.LastClaimDate = LastClaimDate;
        save.jinbi = jinbi;
        save.OwnedTaskIds = OwnedRoleIndices;
        save.SelectedIndex = SelectedRole;
        save.OwnedWeaponIds = OwnedWeaponIndices;
        save.SelectedWeaponIndex = SelectedWeapon;
        save.OwnedCharacterIds = OwnedSkinIndices;
        save.SelectedCharacterIndex = SelectedSkin;
        save.SelectedAvatarIndex = SelectedIcon;
        save.BackgroundMusicOn = MusicOn;
        save.SoundEffectsOn = SoundOn;
        return save;
    }
    public void SaveGame()
    {
        Save save = CreateSaveGameObject();
        // Overwrites the whole file with the JSON of the current fields on each save.
        File.WriteAllText(Application.persistentDataPath+ "/gamesave12.save", JsonUtility.ToJson(save));

    }
    public void LoadGame()
    {
        // With no file, the field defaults and the Inspector values stay in place.
        if (File.Exists(Application.persistentDataPath + "/gamesave12.save"))
        {
            Save save;
            try
            {
                save = JsonUtility.FromJson<Save>(File.ReadAllText(Application.persistentDataPath + "/gamesave12.save"));
            }
            catch (ArgumentException)
            {
                // A save that cannot be parsed leaves every field untouched instead of loading
                // only part of it.
                return;
            }
            if (save == null)
            {
                return;
            }
            this.wjname= save.name;
            this.ContinuousCheckInDays= save.TotalCheckInDays;
            this.TodayDate = save.TodayDate;
            this.CheckInStatus= save.SignInStatus;
            this.CheckInStreak= save.ConsecutiveCheckInDays;
            this.MissedDays= save.ClaimedRewardCount;
            this.CheckedInDays= save.MakeupSignCount;
            this.LastClaimDate= save.LastClaimDate;
            this.jinbi= save.jinbi;
            // Array lengths now come from the file, not from the initializers on the fields.
            this.OwnedRoleIndices = save.OwnedTaskIds;
            this.SelectedRole = save.SelectedIndex;
            this.OwnedWeaponIndices = save.OwnedWeaponIds;
            this.SelectedWeapon = save.SelectedWeaponIndex;
            this.OwnedSkinIndices = save.OwnedCharacterIds;
            this.SelectedSkin = save.SelectedCharacterIndex;
            this.SelectedIcon = save.SelectedAvatarIndex;
            this.MusicOn = save.BackgroundMusicOn;
            this.SoundOn = save.SoundEffectsOn;
            
        }
    }


}
