/*
 * Keeps one camera trailing a target at offset (0, 11, -10), building it from the PlayerCamera
 * prefab if the scene has none.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour
{
	private Transform target = null;
	public float smoothing = 5f;
	
	Vector3 offset = new Vector3 (0, 11, -10);

	private static FollowCamera instance = null;
	public static FollowCamera CreateInstance()
	{
		GameObject o = Instantiate(Resources.Load("PlayerCamera")) as GameObject;
		return o.GetComponent<FollowCamera>();
	}
	
	public static FollowCamera GetInstance()
	{
		if (instance == null)
		{
			instance = FindObjectOfType<FollowCamera>();
		}
		
		if (instance == null)
		{
			instance = CreateInstance();
		}
		
		return instance;
	}

	public void SetTarget(Transform transform)
	{
		target = transform;
	}
	
	void FixedUpdate ()
	{
		if (target != null)
		{
			Vector3 targetCamPos = target.position + offset;
			// Inside FixedUpdate, deltaTime is the fixed step, so with smoothing 5 and a 0.02 s
			// step the camera closes 10% of the remaining gap each step.
			transform.position = Vector3.Lerp (transform.position, targetCamPos, smoothing * Time.deltaTime);
		}
	}
}
