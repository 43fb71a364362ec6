/*
 * Holds the InternetReachabilityVerifier found on the same object in Start, for network checks
 * elsewhere.
 */
using UnityEngine;

public class IRVManager : Singleton<IRVManager> {
	
	public InternetReachabilityVerifier irv;

	// Use this for initialization
	void Start () {
		 irv = GetComponent<InternetReachabilityVerifier>();
	}
}
