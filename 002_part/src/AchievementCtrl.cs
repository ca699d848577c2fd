/*
 * Reports milestone achievements by sending "reportCustomAchievement" with an achievement id to
 * playService. Start loads the saved banana and gold totals from PlayerPrefs and finds the
 * GameCtrl component on the object tagged GameController. Update then checks the saved totals plus
 * this run's counts against fixed thresholds, every frame. The run's banana count grows through
 * AddBananaEatenCount, and the run's gold count is read from GameCtrl.goldCount. AddPlayCount
 * works on its own: it stores an incremented play count and checks play milestones once per call.
 */
using UnityEngine;

[System.Serializable]
public class AchievementCtrl : MonoBehaviour {
	
	public GameObject playService;
	
	public int bananaEatenInGame;
	public int bananaHitPirateInGame;
	
	private int totalBananaEatenCount;
	private int goldTaken;
	private bool hasIngameUpdateBanana = false;
	
	private GameObject GameCtrller;
	private GameCtrl GameCtrl;
	
	// Use this for initialization
	public virtual void  Start (){
		GameCtrller = GameObject.FindGameObjectWithTag ("GameController");
		GameCtrl = (GameCtrl)GameCtrller.GetComponent ("GameCtrl");
		
		// A missing PlayerPrefs key reads as 0, so a first run starts both saved totals at zero;
		// nothing here writes these two values back.
		totalBananaEatenCount = PlayerPrefs.GetInt("TotalBananaEatenCount");
		goldTaken = PlayerPrefs.GetInt("GoldTaken");
	}
	
	public virtual void  Update () {
		ListenForAchievement();
	}
	
	public virtual void  ListenForAchievement (){
	// Cases match exact sums only: 60 saved plus 40 eaten this run gives 100 and reports
	// achievement_banana. Because this runs every frame, the message is sent on every frame the
	// sum stays on a threshold.
	int totalUpdatedBanana = (totalBananaEatenCount + bananaEatenInGame);
     switch (totalUpdatedBanana) {
 		 case 100:
            playService.SendMessage ("reportCustomAchievement", "achievement_banana");
            break;
        case 500:
            playService.SendMessage ("reportCustomAchievement", "achievement_am_i_a_monkey");
            break;
        case 1000:
            playService.SendMessage ("reportCustomAchievement", "achievement_banana_monster");
            break;
        case 5000:
            playService.SendMessage ("reportCustomAchievement", "achievement_i_love_banana");
            break;
        case 9000:
            playService.SendMessage ("reportCustomAchievement", "achievement_ba_ba_banana");
            break;
 
    }
    
    // GameCtrl is assigned in Start, which Unity runs before the first Update of an enabled
    // script, so this read depends on that order.
    int totalUpdatedGold = (goldTaken + GameCtrl.goldCount);
     switch (totalUpdatedGold) {
    	case 100:
            playService.SendMessage ("reportCustomAchievement", "achievement_treasure_hunter");
            break;
        case 1000:
            playService.SendMessage ("reportCustomAchievement", "achievement_robbing_the_banks");
            break;
        case 2000:
            playService.SendMessage ("reportCustomAchievement", "achievement_the_new_rich");
            break;
        case 5000:
            playService.SendMessage ("reportCustomAchievement", "achievement_glittering_prizes");
            break;
        case 9000:
            playService.SendMessage ("reportCustomAchievement", "achievement_all_your_gold_are_belong_to_us");
            break;
 
    }
	}
	
	public virtual void  AddBananaEatenCount (){
		bananaEatenInGame = bananaEatenInGame + 1;
	}
	
	public virtual void  AddBananaHitPirateCount (){
		bananaHitPirateInGame = bananaHitPirateInGame + 1;
	}
	
	public virtual void  AddPlayCount (){
		// Unlike the banana and gold totals, the play count is saved at once; a missing key reads
		// as 0, so the first call stores 1.
		int totalPlay = PlayerPrefs.GetInt("TotalPlayCount");
		
		PlayerPrefs.SetInt("TotalPlayCount", totalPlay + 1);
		
		// Milestones are tested against the count this call stores, so case 3 fires on the third
		// play.
		int totalUpdatedPlay = totalPlay + 1;
		
		switch (totalUpdatedPlay) {
			case 3:
				playService.SendMessage ("reportCustomAchievement", "achievement_novice_runner");
				break;
			case 10:
				playService.SendMessage ("reportCustomAchievement", "achievement_journeyman_runner");
				break;
			case 50:
				playService.SendMessage ("reportCustomAchievement", "achievement_expert_runner");
                break;
            case 100:
                playService.SendMessage ("reportCustomAchievement", "achievement_master_runner");
                break;
            case 500:
                playService.SendMessage ("reportCustomAchievement", "achievement_legendary_runner");
                break;
            case 9000:
                playService.SendMessage ("reportCustomAchievement", "achievement_i_am_barty");
                break;
		}
	}
}
