// Stands in for the internet check plug-in: its status is what the host sets.
using UnityEngine;

public class InternetReachabilityVerifier : MonoBehaviour {
	public enum Status { Offline, NetVerified }

	public Status status = Status.NetVerified;
}
