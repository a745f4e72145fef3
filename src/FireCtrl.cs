/*
 * Moves the object by spd each frame and bounces it inside a box that reaches 1.5 local units
 * either side of zero on each axis.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;

public class FireCtrl : MonoBehaviour
{
	public Vector2 spd = new Vector2(1, 0.5f);

	private float width = 1.5f;
	private float height = 1.5f;

	private void Start()
	{
		this.UpdateAsObservable()
			.Where(x => gameObject.activeSelf)
			.Subscribe(x =>
			{
				transform.localPosition += (Vector3)spd * Time.deltaTime;
				// The sign check flips a component only while it is moving outward. For example,
				// at x 1.6 with spd.x 1 the speed flips once, and the next frame, still past the
				// edge, does not flip it back.
				if (transform.localPosition.x < -width && spd.x < 0)
				{
					spd.x *= -1;
				}
				else if (width < transform.localPosition.x && 0 < spd.x)
				{
					spd.x *= -1;
				}

				if (transform.localPosition.y < -height && spd.y < 0)
				{
					spd.y *= -1;
				}
				else if (height < transform.localPosition.y && 0 < spd.y)
				{
					spd.y *= -1;
				}
			});
	}
}
