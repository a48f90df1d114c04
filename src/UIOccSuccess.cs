/*
 * Shows a success popup whose content is stored in static fields by ShowSuccessInfo before the
 * window opens. Show binds the child widgets once, may play a sound, and fills the labels and the
 * model. A model ID of zero shows a clone of the main player instead of a model loaded by ID. On
 * Hide, a set IsSkillUp flag opens the skill awake-up window with the next skill ID, and the flag
 * is then cleared.
 */
using System;
using UnityEngine;

public class UIOccSuccess : UIWindow
{
	private static string LabType = string.Empty;

	private static int ModelID = 0;

	private static float ModelY = 0;

	private static float ModelS = 0;

	private UILabel labType;

	private UILabel labDes;

	private Item_UIModelShow models;

	private static string LabDes = string.Empty;

	private bool bInit;

	private static float rotateY;

	public static bool IsSkillUp = false;

	public static bool IsAwake = false;

	private Player pMainModel;

	public UIOccSuccess()
		: base()
	{
	}

	/// <summary>
	/// Only stores the values; the window reads them on its next Show, so call this before opening
	/// it.
	/// </summary>
	public static void ShowSuccessInfo(string typeString, int modelID, float modelY, float modelS, string DesString, float rotY)
	{
		LabType = typeString;
		ModelID = modelID;
		ModelY = modelY;
		ModelS = modelS;
		rotateY = rotY;
		LabDes = DesString;
	}

	private void Init()
	{
		// Makes the child lookups run once per instance; Show calls this before ShowInfo uses the
		// widgets.
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.labType = base.transform.FindChild("LabType").GetComponent<UILabel>();
		this.labDes = base.transform.FindChild("LabDes").GetComponent<UILabel>();
		this.models = base.transform.FindChild("ModelPos/MPos").GetComponent<Item_UIModelShow>();
	}

	public override void Show()
	{
		this.Init();
		if (UIOccSuccess.IsAwake)
		{
			// Cleared here so the sound plays only on the first Show after IsAwake is set.
			UIOccSuccess.IsAwake = false;
			UnitySingleton<SoundManager>.Instance.PlaySound(2023, false);
		}
		this.ShowInfo();
		base.Show();
	}

	private void ShowInfo()
	{
		this.labType.text = UIOccSuccess.LabType;
		// A null or empty description hides the label rather than showing blank text.
		if (string.IsNullOrEmpty(UIOccSuccess.LabDes))
		{
			this.labDes.gameObject.SetActive(false);
		}
		else
		{
			this.labDes.gameObject.SetActive(true);
			this.labDes.text = UIOccSuccess.LabDes;
		}
		if (UIOccSuccess.ModelID == 0)
		{
			this.ShowMainModel();
		}
		else
		{
			// Removes any earlier player clone so it does not stay beside the model shown by ID.
			this.ClearModel();
			this.models.ShowModel(UIOccSuccess.ModelID, UIOccSuccess.ModelY, UIOccSuccess.ModelS, 0f, 8, UIOccSuccess.rotateY, false);
		}
	}

	private void ShowMainModel()
	{
		this.ClearModel();
		Global.MainCreateType = CreateType.NormalUse;
		this.pMainModel = UnitySingleton<PlayerManager>.Instance.CreateMainPlayerClone(777u, RoleState.STATE_PEACE, false, ModelSpecialType.Type_UIRole);
		this.OnModelCraeteEnd();
	}

	private void ClearModel()
	{
		if (this.pMainModel != null)
		{
			UnityEngine.Object.DestroyObject(this.pMainModel.gameObject);
			this.pMainModel = null;
		}
	}

	private void OnModelCraeteEnd()
	{
		// Puts the clone under the model anchor, resets its local position and the anchor's
		// rotation, and scales it by 1.8.
		this.pMainModel.transform.parent = this.models.transform;
		this.pMainModel.gameObject.SetActive(true);
		this.pMainModel.name = "UI_001";
		this.pMainModel.transform.localScale = Vector3.one * 1.8f;
		this.pMainModel.transform.localPosition = Vector3.zero;
		this.models.transform.localRotation = Quaternion.identity;
		SZUIRenderQueueToWidget sZUIRenderQueueToWidget = this.pMainModel.gameObject.AddComponent<SZUIRenderQueueToWidget>();
		sZUIRenderQueueToWidget.renderoffset = 1;
		sZUIRenderQueueToWidget.CHangeWIthNew();
	}

	public override void Hide()
	{
		if (UIOccSuccess.IsSkillUp)
		{
			OccstageupStageInfo awakeStepInfo = UnitySingleton<DataManager>.Instance.GetAwakeStepInfo(1);
			// With no step info this returns before base.Hide, so the window stays open and
			// IsSkillUp stays set.
			if (awakeStepInfo == null)
			{
				return;
			}
			OccstageupStageSkill mySkill = awakeStepInfo.GetMySkill();
			UISkillAwakeUp.skillID = mySkill.AfterID;
			UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UISkillAwakeUp);
		}
		// Cleared on every Hide that gets this far, so the follow-up window opens only once.
		UIOccSuccess.IsSkillUp = false;
		base.Hide();
	}
}
