using UnityEngine;

/// <summary>
/// Shows a message in two UILabels. setText shows it for 10 seconds and ignores new text while one
/// is visible; setPersistentText shows text with no timeout.
/// </summary>
public class PlayerInfosHud : MonoBehaviour {

	public UILabel lblTitle;
	public UILabel lblDescription;
	bool isVisible;
	
	// Use this for initialization
	void Start () {
	
		this.setEnable(false);
	}
	
	public void setEnable(bool status)
	{
		if(lblTitle != null)
		{
			lblTitle.enabled = status;
		}
		if(lblDescription != null)
		{
			lblDescription.enabled = status;
		}
	}
	
	public void disableAll()
	{
		setEnable(false);
		isVisible = false;
	}
	
	public void setText(string text)
	{
		// While a message is showing, new setText calls are dropped rather than queued.
		if(!isVisible)
		{
			lblDescription.text = text;
			setEnable(true);
			isVisible = true;
			Invoke("disableAll", 10);
		}
	}
	
	public void setPersistentText(string text)
	{
		lblDescription.text = text;
		setEnable(true);
		isVisible = true;
	}
}
