// A small working replacement of NGUI's UISlider and UIPopupList, written for this project from the
// calls the game makes.
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue;

	// Kept within 0..1 and, with more than one step, on the nearest step; onChange runs on a change.
	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (numberOfSteps > 1)
			{
				// Step k is k * (1 / (steps - 1)), the same float a caller computing a step gets.
				float step = 1f / (numberOfSteps - 1);
				v = Mathf.Round(v / step) * step;
			}
			if (v == mValue)
				return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UIPopupList : MonoBehaviour
{
	// The list whose onChange is running.
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mSelected;

	public string value
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value)
				return;
			mSelected = value;
			UIPopupList previous = current;
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
			}
			finally
			{
				current = previous;
			}
		}
	}
}
