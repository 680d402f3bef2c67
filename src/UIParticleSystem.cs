/*
 * Spawns a burst of UIParticle instances from a screen point. Play converts ScreenSpaceStartPoint
 * into Parent's local space, then calls Create 48 times. Create uses the last converted point, so
 * ScreenSpaceStartPoint and Parent must be set before Play.
 */
using UnityEngine;

public class UIParticleSystem : MonoBehaviour
{
	[SerializeField]
	private Object particlePrefab;
	public RectTransform parent;
	public RectTransform Parent {
		get{ return parent; }
		set{ this.parent = value; }
	}

	public Vector2 ScreenSpaceStartPoint { get; set; }

	Vector2 localStartPoint;

	int cuurentCount;

	private static readonly int ParticleCount = 48;

	public void Play ()
	{
		// The conversion uses Camera.main as the camera for the canvas.
		RectTransformUtility.ScreenPointToLocalPointInRectangle (Parent, ScreenSpaceStartPoint, Camera.main, out localStartPoint);
		for (cuurentCount = ParticleCount; cuurentCount-- > 0;) {
			Create ();
		}
	}

	public void Create ()
	{
		// The prefab must hold a UIParticle, or the component lookup below gives null.
		GameObject go = Instantiate (particlePrefab) as GameObject;
		var uiParticle = go.GetComponent<UIParticle> ();

		uiParticle.transform.SetParent (parent, true);

		uiParticle.Alpha = 1.0f;
		uiParticle.Scale = Random.Range (0.2f, 0.4f);
		uiParticle.Position (localStartPoint.x, localStartPoint.y);
		// The integer Range gives whole-degree angles from 0 to 358, and the speed is 200 to 1600.
		uiParticle.Velocity (Random.Range (0, 359), 100 * Random.Range (2f, 16f));
		// The integer Range gives a lifetime of 60 to 79 physics steps.
		uiParticle.LifeTimeFrame = Random.Range (60, 80);
	}
}
