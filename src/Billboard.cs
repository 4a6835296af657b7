using UnityEngine;

// A simple script to make the object face the camera at all times
public class Billboard : MonoBehaviour
{
	Camera m_Camera;

	private void Update()
	{
		if (m_Camera == null)
		{
			m_Camera = FindObjectOfType<Camera>();
		}
		else
		{
			// Looking away from the camera's forward faces the camera plane, not its position.
			transform.LookAt(transform.position - m_Camera.transform.forward, m_Camera.transform.up);
		}
	}
}
