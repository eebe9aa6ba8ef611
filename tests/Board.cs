using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep their state in statics and PlayerPrefs, as in the engine: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Board
{
    // A first start: nothing saved yet.
    public static Scene Fresh()
    {
        PlayerPrefs.DeleteAll();
        return new Scene();
    }

    // Saves rows (top row first; a colour's initial, '.' for Space, a digit for a stone's counter)
    // into the mode's store, then presses the mode's button, which resumes them.
    public static Scene Play(GameMode mode, params string[] rows)
    {
        Scene scene = Fresh();
        Lay(mode == GameMode.Casual ? CasualGameManager.instance : mode == GameMode.Classic ? ClassicGameManager.instance : SurvivalGameManager.instance, rows);
        scene.Do(mode.ToString().ToLower());
        return scene;
    }

    public static void Lay(GameManager store, params string[] rows)
    {
        for (int i = 0; i < rows.Length; i++)
        {
            for (int x = 0; x < rows[i].Length; x++)
            {
                int y = rows.Length - 1 - i;
                char cell = rows[i][x];
                store.map[x][y] = char.IsDigit(cell) ? BoxColor.Stone : Enum.GetValues<BoxColor>().FirstOrDefault(color => color.ToString()[0] == cell);
                if (char.IsDigit(cell))
                    SurvivalGameManager.instance.ListStone.Add(new List<int> { x, y, cell - '0' });
            }
        }
    }

    // The bottom-left width x height of ControlGame's board, as Lay writes it ('#' a stone).
    public static string[] Rows(int width, int height)
    {
        BoxColor[,] matrix = ControlGame.instance.BoxMatrix;
        return Enumerable.Range(0, height).Select(i => new string(Enumerable.Range(0, width).Select(x =>
            matrix[x, height - 1 - i] == BoxColor.Space ? '.' : matrix[x, height - 1 - i] == BoxColor.Stone ? '#' : matrix[x, height - 1 - i].ToString()[0]).ToArray())).ToArray();
    }

    public static int Active(Transform pool)
    {
        return Enumerable.Range(0, pool.childCount).Count(i => pool.GetChild(i).gameObject.activeSelf);
    }
}
