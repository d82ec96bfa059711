// Stand-in for NGUI, an asset-store UI package that no registry serves: only the widget members that src/ and the start call.
using UnityEngine;
using AnimationOrTween;

public class UILabel : Component
{
	public string text { get; set { field = value; Engine.Log($"{gameObject.name} text {value}"); } } = "";
}

public class UISprite : Component { }

public class UISlider : Component
{
	public float value;
}

public class TweenPosition : Component
{
	public void PlayForward ()
	{
		Engine.Log($"{gameObject.name} {Direction.Forward}");
	}

	public void PlayReverse ()
	{
		Engine.Log($"{gameObject.name} {Direction.Reverse}");
	}
}
