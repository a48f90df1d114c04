/*
 * Drives a three-colour crystal display from a point value sent by the server. Show binds the
 * child objects once, skips a value equal to the last one, then picks the red band (25 or less),
 * the purple band (up to 75) or the blue band (above 75). Within a band it slides the _MaskTex
 * offset on the eight-sided pillar meshes and lights a matching share of the eight light columns
 * per colour, so the bar and the columns move together with the points.
 */
using UnityEngine;

public class Item_Crystal : MonoBehaviour
{
    private bool bInit;
    GameObject Ring_Blue;//wolf戒指
    GameObject Ring_Red;//bat戒指
    GameObject Ring_Purple;//中间戒指
    GameObject Crystal_Blue;//wolf水晶
    GameObject Crystal_Red;//bat水晶
    GameObject Crystal_Purple;//中间水晶
    GameObject Effect_Blue;//光效 蓝
    GameObject Effect_Red;//光效 红
    GameObject Effect_Purple;//光效 紫
    GameObject[] Fire_Blue = new GameObject[8];
    GameObject[] Fire_Red = new GameObject[8];
    GameObject[] Fire_Purple = new GameObject[8];
    MeshRenderer Bian_Blue;
    MeshRenderer Bian_Red;
    MeshRenderer Bian_Purple;
    /// <summary>
    /// Width of each band in points; offsets are divided by it so a full band maps to a 0.5 texture
    /// shift.
    /// </summary>
    int tPoint = 25;
    /// <summary>
    /// Starts at -1 so the first Show redraws for any other point value.
    /// </summary>
    float curPoint = -1;
    void Init()
    {
        if (bInit) return;
        bInit = true;
        Ring_Blue = transform.FindChild("blue_ring").gameObject;
        Ring_Red = transform.FindChild("red_ring").gameObject;
        Ring_Purple = transform.FindChild("purple_ring").gameObject;
        Crystal_Blue = transform.FindChild("shenbei_blue").gameObject;
        Crystal_Red = transform.FindChild("shenbei_red").gameObject;
        Crystal_Purple = transform.FindChild("shenbei_purple").gameObject;
        Effect_Blue = transform.FindChild("blue").gameObject;
        Effect_Red = transform.FindChild("red").gameObject;
        Effect_Purple = transform.FindChild("purple").gameObject;
        Bian_Blue = transform.FindChild("blue/8bian_zhu").GetComponent<MeshRenderer>();
        Bian_Red = transform.FindChild("red/8bian_zhu").GetComponent<MeshRenderer>();
        Bian_Purple = transform.FindChild("purple/8bian_zhu").GetComponent<MeshRenderer>();
        for (int i = 0; i < 8; i++)
        {
            Fire_Blue[i] = transform.FindChild("blue/guangzhu_0" + (i + 1)).gameObject;
            Fire_Red[i] = transform.FindChild("red/guangzhu_0" + (i + 1)).gameObject;
            Fire_Purple[i] = transform.FindChild("purple/guangzhu_0" + (i + 1)).gameObject;
        }
        // Effect_Purple is switched on once here and SetColor never toggles it, so the purple
        // effect stays on under the red and blue ones.
        Effect_Purple.SetActive(true);
    }
    public void Show(MSGS2C_CRYSTAL_SYNC_CRYSTALSTATUS msg)
    {
        Init();
        if (curPoint == msg.points) return;
        curPoint = msg.points;
        if (msg.points <= 25)//红
        {
            SetColor(1);
            // Example: points 10 gives -0.5*15/25 = -0.3; the red mask shifts to -0.3, the purple
            // one to 0.2, and SetRedFire lights the first four red columns.
            float tempOffset = -0.5f * (tPoint - msg.points) / tPoint;
            Bian_Red.material.SetTextureOffset("_MaskTex", new Vector2(tempOffset, 0));
            Bian_Purple.material.SetTextureOffset("_MaskTex", new Vector2(0.5f - Mathf.Abs(tempOffset), 0));
            SetRedFire(tempOffset);
        }
        else if (msg.points <= 75)//紫
        {
            SetColor(0);
            float tempOffset = 0;
            // The purple offset is signed around 50: points 40 gives -0.2, points 60 gives +0.2,
            // points 50 leaves it at zero.
            if (msg.points < 50)
            {
                tempOffset = -0.5f * (50 - msg.points) / tPoint;
                Bian_Purple.material.SetTextureOffset("_MaskTex", new Vector2(tempOffset, 0));
            }
            else if (msg.points > 50)
            {
                tempOffset = 0.5f * (msg.points - 50) / tPoint;
                Bian_Purple.material.SetTextureOffset("_MaskTex", new Vector2(tempOffset, 0));
            }
            else
            {
                Bian_Purple.material.SetTextureOffset("_MaskTex", new Vector2(0, 0));
            }
            SetPurpleFire(tempOffset);
        }
        else//蓝
        {
            SetColor(2);
            // Example: points 100 gives 0.5*25/25 = 0.5, so the blue mask sits at 0.5, purple
            // returns to 0 and all eight blue columns light.
            float tempOffset = 0.5f * (msg.points - 75) / tPoint;
            Bian_Blue.material.SetTextureOffset("_MaskTex", new Vector2(tempOffset, 0));
            Bian_Purple.material.SetTextureOffset("_MaskTex", new Vector2(-0.5f + tempOffset, 0));
            SetBlueFire(tempOffset);
        }
    }
    void SetRedFire(float value)
    {
        for (int i = 0; i < 8; i++)
        {
            // Column i lights once |value| reaches (i+1)/16, so 0.5 lights all eight; each purple
            // column shows exactly where its red one is off.
            Fire_Red[i].SetActive(Mathf.Abs(value) >= 0.0625f * (i + 1));
            Fire_Purple[i].SetActive(!Fire_Red[i].activeSelf);
        }
    }
    void SetBlueFire(float value)
    {
        for (int i = 0; i < 8; i++)
        {
            // Filled from the last column backward, mirroring SetRedFire; points 80 gives 0.1 and
            // lights only Fire_Blue[7].
            Fire_Blue[7 - i].SetActive(value >= 0.0625f * (i + 1));
            Fire_Purple[7 - i].SetActive(!Fire_Blue[7 - i].activeSelf);
        }
    }
    void SetPurpleFire(float value)
    {
        for (int i = 0; i < 8; i++)
        {
            // Negative offsets fill purple columns from the front, positive ones from the back; at
            // zero the else branch switches every purple column off.
            if (value < 0)
                Fire_Purple[i].SetActive(Mathf.Abs(value) >= 0.0625f * (i + 1));
            else
                Fire_Purple[7 - i].SetActive(value >= 0.0625f * (i + 1));
        }
    }

    /// <summary>
    /// type 0 is purple, 1 red, 2 blue; exactly one ring and one crystal stay active.
    /// </summary>
    void SetColor(int type)
    {
        Ring_Red.SetActive(type == 1);
        Ring_Blue.SetActive(type == 2);
        Ring_Purple.SetActive(type == 0);

        Crystal_Red.SetActive(type == 1);
        Crystal_Blue.SetActive(type == 2);
        Crystal_Purple.SetActive(type == 0);
        Effect_Red.SetActive(type == 1);
        Effect_Blue.SetActive(type == 2);
    }
}
