/*
 * Destroys its own game object lifetime seconds after Start runs.
 */
using UnityEngine;

public class FxObjCtrl : MonoBehaviour
{
	public float lifetime = 1f;

	private void Start()
	{
		Destroy(gameObject, lifetime);
	}
}
