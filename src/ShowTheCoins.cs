/*
 * Grants a random coin reward for spending one chest key, working through the shared menu manager
 * instance for all score and UI updates. show_the_coins saves the new score and key count, shows
 * the reward and starts the manager's counting coroutine. It then schedules two callbacks by name:
 * close_the_Chest hides this chest after 2.5 seconds, and close_ChestPanel, only when keys reach
 * zero, closes the panel at 3.5 seconds and refreshes score, key and skin displays.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowTheCoins : MonoBehaviour
{
   public void show_the_coins()
	{
		// Integer Random.Range excludes its upper bound, so the reward is 90 to 149.
		MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.ScoreToCount = Random.Range(90, 150);
		// Keeps the pre-reward score under tempscore before the new total is saved.
		PlayerPrefs.SetInt("tempscore", PlayerPrefs.GetInt("score"));
		PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.ScoreToCount);
		PlayerPrefs.SetInt("keyno", PlayerPrefs.GetInt("keyno") - 1);
		MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.Coins.transform.GetChild(0).GetComponent<Text>().text = MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.ScoreToCount.ToString();
		MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.Coins.SetActive(true);
		StartCoroutine(MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.CountScore());
		MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.Chest_keynumber_txt.text = MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.KeyNumber_txt.text = PlayerPrefs.GetInt("keyno").ToString();
		// Invoke finds methods by their name string, so renaming either callback breaks this
		// schedule without a compile error.
		Invoke("close_the_Chest", 2.5f);
		if (PlayerPrefs.GetInt("keyno") == 0)
		{
			Invoke("close_ChestPanel", 3.5f);
		}
	}
	void close_ChestPanel()
	{
		MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.ChestBoxPanel.Play("Chest Panel_open_close");
		MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.UiElemets[0].SetActive(true);
		MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.Chest_score_txt.text = MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.Score_txt.text = PlayerPrefs.GetInt("score").ToString();
		MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.ShopPanel_Score_txt.text = PlayerPrefs.GetInt("score").ToString();
		MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.Chest_keynumber_txt.text = MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.KeyNumber_txt.text = PlayerPrefs.GetInt("keyno").ToString();
		MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.LockAndUnlockSkins();
	}
	void close_the_Chest()
	{
		gameObject.SetActive(false);
		MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.Coins.SetActive(false);
		// Frame colliders are re-enabled only while at least one key remains.
		if(PlayerPrefs.GetInt("keyno") > 0)
		{
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("frame")) {
				go.GetComponent<BoxCollider>().enabled = true;
			}
		}
		
	}
}
