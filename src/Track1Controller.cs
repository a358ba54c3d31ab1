/*
 * Shows and sells the first test track. OnEnable shows either the price and buy button or the
 * bought marker, based on the testtrack1 flag. BuyTestTrack pays for the track from
 * highwayracer_record points and starts a cloud sync. SelectTrack1 marks the track as the chosen
 * test track and opens the record/replay dialog.
 */
using UnityEngine;

public class Track1Controller : MonoBehaviour {

	public GameObject priceGO;
	public int price = 10000;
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
		
		if(PlayerPrefs.GetInt("testtrack1") > 0){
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
		
		// An equal balance is enough: 10000 points leaves 0 after the purchase, and 12000 leaves
		// 2000.
		if(record >= price){
			PlayerPrefs.SetInt("testtrack1", 1);
			PlayerPrefs.SetInt("highwayracer_record", record - price);
			priceGO.SetActive(false);
			boughtGO.SetActive(true);
			trackGO.SetActive(true);
			buyTrackButton.SetActive(false);

            FlatOdometer.needUpdatePoints = true;

            // Both changed keys are part of the cloud snapshot, so a sync starts right away.
            SynchronizationManager.obj.StartSyncronize();
		}
		else{
			noMoneyMenu.SetActive(true);
			testTracksMenu.SetActive(false);
		}
	}
	
	public void SelectTrack1(){
		// Test track number 0 stands for this track; Track2Controller uses 1.
		PlayerPrefs.SetInt("testtracknumber", 0);
		recordReplayModal.SetActive(true);
		for(int i = 0; i< levels.Length; i++){
		levels[i].SetActive(false);
		}
		testTrackMainParent.SetActive(false);
	}
}
