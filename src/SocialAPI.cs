using UnityEngine;

// Sign-in and achievements; one lives across scenes and holds the loading overlay.
public class SocialAPI : MonoBehaviour {
	public static SocialAPI _myObject;

	public GameObject loading;	// the loading overlay (Loading)

	void Awake() {
		_myObject = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Init() {
		Social.localUser.Authenticate((bool success) => {
			Debug.Log("Social login " + (success ? "succeeded" : "failed"));
		});
	}

	public static void SendAchievementComplete(string id) {
		Social.ReportProgress(id, 100.0, (bool success) => {
			Debug.Log("Achievement " + id + (success ? " reported" : " not reported"));
		});
	}
}
