/*
 * Shows one power-up's upgrade state, where prices[level] is the cost of the next level. Once
 * level reaches the list's length, the buy button and notification hide and GetPrice returns 0.
 */
using UnityEngine;

public class PowerUpContainer : MonoBehaviour {
	public PowerUpType powerUpType;
	public GameObject notification;
	public UILabel priceText;
	public UISprite[] lockedUnlockedIcons;
	public UIButton button;
	public int[] prices;

	private string lockedSpriteString = "powerUpLocked";
	private string unlockedSpriteString = "powerUpUnlocked";

	public void SetUnlockedLevel(int level, long userCoins) {
		
		if (level < prices.Length) {
			button.gameObject.SetActive(true);
			priceText.text = prices[level].ToString();
			notification.SetActive(userCoins >= GetPrice (level));
		} else {
            button.gameObject.SetActive(false);
            notification.SetActive(false);
		}
		// The first level icons show as unlocked; for example, level 2 with 5 icons unlocks icons
		// 0 and 1.
		for (int i = 0; i < lockedUnlockedIcons.Length; i++) {
			if (i < level) {
				lockedUnlockedIcons[i].spriteName = unlockedSpriteString;
			} else {
				lockedUnlockedIcons[i].spriteName = lockedSpriteString;
			}
		}
	}

	public int GetPrice(int level) {
		if (level >= prices.Length) {
			return 0;
		}
		return prices [level];
	}

}
