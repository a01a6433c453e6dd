/*
 * Shows a Unity Ads advertisement only if one is ready. It calls adCompleteDelegate whether the ad
 * finishes, is skipped or fails. If no ad is ready, nothing is shown and the delegate is not
 * called.
 */
using UnityEngine;

using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
	public delegate void AdCompleteDelegate();
	public AdCompleteDelegate adCompleteDelegate;

   	public void ShowAd()
    {
        if( Advertisement.IsReady() )
        {
        	Advertisement.debugLevel = Advertisement.DebugLevel.Debug;

        	ShowOptions options = new ShowOptions();
		    options.resultCallback = HandleShowResult;

            Advertisement.Show(null, options);
        }
    }

    void HandleShowResult (ShowResult result)
	{
	    switch (result)
	    {
	        case ShowResult.Finished:
	            Debug.Log ("Finished");

	            // The delegate must be assigned before ShowAd, because every branch invokes it
	            // without checking.
	            adCompleteDelegate();
	            break;
	        
	        case ShowResult.Skipped:
	            Debug.Log ("Skipped");

	            adCompleteDelegate();
	            break;
	        
	        case ShowResult.Failed:
	            Debug.Log ("Failed");

				adCompleteDelegate();
	            break;
	    }
	}
}
