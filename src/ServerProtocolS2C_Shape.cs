/*
 * Declares most of the per-shape messages the client receives: position and direction updates,
 * speed, deaths, revival, restoration, property changes, item use, model swaps and script
 * variables. Most derive from MSGS2C_BASEMSG with a MSGPARAM id or a literal id. The
 * property-point pair goes through MSGS2C_PROPERTY with an EMMSGPOINTCMD subtype, and the skill
 * death goes through MSGS2C_SKILL. Variable payloads arrive as a byte or struct array sized by a
 * companion num field. Two classes decode their bytes only when a property is read.
 */
using System;
using System.Xml.Serialization;
using System.Net.Sockets;

/// <summary>
/// Sent as the SubMSG2C_MISC_MAIDIAN subtype of MSGS2C_MISC. szEvent starts as an empty string
/// rather than null.
/// </summary>
public class MSGS2C_MISC_MAIDIAN : MSGS2C_MISC
{
    [Member(0, 64)]
    public string szEvent;

    public MSGS2C_MISC_MAIDIAN() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_MAIDIAN)
    {
        szEvent = string.Empty;
    }
}

public class MSGS2C_SETSPEED : MSGS2C_BASEMSG
{
	[Member(0)]
	public int nTragType;

	[Member(1)]
	public UInt32 nTragetID;

	[Member(2)]
	public float fSpeed;

	public MSGS2C_SETSPEED() : base(MSGPARAM.BASEMSG_SETSPEED)
	{
		nTragType = 0;
		nTragetID = 0;
		fSpeed = 0;
	}

};


//RECV,ADDSHAPEINDEXARROUND
public class MSGS2C_ADDSHAPEINDEXARROUND: MSGS2C_BASEMSG
{
	/// <summary>
	/// num is tagged with the name data and comes first, before the type byte. data itself is
	/// tagged 3, after type at 1.
	/// </summary>
	[Member(0, "data")] 
	public UInt32 num;

	[Member(1)]
	public SByte type;

	[Member(3)]
	public AroundRole[] data;


	public MSGS2C_ADDSHAPEINDEXARROUND() : base(MSGPARAM.BASEMSG_ADD_SHAPE_AROUND)
	{
		num = 0 ;
		type =0 ;
	}

};


/// <summary>
/// predefined struct
/// </summary>
public class AroundRole
{
	[Member(0)]
	public UInt32 type;

	[Member(1)]
	public UInt32 id;

	public AroundRole()
	{
		
	}

    /// <summary>
    /// Two entries are equal when both type and id match; for example {type 1, id 7} equals another
    /// {1, 7} instance. The argument is cast straight to AroundRole, so it must be one.
    /// </summary>
    public override bool Equals(object st)
    {
        if (type == ((AroundRole)st).type && id == ((AroundRole)st).id)
        {
            return true;
        }

        return false;
    }
};



//RECV,MOVESTEP
public class MSGS2C_MOVESTEP : MSGS2C_BASEMSG
{
    [Member(0)]
    public int nTargetID;

    [Member(1)]
    public int nTargType;

    [Member(2)]
    public float fStartX;

    [Member(3)]
    public float fStartZ;

    [Member(4)]
    public float fDestX;

    [Member(5)]
    public float fDestZ;

    [Member(6)]
    public Byte cValidate;

    [Member(7)]
    public Byte cAction;

    [Member(8)]
    public uint unTime;

    public MSGS2C_MOVESTEP() : base(MSGPARAM.BASEMSG_ROLEMOVEOTHER)
    {
        nTargetID = 0;
        nTargType = 0;
        fStartX = 0;
        fStartZ = 0;
        fDestX = 0;
        fDestZ = 0;
        cValidate = 0;
        cAction = 0;
        unTime = 0;
    }
};

public class MSGS2C_SYSTEM_POWER : MSGS2C_BASEMSG
{
    [Member(0)]
    public int totempwr;

    [Member(1)]
    public int suitpwr;

    [Member(2)]
    public int plshpwr;

    public MSGS2C_SYSTEM_POWER() : base(MSGPARAM.BASEMSG_SYSTEM_POWER)
    {
        totempwr = 0;
        suitpwr = 0;
        plshpwr = 0;
    }
}


//SETPOS
public class MSGS2C_SETPOS : MSGS2C_BASEMSG
{
	[Member(0)]
	public int nTargType;

	[Member(1)]
	public int nTargetID;

	[Member(2)]
    public float nPosX;

	[Member(3)]
    public float nPosZ;

	[Member(4)]
	public int nUseGoods;

	/// <summary>
	/// Positions are floats despite the n prefix on nPosX and nPosZ.
	/// </summary>
	public MSGS2C_SETPOS() : base(MSGPARAM.BASEMSG_FASTMOVE)
	{
		nTargType = 0;
		nTargetID = 0;
		nPosX = 0.0f;
		nPosZ = 0.0f;
		nUseGoods = 0;
	}
};


//FORCEMOVE
public class MSGS2C_FORCEMOVE : MSGS2C_BASEMSG
{
	[Member(0)]
	public int nTargType;

	[Member(1)]
	public int nTargetID;

	/// <summary>
	/// Unlike the other move messages here, this one names its plane coordinates X and Y rather
	/// than X and Z.
	/// </summary>
	[Member(2)]
	public float fStartX;

	[Member(3)]
	public float fStartY;

	[Member(4)]
	public float fDestX;

	[Member(5)]
	public float fDestY;

	[Member(6)]
	public uint unTime;

	[Member(7)]
	public Byte moveIM;

	public MSGS2C_FORCEMOVE() : base(MSGPARAM.BASEMSG_FORCEMOVE)
	{
		nTargType = 0;
		nTargetID = 0;
		fStartX = 0;
		fStartY = 0;
		fDestX = 0;
		fDestY = 0;
		unTime = 0;
		moveIM = 0;
	}

};


//CHANGEDIR
public class MSGS2C_CHANGEDIR : MSGS2C_BASEMSG
{
	[Member(0)]
	public int nTargType;

	[Member(1)]
	public int nTargetID;

	[Member(2)]
	public float nDir;

	public MSGS2C_CHANGEDIR() : base(MSGPARAM.BASEMSG_CHANGE_DIR)
	{
		nTargType = 0;
		nTargetID = 0;
		nDir = 0;
	}

};


public class MSGS2C_PLAYERDATAANSWER : MSGS2C_BASEMSG
{
	[Member(0)]
	public UInt32 dwCharID;

	[Member(1, "data")]
	public int num;

    [Member(2)]
    public byte[] data;

	/// <summary>
	/// Private, as in the other payload-only messages, so instances are built by reflection or from
	/// within the class.
	/// </summary>
	private MSGS2C_PLAYERDATAANSWER() : base(MSGPARAM.BASEMSG_LOGICPLAYER)
	{
		num = 0;
	}
}





/// <summary>
/// Its fields carry no Member tags, unlike the message classes here, and its constructor is private
/// by default access.
/// </summary>
public class SerializeBinaryHeader
{
	public UInt32 version;
	public UInt32 size;
	
	public byte[] data;

	SerializeBinaryHeader()
	{
		version = 0;
		size = 0;
	}
};


public class SerializeBinaryMember
{
	public UInt32 type;
	public UInt32 size;
	
}


public class MSGS2C_STRINGTABLEFORMATNOTIFY : MSGS2C_BASEMSG
{
	[Member(0)]
	public byte notifyType;

	[Member(1)]
	public int stringid;

	[Member(2)]
	public UInt32 delaysec;

	[Member(3, "data")]
	public int num;

    [Member(4)]
    public byte[] data;

    public MSGS2C_STRINGTABLEFORMATNOTIFY()
        : base(MSGPARAM.BASEMSG_NOTIFY)
    {
        notifyType = 0;
        stringid = 0;
        delaysec = 0;
    }
	
	/// <summary>
	/// Decodes the first num bytes of data with CONST.MyEncoding and passes the text through
	/// Helper.TrimEnd; for example, num 5 with a 16-byte data yields the string from bytes 0 to 4.
	/// It returns an empty string when data is null or shorter than num. The text is decoded again
	/// on every read.
	/// </summary>
	public string parpms
	{
		get
		{
			
			if (data!=null && data.Length >= num)
			{
				return Helper.TrimEnd(CONST.MyEncoding.GetString(data,0,num));
			}
			else
			{
				return string.Empty;
			}
		}
	}
}




public class MSGS2C_UPDATEGOODSPROPALL : MSGS2C_BASEMSG
{
	[Member(0)]
	public UInt32 nPlayerID;

	[Member(1)]
	public UInt32 nGoodsID;

	[Member(2, "data")] 
	public int num;

    [Member(3)]
    public byte[] data;


    public MSGS2C_UPDATEGOODSPROPALL() : base(MSGPARAM.BASEMSG_UPDATEGOODSPROPALL)
	{
		nPlayerID = 0;
		nGoodsID = 0;
		num = 0;
	}
};



public class MSGS2C_ATKDEAD : MSGS2C_BASEMSG
{
	[Member(0)]
	public int nActorType;

	[Member(1)]
	public int nActorID;

	[Member(2)]
	public int nTargType;

	[Member(3)]
	public int nTargetID;

	[Member(4)]
	public Byte cDeathType;

	[Member(5)]
	public Byte cNeedFly;

	[Member(6)]
	public float nFinalX;

	[Member(7)]
	public float nFinalZ;

	[Member(8)]
	public UInt32 unDelayTime;

	/// <summary>
	/// num is tagged with data's name as its count, and it follows the nine fixed fields, so the
	/// array comes last.
	/// </summary>
	[Member(9, "data")]
	public int num;

    [Member(10)]
    public byte[] data;

	public MSGS2C_ATKDEAD() : base(MSGPARAM.BASEMSG_ATTK_DEAD)
	{
		nActorType = 0;
		nActorID = 0;
		nTargType = 0;
		nTargetID = 0;
		cDeathType = 0;
		cNeedFly = 0;
		nFinalX = 0;
		nFinalZ = 0;
		unDelayTime = 0;
		num = 0;
	}

};

public class MSGS2C_SKILLATKDEAD : MSGS2C_SKILL
{
	[Member(0)]
	public int nCasterType;

	[Member(1)]
	public UInt32 nCasterID;

	[Member(2)]
	public int nTargetType;

	[Member(3)]
	public UInt32 nTargetID;

	[Member(4)]
	public UInt32 unDelayTime;


	/// <summary>
	/// Sent as subtype 3 of MSGS2C_SKILL.
	/// </summary>
	public MSGS2C_SKILLATKDEAD() : base(3)
	{
		nCasterType = 0;
		nCasterID = 0;
		nTargetType = 0;
		nTargetID = 0;
		unDelayTime = 0;
	}

}

public class MSGS2C_PROGRESSBAR : MSGS2C_BASEMSG 
{ 
	[Member(0)]
	public int				nShapeType;
	
	[Member(1)]
	public UInt32			nShapeID;
	
	[Member(2)]
	public int				nLastTime;
	
	[Member(3)]
	public int				nActionID;

	[Member(4)]
	public int				nLoop;

	[Member(5)]
	public int				nBarNameIndex;
	
	public MSGS2C_PROGRESSBAR() : base(MSGPARAM.BASEMSG_UPDATE_PROGRESSBAR) 
	{ 
		nShapeType = 0;
		nShapeID = 0;
		nLastTime = 0;
		nActionID = 0;
		nLoop = 0;
		nBarNameIndex = 0;
	} 

};

//RELIVE

public class MSGS2C_RELIVE : MSGS2C_BASEMSG
{
	[Member(0)]
	public int nTargType;

	[Member(1)]
	public int nTargetID;

	/// <summary>
	/// nHP is a UInt64 while nMP is an int, matching the widths used in MSGS2C_RESTORE.
	/// </summary>
	[Member(2)]
	public UInt64 nHP;

	[Member(3)]
	public int nMP;

	[Member(4)]
	public int nAction;

	public MSGS2C_RELIVE() : base(MSGPARAM.BASEMSG_RELIVE)
	{
		nTargType = 0;
		nTargetID = 0;
		nHP = 0;
		nMP = 0;
		nAction = 0;
	}
};
//PROPERTY
public class MSGS2C_PROPERTY : MSGLOGIC2C
{
	[Member(0)]
	public byte msgtype;

	/// <summary>
	/// Chains to the byte constructor with subtype 0. The two subclasses below pass EMMSGPOINTCMD
	/// values instead.
	/// </summary>
	public MSGS2C_PROPERTY() : this(0)
	{
		
	}

	public MSGS2C_PROPERTY(byte type) : base((byte)EMGametoScenecmd.enumPROPERTYPOINT)
	{
		msgtype = type;
	}
};

public class MSGS2C_PROPERTY_UPDATESURPLUSPOINT : MSGS2C_PROPERTY
{
    [Member(0)]
    public UInt32 nSurplusPoint;

    public MSGS2C_PROPERTY_UPDATESURPLUSPOINT() : base((byte)EMMSGPOINTCMD.MSGPOINT_UPDATESURPLUSPOINT)
    {
        nSurplusPoint = 0;
    }
}

public class MSGS2C_PROPERTY_UPDATESURPLUSPOINT_EQUIPTIP : MSGS2C_PROPERTY
{
    [Member(0)]
    public uint nEquipID;

    public MSGS2C_PROPERTY_UPDATESURPLUSPOINT_EQUIPTIP() : base((byte)EMMSGPOINTCMD.MSGPOINT_UPDATESURPLUSPOINT_EQUIPTIP)
    {
        nEquipID = 0;
    }
}

//RESTORE
public class MSGS2C_RESTORE : MSGS2C_BASEMSG
{
	[Member(0)]
	public int nActorType;

	[Member(1)]
	public UInt32 nActorID;

	[Member(2)]
	public int nTargType;

	[Member(3)]
	public UInt32 nTargetID;

	/// <summary>
	/// HP values are UInt64, and MP and EP values are int. Each resource is sent as a destination
	/// value and a current value.
	/// </summary>
	[Member(4)]
	public UInt64 nDestHp;

	[Member(5)]
    public UInt64 nCurHp;

	[Member(6)]
	public int nDestMp;

	[Member(7)]
	public int nCurMp;

	[Member(8)]
	public int nDestEp;

	[Member(9)]
	public int nCurEp;
	
	public MSGS2C_RESTORE() : base(MSGPARAM.BASEMSG_RESTORE)
	{
		nActorType = 0;
		nActorID = 0;
		nTargType = 0;
		nTargetID = 0;
		nDestHp = 0;
		nCurHp = 0;
		nDestMp = 0;
		nCurMp = 0;
		nDestEp = 0;
		nCurEp = 0;
	}
};

//PLAYERUSEGOOD
public class MSGS2C_PLAYERUSEGOOD : MSGS2C_BASEMSG
{
	[Member(0)]
	public Byte cResult;

	[Member(1)]
	public int nPlayerID;

	[Member(2)]
	public int nFailtype;

	[Member(3)]
	public UInt32 unGoodIndex;

	[Member(4)]
	public UInt32 qUseTime;

	public MSGS2C_PLAYERUSEGOOD() : base(MSGPARAM.BASEMSG_USE_GOODS)
	{
		cResult = 0;
		nPlayerID = 0;
		unGoodIndex = 0;
		nFailtype = 0;
		qUseTime = 0;
	}
};

//PROPERTIESCHANGED
public class MSGS2C_PROPERTIESCHANGED : MSGS2C_BASEMSG
{
	[Member(0)]
	public int nTargType;

	[Member(1)]
	public UInt32 nTargetID;

	[Member(2)]
    public int isShow;

    /// <summary>
    /// Each S_Proper is one type and value pair. data holds num of them, and num is tagged with
    /// data's name and follows isShow.
    /// </summary>
    public struct S_Proper
    {
        [Member(0)]
        public int type;
        [Member(1)]
        public float _value;
    }

    [Member(3, "data")]
    public int num;

    [Member(4)]
    public S_Proper[] data;

    public MSGS2C_PROPERTIESCHANGED()
        : base(MSGPARAM.BASEMSG_SYNC_PROPERTIES)
    {
        nTargType = 0;
        nTargetID = 0;
        isShow = 0;
        num = 0;
    }
}

//PLAYNPCMOVE
public class MSGS2CPLAYREGIONMOVE : MSGS2C_BASEMSG
{
	[Member(0)]
	public UInt32 mapid;

	[Member(1)]
	public UInt32 regionid;
	
	[Member(2)]
	public UInt32 delay;

    [Member(3)]
    public UInt32 movieid;

    /// <summary>
    /// Passes the literal id 148 to the base rather than a MSGPARAM name.
    /// </summary>
    public MSGS2CPLAYREGIONMOVE()
        : base(148)
    {
        mapid = 0;
        regionid = 0;
        delay = 0;
        movieid = 0;
    }
	
	
}
//UPDATESCRIPTVAR
public class MSGS2C_UPDATESCRIPTVAR : MSGS2C_BASEMSG
{

    /// <summary>
    /// _name and _value cache the decoded strings; null means they have not yet been read from
    /// data.
    /// </summary>
    private string _name;
    private string _value;

	[Member(0)]
	public int nType;

	[Member(1,"data")]
	public int num;

    [Member(2)]
    public byte[] data;


    /// <summary>
    /// Uses the literal id 163 as its base message id.
    /// </summary>
    public MSGS2C_UPDATESCRIPTVAR()
        : base(163)
    {
        nType = 0;
    }

    /// <summary>
    /// Either getter triggers a single parse that fills both _name and _value, so reading szValue
    /// first also makes szVarName available without another parse.
    /// </summary>
    public string szVarName
    {
        get
        {
            if (_name == null)
            {
                SetName_Value();
            }

            return _name;

        }
    }

    public string szValue
    {
        get
        {
            if (_value == null)
            {
                SetName_Value();
            }

            return _value;
        }
    }

    /// <summary>
    /// Reads two strings back to back with SerializerHelper.ReadString. The name comes from offset
    /// 0, and the value comes from the offset that the first read returns through its out
    /// parameter. This order must match data's layout, with the name before the value. Because the
    /// results are cached, data must be set before either property is first read.
    /// </summary>
    void SetName_Value()
    {
        int offset = 0;
        _name = SerializerHelper.ReadString(data, offset, out offset);

        _value = SerializerHelper.ReadString(data, offset, out offset);

        return;

    }
};

//CHANGEMODEL
public class MSGS2C_CHANGEMODEL : MSGS2C_BASEMSG
{
	[Member(0)]
	public int nTargType;

	[Member(1)]
	public int nTargetID;

	[Member(2)]
	public int nModelID;

    [Member(3)]
    public byte ucHumanAction;

    [Member(4)]
    public int actionID;

	public MSGS2C_CHANGEMODEL() : base(MSGPARAM.BASEMSG_CHANGE_MODEL)
	{
		nTargType= 0 ;
		nTargetID = 0 ;
		nModelID = 0 ;
		ucHumanAction = 0 ;
	
	}
};




//RETOUCHQUESTNPC
public class MSGS2C_RETOUCHQUESTNPC : MSGS2C_BASEMSG
{
    [Member(0)]
    public uint npcID;

    /// <summary>
    /// Bound to MSGPARAM.BASEMSG_NPC and carries only the NPC id.
    /// </summary>
    public MSGS2C_RETOUCHQUESTNPC()
        : base(MSGPARAM.BASEMSG_NPC)
    {
        npcID = 0;
    }
}
