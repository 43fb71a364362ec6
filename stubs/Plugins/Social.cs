// Stands in for the sign-in and achievements service: sign-in answers not signed in, achievements are accepted.
using System;

namespace UnityEngine {
	public static class Social {
		public static LocalUser localUser = new LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Debug.Log("achievement " + achievementID + " " + progress);
			if (callback != null) callback(true);
		}

		public class LocalUser {
			public void Authenticate(Action<bool> callback) {
				Debug.Log("sign-in");
				if (callback != null) callback(false);
			}
		}
	}
}
