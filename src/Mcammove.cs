using UnityEngine;

/// <summary>
/// Sits on the main camera and moves it between the scene's preset camera points.
/// </summary>
public class Mcammove : MonoBehaviour {
	public static Mcammove Self;
	public Transform[] points;

	Transform from, to;
	float time, passed;

	void Awake () {
		Self = this;
	}

	/// <summary>
	/// Moves the camera from point a to point b over t seconds, ending exactly on point b.
	/// </summary>
	public void MoveTran(int a, int b, float t)
	{
		from = points[a];
		to = points[b];
		time = t;
		passed = 0;
	}

	void Update () {
		if(passed < time)
		{
			passed += Time.deltaTime;
			transform.position = passed < time ? Vector3.Lerp(from.position, to.position, passed / time) : to.position;
		}
	}
}
