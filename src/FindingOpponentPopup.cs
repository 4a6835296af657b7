/*
 * A lazily created, single shared popup that shows a title and a numeric counter, starting hidden
 * until Show is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class FindingOpponentPopup : MonoBehaviour
{
  private static FindingOpponentPopup m_Instance = null;

  public Text titleLabel;
	public Text counterLabel;

	public static FindingOpponentPopup instance
	{
		get
		{
      // The first access takes a popup already in the scene, or else instantiates the prefab from
      // Resources; either way it is hidden before being returned.
      if (m_Instance == null)
			{
        m_Instance = FindObjectOfType<FindingOpponentPopup>();
				if (m_Instance == null)
				{
          var obj = Instantiate(Resources.Load("UI/FindingOpponentPopup") as GameObject);
          m_Instance = obj.GetComponent<FindingOpponentPopup>();
        }

        if (m_Instance != null)
				{
          instance.Hide();
				}
			}

			return m_Instance;
		}
	}

	public static bool IsVisible()
	{
		// Calling this may create the popup, which then reports false because it starts hidden.
		if (instance != null && instance.gameObject.activeSelf)
		{
			return true;
		}
		return false;
	}

	public void Hide()
	{
    gameObject.SetActive(false);
	}

	public void Show(string text)
	{
		gameObject.SetActive(true);
		titleLabel.text = text;
		// The counter stays blank until SetCounter is called.
		counterLabel.text = string.Empty;
	}

	public void SetCounter(int counter)
	{
		counterLabel.text = counter.ToString();
	}
}
