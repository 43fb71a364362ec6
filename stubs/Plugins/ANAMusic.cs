// Stands in for the Android music player plug-in: keeps what is loaded and playing, and logs play and pause.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class ANAMusic {
	static Dictionary<int, string> dicFile = new Dictionary<int, string>();
	static List<int> playing = new List<int>();
	static int nextID;

	// Loads at once and calls back with the new id.
	public static int load(string musicFile, bool usePersistentDataPath, bool loadAsynchronously, Action<int> loadedCallback, bool loadFullPath) {
		int id = nextID++;
		dicFile[id] = Path.GetFileName(musicFile);
		if (loadedCallback != null) loadedCallback(id);
		return id;
	}

	public static void setLooping(int id, bool looping) { }
	public static void setPlayInBackground(int id, bool playInBackground) { }
	public static void setVolume(int id, float volume, int rightVolume) { }

	public static bool isPlaying(int id) {
		return playing.Contains(id);
	}

	public static void play(int id, Action completionCallback) {
		if (!dicFile.ContainsKey(id)) return;
		if (!playing.Contains(id)) playing.Add(id);
		Debug.Log("music play " + dicFile[id]);
	}

	public static void pause(int id) {
		if (!playing.Remove(id)) return;
		Debug.Log("music pause " + dicFile[id]);
	}

	public static void release(int id) {
		playing.Remove(id);
		dicFile.Remove(id);
	}
}
