/*
 * On Awake, replaces the content of the Text component with the localized string for the text
 * field.
 */
using UnityEngine;

public class LocalizeText : MonoBehaviour
{
	public string text;

	void Awake()
	{
		gameObject.GetComponent<UnityEngine.UI.Text>().text = Localizator.s(text);
	}
}
