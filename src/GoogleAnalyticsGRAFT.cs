using UnityEngine;

public class GoogleAnalyticsGRAFT : MonoBehaviour
{
	
	//These variables set here to allow for instances to be created that do not conflict
	public GoogleAnalyticsV3 googleAnalytics;
	
	internal static GoogleAnalyticsGRAFT instance = null;
	
	void Start()
	{
	}
	
	void Awake()
	{	
		// Set on every Awake, so the last component to wake wins.
		instance = this;
	}
	
	
	void Update()
	{
		
		
	}
	

}
