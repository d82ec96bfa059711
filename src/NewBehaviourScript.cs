/*
 * On start, adds frames 2620 to 3060 of the assigned clip as a new clip named 11, plays it, and
 * prints both lengths.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {
	public Animation ClipAnimation;

	void Start () {
		print(ClipAnimation.clip.length);
		ClipAnimation.AddClip(ClipAnimation.clip,"11",2620,3060);
		ClipAnimation.Play ("11");
		print(ClipAnimation["11"].clip.length);
	}
}
