/*
 * Marks one reward revealed in the list and in PlayerPrefs, e.g. index 2 under dailyReveal2.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyrewardFactory
{
    public void SaveReveal(int index, List<Dailyreward> lst)
    {
        lst[index].isReveal = true;
        PlayerPrefs.SetInt(DailyrewardData.KEY_REVEAL + index, 1);
    }
}
