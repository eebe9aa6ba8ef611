using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Observer;

/// <summary>
/// Plays the board of the current mode: deals or resumes it, breaks the tapped group, lets the
/// boxes fall, uses items and ends the round. BoxMatrix[x, y] has y = 0 at the bottom.
/// </summary>
public class ControlGame : MonoBehaviour {
    public static ControlGame instance;
    public GameMode gameMode;
    public int size, score, best, target;
    public BoxColor[,] BoxMatrix;
    public List<Location> BreakField = new List<Location>();
    public GameObject leaderBoard;
    /// <summary>
    /// One prefab for each BoxColor, the stone's at BoxColor.Stone; Space has none.
    /// </summary>
    public GameObject[] boxPrefab;
    public GameObject backPrefab, breakEffect, soundPrefab;
    Transform[,] boxes;

    void Awake()
    {
        if (instance != null)
            Destroy(this.gameObject);
        else
            instance = this;
    }

    GameManager Store()
    {
        switch (gameMode)
        {
            case GameMode.Casual: return CasualGameManager.instance;
            case GameMode.Classic: return ClassicGameManager.instance;
            default: return SurvivalGameManager.instance;
        }
    }

    /// <summary>
    /// The start screen's mode buttons and the replay buttons call this with a GameMode. A saved
    /// board with boxes is laid out again, else a new one is dealt.
    /// </summary>
    public void Play(int mode)
    {
        gameMode = (GameMode)mode;
        GameManager store = Store();
        size = store.size;
        score = store.score;
        best = store.best;
        UIIngame.instance.ChangeMenu((int)(gameMode == GameMode.Casual ? IngameMenu.Casual : IngameMenu.ClassicAndSurvival));
        UIIngame.instance.ChangeMode((int)IngameMode.Play);
        UIStart.instance.gameObject.SetActive(false);
        BoxPool.Pool.DespawnAll();
        BackPool.Pool.DespawnAll();
        EffectPool.Pool.DespawnAll();
        BoxMatrix = new BoxColor[size, size];
        boxes = new Transform[size, size];
        bool isSaved = false;
        for (int x = 0; x < size; x++)
        {
            for (int y = 0; y < size; y++)
            {
                BoxMatrix[x, y] = store.map[x][y];
                isSaved |= BoxMatrix[x, y] != BoxColor.Space;
            }
        }
        if (!isSaved)
            Deal();
        for (int x = 0; x < size; x++)
        {
            for (int y = 0; y < size; y++)
            {
                BackPool.Pool.Spawn(backPrefab, new Vector3(x, y), Quaternion.identity);
                if (BoxMatrix[x, y] != BoxColor.Space)
                    SpawnBox(x, y);
            }
        }
        if (gameMode == GameMode.Survival)
        {
            foreach (List<int> stone in SurvivalGameManager.instance.ListStone)
            {
                ControlStoneBox stoneBox = boxes[stone[0], stone[1]].GetComponent<ControlStoneBox>();
                stoneBox.value = stone[2];
                stoneBox.GetComponentInChildren<Text>().text = stoneBox.value.ToString();
            }
        }
        if (gameMode == GameMode.Casual)
            target = 1000 * CasualGameManager.instance.level;
        Display();
    }

    /// <summary>
    /// Every cell takes a random colour; in Survival, size of them become stones with counter 3.
    /// </summary>
    void Deal()
    {
        for (int x = 0; x < size; x++)
        {
            for (int y = 0; y < size; y++)
                BoxMatrix[x, y] = (BoxColor)Random.Range((int)BoxColor.Red, (int)BoxColor.Stone);
        }
        if (gameMode != GameMode.Survival)
            return;
        List<List<int>> stones = SurvivalGameManager.instance.ListStone;
        stones.Clear();
        while (stones.Count < size)
        {
            int x = Random.Range(0, size), y = Random.Range(0, size);
            if (BoxMatrix[x, y] == BoxColor.Stone)
                continue;
            BoxMatrix[x, y] = BoxColor.Stone;
            stones.Add(new List<int> { x, y, 3 });
        }
    }

    void SpawnBox(int x, int y)
    {
        boxes[x, y] = BoxPool.Pool.Spawn(boxPrefab[(int)BoxMatrix[x, y]], new Vector3(x, y), Quaternion.identity);
        boxes[x, y].GetComponent<MoveBox>().vt = new Location(x, y);
    }

    bool IsOnBoard(int x, int y)
    {
        return x >= 0 && y >= 0 && x < size && y < size;
    }

    /// <summary>
    /// MoveBox hands each tap here. Space and stones do nothing; an item in use acts on the tapped
    /// box; else the group of its colour joined to it breaks if it holds 2 boxes or more.
    /// </summary>
    public void Tap(Location vt)
    {
        BoxColor color = BoxMatrix[vt.x, vt.y];
        if (color == BoxColor.Space || color == BoxColor.Stone)
            return;
        BreakField.Clear();
        if (ControlItem.instance.isUseItem)
        {
            UseItem(vt);
            return;
        }
        BreakField.Add(vt);
        for (int i = 0; i < BreakField.Count; i++)
        {
            Location lc = BreakField[i];
            Join(lc.x + 1, lc.y, color);
            Join(lc.x - 1, lc.y, color);
            Join(lc.x, lc.y + 1, color);
            Join(lc.x, lc.y - 1, color);
        }
        if (BreakField.Count < 2)
        {
            BreakField.Clear();
            return;
        }
        Break();
    }

    void Join(int x, int y, BoxColor color)
    {
        if (IsOnBoard(x, y) && BoxMatrix[x, y] == color && !BreakField.Exists(lc => lc.x == x && lc.y == y))
            BreakField.Add(new Location(x, y));
    }

    /// <summary>
    /// Breaks every box of BreakField and scores 5 x n x n.
    /// </summary>
    void Break()
    {
        foreach (Location lc in BreakField)
        {
            Transform box = boxes[lc.x, lc.y];
            BoxPool.Pool.Despawn(box);
            BoxMatrix[lc.x, lc.y] = BoxColor.Space;
            Transform effect = EffectPool.Pool.Spawn(breakEffect, box.position, Quaternion.identity);
            StartCoroutine(effect.GetComponent<DespawnEffect>().Despawn());
        }
        score += 5 * BreakField.Count * BreakField.Count;
        this.PostEvent(EventID.OnBreak);
        UIIngame.instance.ShowComboEffect();
        MoveBox();
        EndMove();
    }

    /// <summary>
    /// In each column, boxes and stones fall into the Space cells below them. It goes by
    /// BoxMatrix, as a stone that ran out has already emptied its cell and left.
    /// </summary>
    public void MoveBox()
    {
        for (int x = 0; x < size; x++)
        {
            int bottom = 0;
            for (int y = 0; y < size; y++)
            {
                if (BoxMatrix[x, y] == BoxColor.Space)
                    continue;
                if (y != bottom)
                {
                    BoxMatrix[x, bottom] = BoxMatrix[x, y];
                    BoxMatrix[x, y] = BoxColor.Space;
                    boxes[x, bottom] = boxes[x, y];
                    boxes[x, bottom].position = new Vector3(x, bottom);
                    boxes[x, bottom].GetComponent<MoveBox>().vt = new Location(x, bottom);
                }
                bottom++;
            }
        }
    }

    /// <summary>
    /// The item is paid from the coins first; with too few it is dropped and the board stays.
    /// Either way the marker goes.
    /// </summary>
    void UseItem(Location vt)
    {
        ControlItem item = ControlItem.instance;
        int[] price = { item.coinItemChange1, item.coinItemBreak, item.coinItemChange9 };
        item.isUseItem = false;
        EffectPool.Pool.DespawnAll();
        if (GameManager.coin < price[(int)item._item])
            return;
        GameManager.coin -= price[(int)item._item];
        GameManager.SetCoin();
        BoxColor color = BoxMatrix[vt.x, vt.y];
        switch (item._item)
        {
            case Item.Break:
                BreakField.Add(vt);
                Break();
                return;
            case Item.Change1:
                while (color == BoxMatrix[vt.x, vt.y])
                    color = (BoxColor)Random.Range((int)BoxColor.Red, (int)BoxColor.Stone);
                ChangeColor(vt.x, vt.y, color);
                break;
            case Item.Change9:
                for (int x = vt.x - 1; x <= vt.x + 1; x++)
                {
                    for (int y = vt.y - 1; y <= vt.y + 1; y++)
                    {
                        if (IsOnBoard(x, y) && BoxMatrix[x, y] != BoxColor.Space && BoxMatrix[x, y] != BoxColor.Stone)
                            ChangeColor(x, y, color);
                    }
                }
                break;
        }
        EndMove();
    }

    void ChangeColor(int x, int y, BoxColor color)
    {
        BoxPool.Pool.Despawn(boxes[x, y]);
        BoxMatrix[x, y] = color;
        SpawnBox(x, y);
    }

    /// <summary>
    /// Saves the move and shows it. With no group of 2 left the round ends: Casual at its target
    /// wins the level, under it is lost; Classic and Survival are over.
    /// </summary>
    void EndMove()
    {
        Save(true);
        Display();
        int left = 0;
        for (int x = 0; x < size; x++)
        {
            for (int y = 0; y < size; y++)
            {
                BoxColor color = BoxMatrix[x, y];
                if (color == BoxColor.Space)
                    continue;
                left++;
                if (color != BoxColor.Stone && ((x + 1 < size && BoxMatrix[x + 1, y] == color) || (y + 1 < size && BoxMatrix[x, y + 1] == color)))
                    return;
            }
        }
        CasualGameManager casual = CasualGameManager.instance;
        if (gameMode == GameMode.Casual && score >= target)
        {
            int bonus = System.Math.Max(0, 2000 - 20 * left * left);
            UIIngame.instance.DisplayBonusText(bonus);
            score += bonus;
            UIIngame.instance.DisplayCoinWinLevel(10 * casual.level);
            GameManager.coin += 10 * casual.level;
            GameManager.SetCoin();
            casual.level++;
            casual.SetLevel();
            Save(false);
            Play((int)gameMode);
            return;
        }
        GameManager store = Store();
        UIIngame.instance.ShowHighScoreImage(score > best);
        if (score > best)
        {
            best = store.best = score;
            store.SetBest();
            Display();
        }
        if (gameMode == GameMode.Casual)
        {
            UIIngame.instance.ChangeMode((int)IngameMode.Lost);
            casual.level = 1;
            casual.SetLevel();
        }
        else
            UIIngame.instance.ChangeMode((int)IngameMode.GameOver);
        score = 0;
        Save(false);
    }

    /// <summary>
    /// Saves score and board, and in Survival each stone as {x, y, counter}. Without keepBoard the
    /// saved board is emptied, so the next Play deals.
    /// </summary>
    void Save(bool keepBoard)
    {
        GameManager store = Store();
        store.score = score;
        store.SetScore();
        for (int x = 0; x < size; x++)
        {
            for (int y = 0; y < size; y++)
                store.map[x][y] = keepBoard ? BoxMatrix[x, y] : BoxColor.Space;
        }
        store.SetMap();
        if (gameMode != GameMode.Survival)
            return;
        List<List<int>> stones = SurvivalGameManager.instance.ListStone;
        stones.Clear();
        for (int x = 0; x < size; x++)
        {
            for (int y = 0; y < size; y++)
            {
                if (keepBoard && BoxMatrix[x, y] == BoxColor.Stone)
                    stones.Add(new List<int> { x, y, boxes[x, y].GetComponent<ControlStoneBox>().value });
            }
        }
        SurvivalGameManager.instance.SetListStone();
    }

    void Display()
    {
        if (gameMode == GameMode.Casual)
            UICasual.instance.Display();
        else
            UIClassicAndSurvival.instance.Display();
    }

    /// <summary>
    /// Plays clip on a sound from SoundPool; its DespawnAudio sends it back when the clip is over.
    /// </summary>
    public void SpawnAudio(AudioClip clip)
    {
        AudioSource audio = SoundPool.soundPool.Spawn(soundPrefab, transform.position, Quaternion.identity).GetComponent<AudioSource>();
        audio.clip = clip;
        audio.Play();
    }
}
