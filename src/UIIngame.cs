/*
 * In-game overlay that gives combo feedback and switches between the play, lost and game-over
 * panels. ShowComboEffect grades the size of ControlGame's BreakField against the threshold muc,
 * plays the matching sound and sets the sprite, and SpawnImage then animates it. ChangeMenu and
 * ChangeMode take ints, for example from buttons, and cast them to enum values. Start puts the
 * overlay in play mode, which hides both end panels.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIIngame : MonoBehaviour {
    public static UIIngame instance;
    public Sprite[] comboSprite;
    public AudioClip[] comboAudio;
    public GameObject CasualMenu, ClassicAndSurvivalMenu, gameOverMenu, lostMenu;
    public Image coolImage, lostCoinText, highScoreImage;
    public Text gameMode, GameOverScoreText, GameOverBestText, bonusText, coinWinLevel;
    public int muc;

    void Awake()
    {
        if (instance != null)
            Destroy(this.gameObject);
        else
            instance = this;
        coolImage.gameObject.SetActive(false);
    }
    // Use this for initialization
    void Start () {
        ChangeMode((int)IngameMode.Play);
    }

    public void ShowComboEffect()
    {
        // Tiers are checked from the highest down, so the first match wins. With muc = 5, 5–6
        // broken cells give tier 0, 7–8 tier 1, 9–10 tier 2, 11–12 tier 3 and 13 or more tier 4.
        // Both arrays need at least five entries.
        if (ControlGame.instance.BreakField.Count >= muc + 8)
        {
            ControlGame.instance.SpawnAudio(comboAudio[4]);
            coolImage.sprite = comboSprite[4];
        }
        else if (ControlGame.instance.BreakField.Count >= muc + 6)
        {
            ControlGame.instance.SpawnAudio(comboAudio[3]);
            coolImage.sprite = comboSprite[3];
        }
        else if (ControlGame.instance.BreakField.Count >= muc + 4)
        {
            ControlGame.instance.SpawnAudio(comboAudio[2]);
            coolImage.sprite = comboSprite[2];
        }
        else if (ControlGame.instance.BreakField.Count >= muc + 2)
        {
            ControlGame.instance.SpawnAudio(comboAudio[1]);
            coolImage.sprite = comboSprite[1];
        }
        else if (ControlGame.instance.BreakField.Count >= muc)
        {
            ControlGame.instance.SpawnAudio(comboAudio[0]);
            coolImage.sprite = comboSprite[0];
        }
        // Below muc, no sound plays and the image stays hidden.
        if (ControlGame.instance.BreakField.Count >= muc)
            StartCoroutine(SpawnImage());
    }

    public void DisplayCoinWinLevel(int coin)
    {
        coinWinLevel.text = coin.ToString();
    }

    public IEnumerator SpawnImage()
    {
        coolImage.gameObject.SetActive(true);
        // Grows from 0.5 to 1.1 scale in seven steps of 0.1, about 0.028 s apart.
        for (int i = 50; i < 120; i+=10)
        {
            coolImage.rectTransform.localScale = new Vector3(i / 100.0f, i / 100.0f, 0);
            yield return new WaitForSeconds(0.028f);
        }
        // Steps to 1.2 and then back to 1.1. The loop stops before 1.0, so the image stays at 1.1
        // for one second before it is hidden.
        for (int i = 120; i > 100; i-=10)
        {
            coolImage.rectTransform.localScale = new Vector3(i / 100.0f, i / 100.0f, 0);
            yield return new WaitForSeconds(0.028f);
        }
        yield return new WaitForSeconds(1.0f);
        coolImage.gameObject.SetActive(false);
    }
    public void ChangeMenu(int menu)
    {
        // Any other value leaves both menus unchanged.
        switch ((IngameMenu)menu)
        {
            case IngameMenu.Casual:
                {
                    CasualMenu.SetActive(true);
                    ClassicAndSurvivalMenu.SetActive(false);
                }
                break;
            case IngameMenu.ClassicAndSurvival:
                {
                    CasualMenu.SetActive(false);
                    ClassicAndSurvivalMenu.SetActive(true);
                }
                break;
            default:break;
        }
    }
    public void ChangeMode(int _mode)
    {
        switch ((IngameMode)_mode)
        {
            case IngameMode.Play:
                {
                    lostMenu.SetActive(false);
                    gameOverMenu.SetActive(false);
                }
                break;
            case IngameMode.Lost:
                {
                    // The lost-coin image appears only in casual mode with coins on.
                    lostCoinText.gameObject.SetActive(ControlGame.instance.gameMode == GameMode.Casual && UIStart.instance.isUseCoin);
                    lostMenu.SetActive(true);
                    gameOverMenu.SetActive(false);
                }
                break;
            case IngameMode.GameOver:
                {
                    // Shows the mode's enum name as text.
                    gameMode.text = ControlGame.instance.gameMode.ToString();
                    GameOverScoreText.text = ControlGame.instance.score.ToString();
                    GameOverBestText.text = ControlGame.instance.best.ToString();
                    lostMenu.SetActive(false);
                    gameOverMenu.SetActive(true);
                }
                break;
            default:break;
        }
    }

    public void DisplayBonusText(int bonus)
    {
        bonusText.text = bonus.ToString();
    }

    public void ShowHighScoreImage(bool isHighScore)
    {
        highScoreImage.gameObject.SetActive(isHighScore);
    }
}
