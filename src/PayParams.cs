/// <summary>
/// Carries plain data for payment requests and game-event reports: PayParams is what Pay receives
/// and what reqOrder fills with an order ID and extension, and ExtraGameData is what SubmitGameData
/// receives. Neither type validates its values, so unset strings stay null and numbers zero.
/// </summary>
public class PayParams
{
    public string productId { set; get; }//商品Id

    public string productName { set; get; }//商品名称

    public string productDesc { set; get; }

    public float price { set; get; }//商品价格

    public int buyNum { set; get; }//商品的购买数量

    public int coinNum { set; get; }

    public string serverId { set; get; }//服务器Id

    public string serverName { set; get; }//服务器名字

    public string roleId { set; get; }//用户id 

    public string roleName { set; get; }// 用户名字

    public int roleLevel { set; get; }//用户等级

    public string vip { set; get; }//vip

    public string orderID { set; get; }//订单号


    public string notifyUrl { set; get; }//支付成功后的充值服务器
    public string extension { set; get; }//透传参数
	/// <summary>
	/// The only plain field in the class; every other member is an auto-property.
	/// </summary>
	public int RechargeType;
}

public class ExtraGameData
{
    /// <summary>
    /// The only constructor, so every instance names its event type up front; all other values
    /// start unset.
    /// </summary>
    public ExtraGameData(ExtraGameType type)
    {
        dataType = type;
    }

    /// <summary>
    /// 数据类型
    /// </summary>
    public ExtraGameType dataType { get; set; }
    /// <summary>
    /// 角色ID
    /// </summary>
    public string roleID { get; set; }
    /// <summary>
    /// 角色名称
    /// </summary>
    public string roleName { get; set; }
    /// <summary>
    /// 角色等级
    /// </summary>
    public string roleLevel { get; set; }
    /// <summary>
    /// 服务器ID
    /// </summary>
    public int serverID { get; set;}
    /// <summary>
    /// 服务器名称
    /// </summary>
    public string serverName { get; set;}
    /// <summary>
    ///  玩家拥有的虚拟币数量
    /// </summary>
    public int moneyNum { get; set; }
    /// <summary>
    /// 角色创建时间, 单位为秒
    /// </summary>
    public long creatTime { get; set;}
    /// <summary>
    /// 用于json字符串用在UserData中
    /// </summary>
    public string eventData { get; set; }

    #region SubmitExtraTestGameData

    /// <summary>
    /// 角色战斗力
    /// </summary>
    public int fight_value { set; get; }

    /// <summary>
    /// 角色任务ID
    /// </summary>
    public int task_id { set; get; }

    /// <summary>
    /// 角色任务名称
    /// </summary>
    public string task_name { set; get; }

    /// <summary>
    /// 角色称号ID
    /// </summary>
    public int honor_id { set; get; }

    /// <summary>
    /// 角色称号名称
    /// </summary>
    public string honor_name { set; get; }

    /// <summary>
    /// 角色vip
    /// </summary>
    public int vip{ set; get; }

    #endregion
}
