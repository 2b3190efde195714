/*
 * Fills the end-of-match panel from GameManager in Start. It shows the player's score and rank
 * from index 0 of defen and Ranks, a rank badge and the selected character in a win or loer pose,
 * and fills each row's name, score and highlight. It then logs pass or fail, the score and the
 * rank through Tianti.AppLogger, and sets GameEnded.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultPanel : MonoBehaviour
{
    public Text[] name;
    public Text[] ScoreLabels;
    public Sprite[] RankSprites;
    public Image RankImage;
    public Image[] RankBackgrounds;
    public Sprite[] RankBackgroundSprites;
    public Animator CharacterAnimator;
    public int BaseScore;
    public Text BaseScoreText;
    public Text shipinjbtext;
    // Start is called before the first frame update
    void Start()
    {
        BaseScore = GameManager.gameManager.defen[0];
        BaseScoreText.text = BaseScore.ToString();
        // Shows three times the score with a floor of 100; for example, 20 gives 100 and 40 gives
        // 120.
        if (BaseScore*3>=100)
        {
            shipinjbtext.text = (BaseScore * 3).ToString();
        }
        else
        {
            shipinjbtext.text = "100";
        }
        // Activates only the selected character and takes its Animator; if no index matches,
        // CharacterAnimator keeps its inspector value.
        if (GameManager.gameManager.Characters!=null&& GameManager.gameManager.Characters.Length!=0)
        {
            for (int i = 0; i < GameManager.gameManager.Characters.Length; i++)
            {
                if (i!=GameManager.gameManager.SelectedRole)
                {
                    GameManager.gameManager.Characters[i].SetActive(false);

                }
                else
                {
                    GameManager.gameManager.Characters[i].SetActive(true);
                    CharacterAnimator =  GameManager.gameManager.Characters[i].GetComponent<Animator>();
                }
            }
        }
        // Ranks are 1-based: ranks 1 to 4 use sprites 0 to 3, and rank 5 or worse uses sprite 4.
        if (GameManager.gameManager.Ranks[0]-1 <4)
        {
            RankImage.sprite = RankSprites[GameManager.gameManager.Ranks[0] - 1];
        }
        else
        {
            RankImage.sprite = RankSprites[4];
        }
        // Only first place gets the win pose; every other rank gets loer.
        if (GameManager.gameManager.Ranks[0] ==1)
        {
            CharacterAnimator.SetBool("idle", false);
            CharacterAnimator.SetBool("run", false);
            CharacterAnimator.SetBool("loer", false);
            CharacterAnimator.SetBool("win", true);
        }
        else
        {
            CharacterAnimator.SetBool("idle", false);
            CharacterAnimator.SetBool("run", false);
            CharacterAnimator.SetBool("loer", true);
            CharacterAnimator.SetBool("win", false);
        }
        // Row i is highlighted when it matches the player's rank, so rank 3 highlights row 2.
        // RankBackgrounds, RankNameTexts and defentext need at least name.Length entries.
        for (int i = 0; i < name.Length; i++)
        {
            if (GameManager.gameManager.Ranks[0]-1 == i)
            {
                RankBackgrounds[i].sprite = RankBackgroundSprites[1];
            }
            else
            {
                RankBackgrounds[i].sprite = RankBackgroundSprites[0];
            }
            name[i].text =GameManager.gameManager.RankNameTexts[i].text;
            ScoreLabels[i].text = GameManager.gameManager.defentext[i].text;
        }
        // Ranks 1 to 4 report a pass.
        if (GameManager.gameManager.Ranks[0]<=4)
        {
            Tianti.AppLogger.onPassFail(true);
        }
        else
        {
            Tianti.AppLogger.onPassFail(false);
        }
        Tianti.AppLogger.onEvent(GameManager.gameManager.wjname+"/得分:"+ GameManager.gameManager.defen[0].ToString(), "@last");
        Tianti.AppLogger.onEvent(GameManager.gameManager.wjname + "/名次:" + GameManager.gameManager.Ranks[0].ToString(), "@last");
        GameManager.gameManager.GameEnded = true;
    }

}
