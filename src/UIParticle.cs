/*
 * A single UI particle that moves by Rigidbody2D velocity and fades out over a fixed number of
 * physics steps before destroying itself. The spawner sets its alpha, scale, position, velocity
 * and lifetime once, and FixedUpdate handles the rest.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(Rigidbody2D))]
[RequireComponent (typeof(RawImage))]
public class UIParticle : MonoBehaviour
{
	public static readonly Vector3 NormalVector = new Vector3 (1, 1, 1);

	private Rigidbody2D _rigidbody;
	private RawImage rawImage;

	public Rigidbody2D Rigidbody2D {
		// Fetched on first access and then cached.
		get { return _rigidbody ?? (_rigidbody = GetComponent<Rigidbody2D> ()); }
	}

	public RawImage Rawimage {
		get { return rawImage ?? (rawImage = GetComponent<RawImage> ()); }
	}

	public int LifeTimeFrame{ get; set; }

	public void Position (float x, float y)
	{
		Vector3 pos = transform.localPosition;
		pos.x = x;
		pos.y = y;
		transform.localPosition = pos;
	}

	public float Alpha {
		get { return Rawimage.color.a; }
		set {
			Color tempColor = Rawimage.color;
			tempColor.a = value;
			Rawimage.color = tempColor;
		}
	}

	public float Scale {
		// Sets a uniform scale; 0.3 gives (0.3, 0.3, 0.3).
		set { transform.localScale = value * NormalVector; }
	}

	public void Velocity (float angleDegree, float speed)
	{
		// A 90 degree angle gives velocity (0, speed), straight up.
		float angle = Mathf.Deg2Rad * angleDegree;
		//Float_Radian = π ÷ 180 × Float_Degree

		float velocityX = speed * Mathf.Cos (angle);
		float velocityY = speed * Mathf.Sin (angle);

		Rigidbody2D.velocity = new Vector2 (velocityX, velocityY);
	}

	private void MultiScale (float value)
	{
		transform.localScale *= value;
	}

	private void MultiVerocity (float value)
	{
		Rigidbody2D.velocity *= value;
	}

	void FixedUpdate ()
	{
		// The check happens before the decrement. A lifetime of 60 gives 61 fading steps, and the
		// object is destroyed on the step that sees -1.
		if (LifeTimeFrame-- < 0) {
			LifeTimeFrame = 0;
			Destroy (this.gameObject);
		} else {
			// The fade is geometric: after 60 steps alpha is about 0.98^60 ≈ 0.30.
			Alpha *= 0.98f;
		}
	}
}
