/*
 * Turns horizontal drags on a list into page turns. OnDragStart arms a drag, OnDrag adds up the x
 * deltas, and OnPress(false) ends it. A total beyond ±6 fires the optional callback from InitEvent
 * and then updates the page state of the screen that itemPosType selects. Packet-style screens
 * store 1 for up and 2 for down.
 */
using UnityEngine;

public class Item_DragPackage : MonoBehaviour
{
	public GoodsPosType itemPosType = GoodsPosType.OtherDefault;

	private _Event_PageChage EventPageChage;

	private float DragX;

	private bool IsDrag;

	/// <summary>
	/// Reset to true by each OnDragStart, and nothing here clears it, so every drag delta is
	/// counted.
	/// </summary>
	private bool canMove = true;

	public void InitEvent(_Event_PageChage _event1)
	{
		this.EventPageChage = _event1;
	}

	public void OnDragStart()
	{
		this.IsDrag = true;
		this.canMove = true;
	}

	public void OnDrag(Vector2 detail)
	{
		if (this.canMove)
		{
			this.DragX += detail.x;
		}
	}

	/// <summary>
	/// Only a release that follows OnDragStart is handled. The threshold is strict: totals of 4+3=7
	/// page up, −7 pages down, and exactly 6 or −6 does nothing. DragX is cleared afterwards so the
	/// next drag starts from zero.
	/// </summary>
	private void OnPress(bool isPressed)
	{
		if (!isPressed && this.IsDrag)
		{
			this.IsDrag = false;
			if (this.DragX > 6f)
			{
				this.PageChange(true);
			}
			if (this.DragX < -6f)
			{
				this.PageChange(false);
			}
			this.DragX = 0f;
		}
	}

	/// <summary>
	/// The callback runs first, then the type-specific update. Types not listed only get the
	/// callback.
	/// </summary>
	private void PageChange(bool bPageUp)
	{
		if (this.EventPageChage != null)
		{
			this.EventPageChage(bPageUp);
		}
		switch (this.itemPosType)
		{
		case GoodsPosType.Packet:
		case GoodsPosType.Packet_Decompose:
		case GoodsPosType.Packet_Depot:
		case GoodsPosType.Auction:
		case GoodsPosType.DrawingCompose:
			UI_Package.PageType = ((!bPageUp) ? 2 : 1);
			break;
		case GoodsPosType.ChatShow:
			UIChat.UpdateGoodsPage(bPageUp);
			break;
		case GoodsPosType.Decompose:
			UIDecompose.changePage(bPageUp);
			break;
		case GoodsPosType.ThousandTower:
			UISaoDangThousand.PageType = ((!bPageUp) ? 2 : 1);
			break;
		case GoodsPosType.Depot:
			UIDepot.changePage(bPageUp);
			break;
		case GoodsPosType.UIGenieUpDecompose:
			UIGenieDecompose.pageType = ((!bPageUp) ? 2 : 1);
			break;
		}
	}
}
