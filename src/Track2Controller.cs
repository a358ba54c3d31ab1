/*
 * Shows and sells the second test track in the same way as Track1Controller, using the testtrack2
 * flag and a default price of 50000 points. Buying deducts the price from highwayracer_record and
 * starts a cloud sync. Selecting the track stores test track number 1, opens the record/replay
 * dialog and hides the level objects and the test track parent.
 */
using UnityEngine;

public class Track2Controller : MonoBehaviour {

	public GameObject priceGO;
	public int price = 50000;
	public GameObject trackGO;
	public GameObject boughtGO;
	public GameObject buyTrackButton;
	public GameObject noMoneyMenu;
	public GameObject testTracksMenu;
	public GameObject recordReplayModal;
	public GameObject[] levels;
	public GameObject testTrackMainParent;
	private int record;
	
	
	void OnEnable () {
		
		if(PlayerPrefs.GetInt("testtrack2") > 0){
			boughtGO.SetActive(true);
			priceGO.SetActive(false);
			buyTrackButton.SetActive(false);
			trackGO.SetActive(true);
		}
		else{
			boughtGO.SetActive(false);
			priceGO.SetActive(true);
			buyTrackButton.SetActive(true);
			trackGO.SetActive(false);
		}
	}
	
	public void BuyTestTrack(){
		record = PlayerPrefs.GetInt("highwayracer_record");
		
		// With 60000 points the purchase leaves 10000. With 49999 it opens noMoneyMenu instead and
		// hides the test track menu.
		if(record >= price){
			PlayerPrefs.SetInt("testtrack2", 1);
			PlayerPrefs.SetInt("highwayracer_record", record - price);
			priceGO.SetActive(false);
			boughtGO.SetActive(true);
			trackGO.SetActive(true);
			buyTrackButton.SetActive(false);

            FlatOdometer.needUpdatePoints = true;

            // The purchase changes highwayracer_record and testtrack2, both part of the cloud
            // snapshot, so a sync starts right away.
            SynchronizationManager.obj.StartSyncronize();
        }
		else{
			noMoneyMenu.SetActive(true);
			testTracksMenu.SetActive(false);
		}
	}
	
	public void SelectTrack2(){
		PlayerPrefs.SetInt("testtracknumber", 1);
		recordReplayModal.SetActive(true);
		for(int i = 0; i< levels.Length; i++){
		levels[i].SetActive(false);
		}
		testTrackMainParent.SetActive(false);
	}
}
