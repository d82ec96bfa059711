// Stand-in for the Fisheye image effect of Unity's Standard Assets, a part of the renderer: it only logs the strengths that it is given.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Fisheye : Component
	{
		public float strengthX { get; set { field = value; Engine.Log($"fisheye strengthX {value}"); } }
		public float strengthY { get; set { field = value; Engine.Log($"fisheye strengthY {value}"); } }
	}
}
