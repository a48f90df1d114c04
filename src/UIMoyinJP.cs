/*
 * Shows or hides its GameObject. Init only sets a one-time flag, and _OnClick has no body.
 */
using UnityEngine;

public class UIMoyinJP : MonoBehaviour
{
	private bool bInit;

	public void Show()
	{
		this.Init();
		base.gameObject.SetActive(true);
	}

	public void Hide()
	{
		this.Init();
		base.gameObject.SetActive(false);
	}

	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
	}

	public void _OnClick(string btnName)
	{
	}
}
