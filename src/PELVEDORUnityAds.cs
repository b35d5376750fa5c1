/*
 * Offers a rewarded video. Awake initializes the ads service where supported and hides the offer
 * button. A coroutine polls until an ad is ready, then shows the button. TestVideoAd hides the
 * button again and plays the ad.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class PELVEDORUnityAds : MonoBehaviour {
	bool _campaignsAvailable = false;
	public GameObject TastoOfferta;
	
	public bool CheckAd;
	int used;
	bool freecoin;

	void Awake()
	{
		CheckAd = false;
		_campaignsAvailable = false;
		
		if (Advertisement.isSupported) { // If runtime platform is supported...
			Advertisement.allowPrecache = true;
			Advertisement.Initialize ("YOUR_GAME_ID",false); 
			CheckAd = true;
		}
		else {
			Debug.Log("piattaforma non supportata");
		}
		
		TastoOfferta.SetActive(false);
		
	}
	// Use this for initialization
	void Start () {
		if(CheckAd) CaricaAd();
	}
	
	public void CaricaAd() {
		StartCoroutine(ADpronta());
	}
	
	IEnumerator ADpronta()
	{
		while (!_campaignsAvailable)
		{
			// Yields once per frame until isReady returns true, so it waits indefinitely if no ad
			// becomes ready.
			_campaignsAvailable = Advertisement.isReady();
			yield return null; // wait until a frame has been drawn
		}
		
		_campaignsAvailable = true; 
		
		Attiva();
	}
	
	public void Attiva() {
		TastoOfferta.SetActive(true);
	}
	
	public void TestVideoAd() {
		TastoOfferta.SetActive(false);
		used = 0;
		_campaignsAvailable = false;
		
		ShowOptions options = new ShowOptions ();
		options.pause = true;
		// Only a Finished result pays out: 20 to 199 coins, added to GameController's total and
		// saved under Monete. Other results give nothing.
		options.resultCallback = result => {
			
			if(result.ToString() == "Finished" ){
				int coin = UnityEngine.Random.Range(20,200);
				GameController.Instance.Monete += coin;
				PlayerPrefs.SetInt("Monete",GameController.Instance.Monete);
				EtceteraAndroid.showToast("Win : " + coin + " Coins",true);
			}
			
		};
		
		Advertisement.Show (null, options);
	}
	
}
