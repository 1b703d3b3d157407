/*
 * Downloads a URL in a coroutine, publishing progress each frame through SoltaRa as a 0–100
 * integer, then hands the finished WWW to ConstantsEvent.downloadComplete.
 */
using UnityEngine;
using System.Collections;

public class DownloadManager : MonoBehaviour 
{

	public void startDownload(string url) 
	{ 
		base.StartCoroutine(this.download(url));
	}
	
	public IEnumerator download(string url)
	{
		var download = new WWW(url);
		SoltaRa.instance.setInt (CLOUD.INT_PERCENT_DOWNLOAD, 0);
		
		while(!download.isDone)
		{
			// For example, progress 0.456 becomes 45.
			SoltaRa.instance.setInt (CLOUD.INT_PERCENT_DOWNLOAD, Mathf.Clamp ((int) (download.progress * 100), 0, 100));
			
			yield return null;
		}
		
		SoltaRa.instance.setInt (CLOUD.INT_PERCENT_DOWNLOAD, 100);
		
		ConstantsEvent.downloadComplete (download);
	}
}
