// Stands in for the Android sound effect plug-in: keeps the loaded sounds and logs each one played.
using System.Collections.Generic;
using UnityEngine;

public class AudioCenter : MonoBehaviour {
	static Dictionary<int, string> dicSound = new Dictionary<int, string>();
	static int nextID;

	public static int loadSound(string soundName) {
		int id = nextID++;
		dicSound[id] = soundName;
		return id;
	}

	public static void playSound(int id) {
		if (dicSound.ContainsKey(id)) Debug.Log("sound " + dicSound[id]);
	}

	public static void unloadSound(int id) {
		dicSound.Remove(id);
	}
}
