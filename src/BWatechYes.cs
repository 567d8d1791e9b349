/*
 * Shows a Unity Ads rewarded video on click and settles the outcome in HandleShowResult. A
 * finished view closes the parent panel and restores the level through SetLife(100) and ResetTime.
 * A skipped or failed view also closes the panel, but instead sends Die to the object tagged
 * Player, as the decline button does.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class BWatechYes : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	private void OnClick () {
		ShowRewardedAd();
	}

	public void ShowRewardedAd()
	{
		Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleShowResult });
	}
	
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			Destroy(gameObject.transform.parent.gameObject);
			Level.theLevel.SetLife(100);
			Level.theLevel.ResetTime();
			
			break;
		case ShowResult.Skipped:
			Destroy(gameObject.transform.parent.gameObject);
			Debug.Log("The ad was skipped before reaching the end.");
			GameObject.FindGameObjectWithTag("Player").SendMessage("Die",SendMessageOptions.DontRequireReceiver);
			break;
		case ShowResult.Failed:
			Destroy(gameObject.transform.parent.gameObject);
			Debug.LogError("The ad failed to be shown.");
			GameObject.FindGameObjectWithTag("Player").SendMessage("Die",SendMessageOptions.DontRequireReceiver);
			break;
		}
	}
}
