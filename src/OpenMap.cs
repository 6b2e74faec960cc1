/*
 * Keeps "coordinates,name" from SetData, and ShowMap plays the button sound and 0.2 s later passes
 * it to the root's Android "openMap" call; without SetData nothing is sent.
 */
using UnityEngine;

public class OpenMap: MonoBehaviour
{
	
	private string openMapParam;
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	public void SetData(string jwd, string name)
	{
		openMapParam = jwd + "," + name;
	}
	
	public void ShowMap()
	{
		SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.Button);
		Invoke("MapInvoking", 0.2f);
	}
	
	private void MapInvoking()
	{
		if (openMapParam != null && UIRootInit.rootInstance != null) {
			UIRootInit.rootInstance.CallAndroidFunction("openMap", openMapParam);
		}
	}
}
