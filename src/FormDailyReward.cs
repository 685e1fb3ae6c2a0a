using UnityEngine;

public class FormDailyReward : MonoBehaviour
{
    /// <summary>
    /// A new day: every reward is hidden again.
    /// </summary>
    public void ResetDaily()
    {
        for (int i = 0; i < DailyrewardData.instance.lst.Count; i++)
        {
            DailyrewardData.instance.lst[i].isReveal = false;
            PlayerPrefs.SetInt(DailyrewardData.KEY_REVEAL + i, 0);
        }
    }
}
