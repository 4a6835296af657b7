using UnityEngine;

/// <summary>
/// Base for screens shown or hidden by toggling their GameObject. Enabling calls OnAppears and
/// disabling calls OnDissappears.
/// </summary>
public abstract class IScreenController : MonoBehaviour
{
	public virtual void Show()
	{
		this.gameObject.SetActive(true);
	}

	public virtual void Hide()
	{
		this.gameObject.SetActive(false);
	}

	void OnEnable()
	{
		OnAppears();
	}

	void OnDisable()
	{
		OnDissappears();
	}

	public abstract void OnAppears();
	public abstract void OnDissappears();
}
