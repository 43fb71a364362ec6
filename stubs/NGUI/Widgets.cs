// Stands in for NGUI's widgets, panel, button, event trigger and camera: they keep what the code sets.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	public int width = 100, height = 100, depth;

	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}

	public void MakePixelPerfect() { }
}

public class UISprite : UIWidget {
	public string spriteName;
	public float fillAmount = 1f;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UITexture : UIWidget {
	public Texture mainTexture;
	public Material material;
}

public class UIPanel : MonoBehaviour {
	public Vector4 baseClipRegion;
	public float alpha = 1f;
}

// The host runs onClick when it clicks the button; the button itself does nothing.
public class UIButton : MonoBehaviour {
	public string normalSprite, hoverSprite, pressedSprite, disabledSprite;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	// Clickable while its collider is enabled.
	public bool isEnabled {
		get { BoxCollider box = GetComponent<BoxCollider>(); return enabled && box != null && box.enabled; }
	}
}

// The host runs these lists with its press and click; the component does nothing.
public class UIEventTrigger : MonoBehaviour {
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

public static class UICamera {
	// Where the last press or release hit; the host sets it.
	public static RaycastHit lastHit;
}
