// Stand-in for the NGUI interface kit: only the widget members the scripts use. NGUI's own
// OnClick is delivered by the host (see example/).
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
}

public class UISlider : MonoBehaviour
{
	public float sliderValue = 1;
}

public class UIButtonSound : MonoBehaviour
{
	public float volume = 1;
}
