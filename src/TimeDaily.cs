/*
 * Handles the daily reset once at scene start. PlayerPrefs key DAY keeps the last seen day of the
 * year. On a new day the daily form and free-remove count reset, reward data reloads, and VIP
 * players receive the summed benefits of every level up to theirs through the gift popup. On the
 * same day it restores the free-remove count and records reward reveals for certain match and win
 * counts. Last, it clears a stored removal end time once that time has passed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TimeDaily : MonoBehaviour {
	
	private Text txt_time;
	public FormDailyReward formDaily;
	public FormVIP formVip;
	private bool isAddGold;
	private bool isAddBeans;
	private bool isAddGem;
	private int goldadd;
	private int beansadd;
	private int gemsadd;
	private int timeRemaining;
	public PopupGift popupGift;
	private ConfigManager configManager;
	private int isOpen;
	[SerializeField]
	public DailyrewardData dailyData;
	private string strOpened = "dailyopened";
	
	// Use this for initialization
	void Start () {
		int today = UnbiasedTime.Instance.Now().DayOfYear;
		if (configManager == null) {
			configManager = ConfigManager.instance;
		}
		// DAY is 0 only before the first run, so the first run just stores today and grants
		// nothing.
		if (PlayerPrefs.GetInt("DAY", 0) == 0) {
			PlayerPrefs.SetInt("DAY", today);
			isOpen = PlayerPrefs.GetInt(strOpened, 0);
		} else if (PlayerPrefs.GetInt("DAY", 0) != today) {
			formDaily.ResetDaily();
			ConfigManager.instance.FreeRemovedown = 0;
			PlayerPrefs.SetInt(strOpened, 0);
			DailyrewardData.instance.Load();
			isOpen = PlayerPrefs.GetInt(strOpened, 0);
			int vipLevel = ConfigManager.instance.Vip;
			if (vipLevel > 0 && isOpen == 0) {
				// Benefits are summed over VIP levels 1 to vipLevel. Type 0 is gold, 1 is beans, 4
				// is gems, type 2 adds one free removal, and other types are ignored. VIP 2 with
				// 100 gold at level 1 and 200 at level 2 grants 300 gold.
				for (int i = 0; i < vipLevel; i++) {
					for (int j = 0; j < formVip.lst_VipClass[i].lstBenefits.Count; j++) {
						VipBenefit benefit = formVip.lst_VipClass[i].lstBenefits[j];
						if (benefit.typeBenefit == 0) {
							goldadd += benefit.valueGift;
						} else if (benefit.typeBenefit == 1) {
							beansadd += benefit.valueGift;
						} else if (benefit.typeBenefit == 2) {
							ConfigManager.instance.FreeRemovedown++;
						} else if (benefit.typeBenefit == 4) {
							gemsadd += benefit.valueGift;
						}
					}
				}
				OpenGiftDaily();
			}
			PlayerPrefs.SetInt("DAY", today);
		} else {
			ConfigManager.instance.FreeRemovedown = PlayerPrefs.GetInt("freeRemoveDown", 0);
			DailyrewardFactory factory = new DailyrewardFactory();
			// Reveals fire only on exact counts: 5, 10 and 20 matches reveal entries 1, 2 and 5.
			// Wins of 1, 5 and 10 reveal entries 0, 3 and 4.
			switch (configManager.CountMatch) {
			case 5:
				factory.SaveReveal(1, dailyData.lst);
				break;
			case 10:
				factory.SaveReveal(2, dailyData.lst);
				break;
			case 20:
				factory.SaveReveal(5, dailyData.lst);
				break;
			}
			switch (configManager.CountMatchWin) {
			case 1:
				factory.SaveReveal(0, dailyData.lst);
				break;
			case 5:
				factory.SaveReveal(3, dailyData.lst);
				break;
			case 10:
				factory.SaveReveal(4, dailyData.lst);
				break;
			}
		}
		// keytimeRemove holds a DateTime in ToBinary form. It is emptied once its time is at or
		// before now. A stored 0 reads as now and so is emptied too.
		if (PlayerPrefs.GetString("keytimeRemove", string.Empty) != string.Empty) {
			DateTime endTime = ReadTimestamp("keytimeRemove", UnbiasedTime.Instance.Now().AddSeconds(0));
			if ((endTime - UnbiasedTime.Instance.Now()).TotalSeconds <= 0) {
				PlayerPrefs.SetString("keytimeRemove", string.Empty);
			}
		}
	}
	
	/// <summary>
	/// Credits the summed gifts to ConfigManager, shows them in the first three popup text slots,
	/// and marks the popup as the daily gift.
	/// </summary>
	public void OpenGiftDaily() {
		PlayerPrefs.GetInt(strOpened, 1);
		popupGift.lstTextGift[0].text = "+" + goldadd;
		configManager.Gold += goldadd;
		popupGift.lstTextGift[1].text = "+" + beansadd;
		configManager.Beans += beansadd;
		popupGift.lstTextGift[2].text = "+" + gemsadd;
		configManager.Gem += gemsadd;
		popupGift.isGiftDaily = true;
		popupGift.Open();
	}
	
	/// <summary>
	/// Convert.ToInt64 throws when the stored string is not a number.
	/// </summary>
	private DateTime ReadTimestamp(string key, DateTime defaultValue)
	{
		long temp = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));
		if (temp == 0)
			return defaultValue;
		return DateTime.FromBinary(temp);
	}
}
