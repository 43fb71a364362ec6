using UnityEngine;
using System.IO;

// Persists the records, and restores them from a saved byte layout.
public static class SaveLoad {
	public static void Save() {
		PlayerPrefs.Save();
	}

	// Layout (Int32 little-endian each): version, high score, wins, losses, draws, tutorial count,
	// AI game count, player colour, no-ads, double item.
	public static void Load(byte[] data) {
		using (BinaryReader br = new BinaryReader(new MemoryStream(data))) {
			br.ReadInt32();	// version
			Record.SetHighscore(br.ReadInt32());
			int w = br.ReadInt32();
			int l = br.ReadInt32();
			int d = br.ReadInt32();
			Record.SetWLD(w, l, d);
			Record.SetTutorialCount(br.ReadInt32());
			Record.SetAIGameCount(br.ReadInt32());
			Record.SetPlayerColor(br.ReadInt32());
			Record.SetNoAds(br.ReadInt32());
			Record.SetDoubleItem(br.ReadInt32());
		}
	}
}
