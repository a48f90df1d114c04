/// <summary>
/// Currency type codes of the relic exchange items: 17 to 20 are the four relic currencies (EMoneyList.EML_SWHB1-4).
/// </summary>
public enum EDataItemType
{
	EDIT_SWHB1 = 17,
	EDIT_SWHB2 = 18,
	EDIT_SWHB3 = 19,
	EDIT_SWHB4 = 20
}
