/*
 * Lays out a button's label, and optionally an icon and a value, whenever SetText is called.
 * Positions come from the button's current rect width, 90% of it usable with a 5% left margin.
 * With no icon or no value, the label alone is centred. Otherwise, in horizontal layout, label,
 * icon and value sit in one row, centred as a block. In vertical layout, the label sits above the
 * middle, with an icon-plus-value row below it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonWithIcon : MonoBehaviour
{
	public bool isVerticalLayout;
	public int paddingBeforeIcon = 15;
	public int paddingAfterIcon = 5;

	public Text label;
	public Text value;
	public Image icon;

	bool isInited;
	Vector2 labelPos;

	public void SetText(string label, Color valueColor, Sprite icon = null, string value = null)
	{
		if (!isInited)
		{
			// Cached once, before any layout change, because the horizontal branch overwrites the
			// label's position and the centred and vertical modes restore from this copy.
			labelPos = this.label.GetComponent<RectTransform>().anchoredPosition;
			isInited = true;
		}

		this.label.text = label;

		// For a 200-wide button, buttonWidth is 180 and buttonPosX is 10, so content spans x 10 to
		// 190.
		var buttonWidth = GetComponent<RectTransform>().rect.width * 0.9f;
		var buttonPosX = GetComponent<RectTransform>().rect.width * 0.05f;
		var buttonHeight = GetComponent<RectTransform>().rect.height;

		this.label.GetComponent<RectTransform>().sizeDelta = new Vector2(buttonWidth, buttonHeight);

		// A missing icon or a missing value hides both and leaves a centred label.
		if (icon == null || value == null)
		{
			this.label.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
			this.label.GetComponent<RectTransform>().anchoredPosition = labelPos;

			this.label.alignment = TextAnchor.MiddleCenter;

			this.value.gameObject.SetActive(false);
			this.icon.gameObject.SetActive(false);

			// The label-only case widens the label to 95% of the button, covering the left margin
			// as well.
			this.label.GetComponent<RectTransform>().sizeDelta = new Vector2(buttonWidth + buttonPosX, buttonHeight);
		}
		else
		{
			// The icon's width is read from its existing rect; icon size is never changed here.
			float iconWidth = this.icon.GetComponent<RectTransform>().rect.width;

			this.value.gameObject.SetActive(true);
			this.icon.gameObject.SetActive(true);

			this.value.color = valueColor;
			this.value.text = value;
			this.icon.sprite = icon;

			if (!isVerticalLayout)
			{
				// Worked example with button 200, icon 20, value preferredWidth 30, paddings 15
				// and 5: rightWidth is 55.
				float rightWidth = iconWidth + paddingAfterIcon + this.value.preferredWidth;
				float labelWidth = this.label.preferredWidth;
				// The label is clamped so that label, gap and right-hand group fit in buttonWidth.
				// In the example the limit is 180-55-15=110, so a 60-wide label is kept.
				if (labelWidth > buttonWidth - rightWidth - paddingBeforeIcon)
				{
					labelWidth = buttonWidth - rightWidth - paddingBeforeIcon;
				}

				this.label.GetComponent<RectTransform>().sizeDelta = new Vector2(labelWidth, buttonHeight);

				// In the example totalWidth is 60+55+15+5=135, and the block starts at
				// (180-135)/2+10=32.5.
				float totalWidth = labelWidth + rightWidth + paddingBeforeIcon + paddingAfterIcon;

				// LABEL

				this.label.alignment = TextAnchor.MiddleRight;

				// A left pivot and left-middle anchors make every x below an offset from the
				// parent's left edge.
				this.label.GetComponent<RectTransform>().pivot = new Vector2(0f, 0.5f);
				this.label.GetComponent<RectTransform>().anchorMin = new Vector2(0f, 0.5f);
				this.label.GetComponent<RectTransform>().anchorMax = new Vector2(0f, 0.5f);
				this.label.GetComponent<RectTransform>().anchoredPosition = new Vector2((buttonWidth - totalWidth) / 2f + buttonPosX, labelPos.y);

				// ICON

				this.icon.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);
				this.icon.GetComponent<RectTransform>().anchorMin = new Vector2(0f, 0.5f);
				this.icon.GetComponent<RectTransform>().anchorMax = new Vector2(0f, 0.5f);

				// The icon follows the label plus paddingBeforeIcon; in the example it sits at
				// 32.5+60+15=107.5.
				this.icon.GetComponent<RectTransform>().anchoredPosition =
					new Vector2((buttonWidth - totalWidth) / 2f + labelWidth + paddingBeforeIcon + buttonPosX, this.icon.GetComponent<RectTransform>().anchoredPosition.y);

				// VALUE

				this.value.alignment = TextAnchor.MiddleLeft;

				this.value.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);
				this.value.GetComponent<RectTransform>().anchorMin = new Vector2(0f, 0.5f);
				this.value.GetComponent<RectTransform>().anchorMax = new Vector2(0f, 0.5f);
				// The value follows the icon plus paddingAfterIcon; in the example it sits at
				// 107.5+20+5=132.5.
				this.value.GetComponent<RectTransform>().anchoredPosition =
					new Vector2((buttonWidth - totalWidth) / 2f + labelWidth + paddingBeforeIcon + iconWidth + paddingAfterIcon + buttonPosX,
						this.value.GetComponent<RectTransform>().anchoredPosition.y);
			}
			else
			{
				// LABEL

				this.label.GetComponent<RectTransform>().anchoredPosition = labelPos;

				this.label.alignment = TextAnchor.MiddleCenter;

				// The label is reset to centred and 95% wide before preferredHeight is read, so
				// the height is measured at that width.
				this.label.GetComponent<RectTransform>().sizeDelta = new Vector2(buttonWidth + buttonPosX, buttonHeight);
				float labelHeight = this.label.preferredHeight;

				this.label.alignment = TextAnchor.LowerCenter;

				// A bottom pivot at the vertical centre puts the label's lower edge on the
				// button's middle line, so the label grows upward.
				this.label.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0f);
				this.label.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
				this.label.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
				this.label.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0);

				// ICON + VALUE

				float totalWidth = paddingAfterIcon + iconWidth + this.value.preferredWidth;
				float iconHeight = this.icon.GetComponent<RectTransform>().rect.height;
				// A top-left pivot at y 0 hangs the icon just below the middle line.
				this.icon.GetComponent<RectTransform>().pivot = new Vector2(0, 1);
				this.icon.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.5f);
				this.icon.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0.5f);
				this.icon.GetComponent<RectTransform>().anchoredPosition = new Vector2((buttonWidth - totalWidth) / 2f + buttonPosX, 0);

				this.value.alignment = TextAnchor.MiddleLeft;
				this.value.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);
				this.value.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.5f);
				this.value.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0.5f);
				// The value's y of -iconHeight/2, with a middle pivot, lines its centre up with
				// the icon's centre.
				this.value.GetComponent<RectTransform>().anchoredPosition =
					new Vector2((buttonWidth - totalWidth) / 2f + iconWidth + paddingAfterIcon + buttonPosX, -iconHeight / 2f);
			}
		}
	}
}
