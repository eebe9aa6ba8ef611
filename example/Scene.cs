// The host's part: builds what the game's one scene holds (sprites and clips are blank
// placeholders), runs its frames, and turns each typed command into the tap or button press.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    /// <summary>
    /// One simulated frame lasts 1/32 second. "wait" advances time in these slices, so "wait 1"
    /// runs 32 frames and "wait 0.5" runs 16.
    /// </summary>
    const float frame = 1 / 32f;
    /// <summary>
    /// These are the two audio toggles that "music" and "sound" switch. Screen prints the name of
    /// each one's Image sprite, On or Off.
    /// </summary>
    public ControlAudio music, sound;
    public AudioSource song;
    /// <summary>
    /// Parent of the three daily-gift buttons; a child's index is the N of "gift N".
    /// </summary>
    public Transform gifts;
    ControlGame game;

    /// <summary>
    /// Everything is built in code before any script wakes, then one zero-length frame runs Awake
    /// and Start on all of it.
    /// </summary>
    public Scene()
    {
        // Destroys the objects of any earlier Scene, so they get no Awake, Start or Update from
        // the frames this scene runs.
        Runner.Clear();
        // The stores come first: UIStart's Awake reads what they load.
        Make("CasualGameManager").AddComponent<CasualGameManager>();
        Make("ClassicGameManager").AddComponent<ClassicGameManager>();
        Make("SurvivalGameManager").AddComponent<SurvivalGameManager>();
        Make("BoxPool").AddComponent<BoxPool>();
        Make("BackPool").AddComponent<BackPool>();
        Make("EffectPool").AddComponent<EffectPool>();
        // Kept as a local so the sound toggle can be given this object to switch.
        GameObject sounds = Make("SoundPool");
        sounds.AddComponent<SoundPool>();

        game = Make("ControlGame").AddComponent<ControlGame>();
        // Seven slots indexed by BoxColor. The loop fills Red through Stone in enum order, so
        // those must be consecutive values that fit in the seven slots.
        game.boxPrefab = new GameObject[7];
        for (BoxColor color = BoxColor.Red; color <= BoxColor.Stone; color++)
            game.boxPrefab[(int)color] = Prefab(color.ToString()).AddComponent<MoveBox>().gameObject;
        // Only the stone prefab gets ControlStoneBox and a child Text named Counter; Screen prints
        // that component's value for stone cells.
        game.boxPrefab[(int)BoxColor.Stone].AddComponent<ControlStoneBox>();
        Make("Counter", game.boxPrefab[(int)BoxColor.Stone].transform).AddComponent<Text>();
        game.backPrefab = Prefab("Back");
        game.breakEffect = Prefab("BreakEffect");
        // Components put on a prefab are copied into every spawned copy, so each effect and sound
        // copy carries its despawn script.
        game.breakEffect.AddComponent<DespawnEffect>();
        game.soundPrefab = Prefab("Sound");
        game.soundPrefab.AddComponent<AudioSource>();
        game.soundPrefab.AddComponent<DespawnAudio>();
        game.leaderBoard = Make("LeaderBoard");
        game.leaderBoard.AddComponent<TestGameServices>().isUseLeaderBoard = true;

        ControlItem items = Make("ControlItem").AddComponent<ControlItem>();
        // Item prices in coins, in "item N" order: 10 for Change1, 20 for Break and 30 for
        // Change9, so 60 coins buy exactly one of each.
        items.coinItemChange1 = 10;
        items.coinItemBreak = 20;
        items.coinItemChange9 = 30;
        items.itemEffect = Prefab("ItemMarker");

        UIStart start = Make("Start").AddComponent<UIStart>();
        // Set before Wire and before the first frame, so it is in place when UIStart's Awake runs.
        start.isUseCoin = true;
        Wire(start, start.transform);
        // This must follow Wire, which creates the Gift object. The gifts sit under Gift, so
        // hiding the panel hides them too, which Do's activeInHierarchy check relies on.
        gifts = Make("Content", start.Gift.transform).transform;
        for (int i = 0; i < 3; i++)
        {
            // Each gift gets an Image, a Button whose enabled flag Do checks, and a child Text
            // named Coins, which is the first Text Screen finds for that gift.
            AddCoin gift = Make("Gift" + i, gifts).AddComponent<AddCoin>();
            gift.gameObject.AddComponent<Image>();
            gift.gameObject.AddComponent<Button>();
            Make("Coins", gift.transform).AddComponent<Text>();
            gift.Content = gifts.gameObject;
            gift.Gift = start.Gift;
            gift.clickDailyReward = Clip("DailyReward", 1);
        }

        // The song starts playing here. The music toggle gets the song's GameObject, and Screen
        // adds "(playing)" from isPlaying.
        song = Make("Music").AddComponent<AudioSource>();
        song.clip = Clip("Music", 120);
        song.Play();
        music = Toggle("MusicToggle", song.gameObject);
        music.isMusic = true;
        sound = Toggle("SoundToggle", sounds);

        UIIngame ingame = Make("UIIngame").AddComponent<UIIngame>();
        // Wire creates CasualMenu and ClassicAndSurvivalMenu among UIIngame's fields. It must
        // therefore run before they are hidden below and before the two menu scripts are wired
        // under them.
        Wire(ingame, ingame.transform);
        // The start screen shows first, and neither in-game menu until a mode is played.
        ingame.CasualMenu.SetActive(false);
        ingame.ClassicAndSurvivalMenu.SetActive(false);
        ingame.muc = 3;
        // Five combo tiers, Combo0 to Combo4, as sprites and one-second clips; Screen prints the
        // shown sprite's name.
        ingame.comboSprite = Enumerable.Range(0, 5).Select(i => new Sprite { name = "Combo" + i }).ToArray();
        ingame.comboAudio = Enumerable.Range(0, 5).Select(i => Clip("Combo" + i, 1)).ToArray();
        // The menu scripts' own objects stay at the root, but their wired fields go under the
        // menus, so hiding a menu hides its texts.
        Wire(Make("UICasual").AddComponent<UICasual>(), ingame.CasualMenu.transform);
        Wire(Make("UIClassicAndSurvival").AddComponent<UIClassicAndSurvival>(), ingame.ClassicAndSurvivalMenu.transform);
        // A zero-second frame: no timed wait ends, but every component built above gets Awake,
        // then Start.
        Runner.Frame(0);
    }

    /// <summary>
    /// With no parent, the object sits at the root.
    /// </summary>
    static GameObject Make(string name, Transform parent = null)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        return gameObject;
    }

    // A prefab is an asset, not in the scene: it stays inactive, and only its copies wake.
    static GameObject Prefab(string name)
    {
        GameObject prefab = Make(name);
        prefab.SetActive(false);
        return prefab;
    }

    /// <summary>
    /// Length in seconds; only the music clip is long (120), and the rest last 1.
    /// </summary>
    static AudioClip Clip(string name, float length)
    {
        return new AudioClip { name = name, length = length };
    }

    /// <summary>
    /// The Image is needed because Screen reads the toggle's current sprite from it.
    /// </summary>
    static ControlAudio Toggle(string name, GameObject audio)
    {
        ControlAudio toggle = Make(name).AddComponent<ControlAudio>();
        toggle.gameObject.AddComponent<Image>();
        toggle.On = new Sprite { name = "On" };
        toggle.Off = new Sprite { name = "Off" };
        toggle.Audio = audio;
        return toggle;
    }

    // Gives each empty GameObject, Text, Image and Button field of the script an object of that
    // name under parent, as the scene's editor links them.
    static void Wire(Component script, Transform parent)
    {
        // Only public instance fields are filled; private and static ones stay as they are.
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // Fields already set keep their value, so anything special must be assigned before
            // calling Wire. Fields of other types, such as strings, are left alone.
            if (field.GetValue(script) != null)
                continue;
            if (field.FieldType == typeof(GameObject))
                field.SetValue(script, Make(field.Name, parent));
            else if (field.FieldType == typeof(Text))
                field.SetValue(script, Make(field.Name, parent).AddComponent<Text>());
            else if (field.FieldType == typeof(Image))
                field.SetValue(script, Make(field.Name, parent).AddComponent<Image>());
            else if (field.FieldType == typeof(Button))
                field.SetValue(script, Make(field.Name, parent).AddComponent<Button>());
        }
    }

    /// <summary>
    /// Runs one command and returns the new screen. An empty or unknown line returns the help text
    /// and runs no frame.
    /// </summary>
    public string Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing or non-integer word gives -1, which the range checks of "item" and "gift"
        // reject.
        int Number(int index) => index < words.Length && int.TryParse(words[index], out int number) ? number : -1;
        switch (words.FirstOrDefault())
        {
            case "casual": game.Play((int)GameMode.Casual); break;
            case "classic": game.Play((int)GameMode.Classic); break;
            case "survival": game.Play((int)GameMode.Survival); break;
            case "tap":
                // Taps are ignored while the lost or game-over menu shows, and a tap where no
                // active box lies sends nothing.
                if (!UIIngame.instance.lostMenu.activeSelf && !UIIngame.instance.gameOverMenu.activeSelf)
                    Box(Number(1), Number(2))?.SendMessage("OnMouseDown");
                break;
            case "item":
                // Items work only on the casual menu, and only for numbers 0 up to Item.Change9.
                if (UIIngame.instance.CasualMenu.activeSelf && Number(1) >= 0 && Number(1) <= (int)Item.Change9)
                    ControlItem.instance.UseItem(Number(1));
                break;
            case "gift":
                // An index outside the gift list gives null. The gift must also be visible through
                // its parents and have its Button enabled.
                Transform gift = Number(1) >= 0 && Number(1) < gifts.childCount ? gifts.GetChild(Number(1)) : null;
                if (gift != null && gift.gameObject.activeInHierarchy && gift.GetComponent<Button>().enabled)
                    gift.GetComponent<AddCoin>().UpdateTime(Number(1));
                break;
            case "video":
                // The rewarded video is offered only on the casual menu; elsewhere the command
                // just redraws.
                if (UIIngame.instance.CasualMenu.activeSelf)
                    UICasual.instance.Show();
                break;
            case "leaderboard": UIStart.instance.ShowLeaderBoard(); break;
            case "music": music.TurnOnOff(); break;
            case "sound": sound.TurnOnOff(); break;
            case "wait":
                // A missing or unreadable number leaves seconds at 0, so no frame runs. The
                // invariant culture makes "0.5" mean half a second on any machine.
                float.TryParse(words.ElementAtOrDefault(1), NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds);
                // Frames run while i < seconds / frame; for example, 0.5 / (1/32) = 16 frames,
                // each adding 1/32 second.
                for (int i = 0; i < seconds / frame; i++)
                    Runner.Frame(frame);
                break;
            default:
                return "commands: casual, classic, survival, tap X Y, item N (0 Change1, 1 Break, 2 Change9), gift N, video, leaderboard, music, sound, wait SECONDS, quit";
        }
        // A zero-length frame after every command wakes objects the command created. It also
        // resumes coroutines waiting for the next frame before the screen is drawn.
        Runner.Frame(0);
        return Screen();
    }

    // The box or stone at x, y.
    GameObject Box(int x, int y)
    {
        // Finds the first active copy in the box pool whose MoveBox vt matches. Inactive copies
        // kept for reuse are skipped, and null means no box is there.
        Transform pool = BoxPool.Pool.transform;
        for (int i = 0; i < pool.childCount; i++)
        {
            GameObject box = pool.GetChild(i).gameObject;
            if (box.activeSelf && box.GetComponent<MoveBox>().vt.x == x && box.GetComponent<MoveBox>().vt.y == y)
                return box;
        }
        return null;
    }

    /// <summary>
    /// While the start screen is active, only the header and gift lines are drawn; otherwise the
    /// board comes first, then the mode's figures and any pop-ups.
    /// </summary>
    public string Screen()
    {
        StringBuilder screen = new StringBuilder();
        UIIngame ingame = UIIngame.instance;
        screen.AppendLine($"coins {GameManager.coin} | music {music.GetComponent<Image>().sprite.name}{(song.isPlaying ? " (playing)" : "")} | sound {sound.GetComponent<Image>().sprite.name}");
        if (UIStart.instance.gameObject.activeSelf)
        {
            screen.AppendLine("START SCREEN: casual | classic | survival | leaderboard");
            // Only gifts still active are listed, each with the text of its Coins child.
            if (UIStart.instance.Gift.activeSelf)
                screen.AppendLine("DAILY GIFT: " + string.Join("  ", Enumerable.Range(0, gifts.childCount)
                    .Where(i => gifts.GetChild(i).gameObject.activeSelf)
                    .Select(i => $"gift {i}: {gifts.GetChild(i).GetComponentInChildren<Text>().text}")));
            return screen.ToString();
        }
        // Rows run from game.size - 1 down to 0, so y = 0 is the bottom line; each cell is three
        // characters wide.
        for (int y = game.size - 1; y >= 0; y--)
        {
            screen.Append($"{y,3}");
            // Empty cells print ".". A stone prints its count right-aligned, blank if no active
            // stone box stands there. Any other color prints its first letter, so Red shows as "
            // R".
            for (int x = 0; x < game.size; x++)
                screen.Append(game.BoxMatrix[x, y] == BoxColor.Space ? "  ." : game.BoxMatrix[x, y] == BoxColor.Stone
                    ? $"{Box(x, y)?.GetComponent<ControlStoneBox>().value,3}" : "  " + game.BoxMatrix[x, y].ToString()[0]);
            screen.AppendLine();
        }
        // Column numbers go under the board, each three wide to line up with the cells.
        screen.AppendLine("   " + string.Concat(Enumerable.Range(0, game.size).Select(x => $"{x,3}")));
        // The casual menu gets its level, target and item lines; otherwise classic and survival
        // share one line labelled with the game mode in capitals.
        if (ingame.CasualMenu.activeSelf)
        {
            UICasual casual = UICasual.instance;
            screen.AppendLine($"CASUAL level {casual.levelText.text} | target {casual.targetText.text} | score {casual.scoreText.text} | best {casual.bestText.text} | coins {casual.coinText.text}");
            screen.AppendLine($"items (price): 0 Change1 ({casual.coinChange1.text}) | 1 Break ({casual.coinBreak.text}) | 2 Change9 ({casual.coinChange9.text}) | video +10 coins");
            // The win line appears as soon as bonusText holds any text, even an empty one.
            if (ingame.bonusText.text != null)
                screen.AppendLine($"LAST LEVEL WON: bonus {ingame.bonusText.text} | coins won {ingame.coinWinLevel.text}");
        }
        else
            screen.AppendLine($"{game.gameMode.ToString().ToUpper()} score {UIClassicAndSurvival.instance.scoreText.text} | best {UIClassicAndSurvival.instance.bestText.text}");
        if (ControlItem.instance.isUseItem)
            screen.AppendLine($"ITEM {ControlItem.instance._item}: tap a box");
        // While the combo pop-up shows, its sprite name (Combo0 to Combo4) names the tier.
        if (ingame.coolImage.gameObject.activeSelf)
            screen.AppendLine("COMBO " + ingame.coolImage.sprite.name);
        if (UICasual.instance.rewardCoin.activeSelf)
            screen.AppendLine("REWARD +10 coins");
        if (ingame.lostMenu.activeSelf)
            screen.AppendLine($"LOST{(ingame.highScoreImage.gameObject.activeSelf ? " | NEW HIGH SCORE" : "")} | replay: casual");
        if (ingame.gameOverMenu.activeSelf)
            screen.AppendLine($"GAME OVER {ingame.gameMode.text} | score {ingame.GameOverScoreText.text} | best {ingame.GameOverBestText.text}{(ingame.highScoreImage.gameObject.activeSelf ? " | NEW HIGH SCORE" : "")} | replay: classic or survival");
        return screen.ToString();
    }
}
