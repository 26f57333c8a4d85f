/*
 * Turns enemy layout text into one flat list of ints, five per row, skipping blank lines and rows
 * whose first cell is not an integer, such as headers. The returned list is a shared static that
 * every call clears, so callers must copy it before parsing again.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class CSVReader 
{
    public static string[] cacheSpaceCharacter = { "\r\n", "\r", "\n" };
    public static List<int> listEnemy = new List<int>(60);
    public static List<int> SplitCsvGrid(string csvText)
    {
        string[] lines = csvText.Split(cacheSpaceCharacter, System.StringSplitOptions.None);
        listEnemy.Clear();
        {
            int firstCell;
            bool isOk;
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i] == string.Empty) continue;
                string[] cells = lines[i].Split(',');
                if (cells.Length == 0) continue;
                isOk = int.TryParse(cells[0], out firstCell);
                if (!isOk) continue;
                for (int y = 0; y < 5; y++)
                {
                    // int.Parse throws if a kept row has fewer than five cells or a non-integer
                    // anywhere in cells two to five.
                    listEnemy.Add(int.Parse(cells[y]));
                }
            }
        }
        return listEnemy;
    }
}
