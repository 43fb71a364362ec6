using UnityEngine;

// The menu's single play button (Main.singlePlayButton).
public class PlayButton : MonoBehaviour {
}
