/*
 * Moves the main camera each frame to orbit and look at this object, using a yaw around it plus
 * fixed distance and height. LateUpdate calls Apply once initialised, and Apply chooses between
 * two paths: the default follow, or a timed server override that SetCamera starts and DoSetCamera
 * plays out. Shake runs after Apply. SetShake fills the shake fields, UpdateShake writes an offset
 * on one axis, and the default follow adds that offset on the next frame. SetCamerInArean freezes
 * the camera at a fixed pose until Init(Role) runs again.
 */
using System.Collections;
using System.Diagnostics;

using Debug = UnityEngine.Debug;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    /// <summary>
    /// Set only when Init(Role) finds a main camera, or by Init(). LateUpdate does nothing until it
    /// is true, and once it is, Init(Role) skips its setup.
    /// </summary>
    private bool bInit;
    public float distance = 12f;
    public float height = 11f;
    public float angularSmoothLag = 0.3f;
    public float angularMaxSpeed = 15f;
    public float heightSmoothLag = 0.3f;
    public float snapSmoothLag = 0.2f;
    public float snapMaxSpeed = 720f;
    public float clampHeadPositionScreenSpace = 0.75f;
    public float lockCameraTimeout = 0.2f;
    Vector3 headOffset = Vector3.zero;
    /// <summary>
    /// Added to this object's position to get the point the camera orbits. ChangeCenterY replaces
    /// the whole vector, which drops the default forward offset of 1.
    /// </summary>
    Vector3 centerOffset = new Vector3(0, 0, 1f);
    private Role mainplayer;
    public Transform cameraTransform;
    /// <summary>
    /// Yaw in degrees of the camera around the object. Init(Role) and an all-zero SetCamera reset
    /// it to the map's value, and it moves toward nRotation during an override.
    /// </summary>
    public float rotationY;
    float angleVelocity;
    
    float offsetX;
    float offsetY;
    float offsetZ;
    private int nMSec;				//时间
    private int nDistance;			//距离
    /// <summary>
    /// cDistance and cHeight are the distance and height in use while an override runs. SetCamera
    /// restarts them from distance and height, so every transition begins from the default framing.
    /// </summary>
    private float cDistance;
    private int nHeight;			//高度
    private float cHeight;
    private int nRotation;				//角度
    private float param1;			//参数
    private float param2;			//参数
    private float param3;			//参数
    private float startTime;		//开始时间
    /// <summary>
    /// True while an override is still interpolating. DoSetCamera clears it once the fraction
    /// reaches 1.
    /// </summary>
    bool needSet = false;
    float time;
    //震动关联
    EShakeType shakeType;
    int shakeIndex;
    /// <summary>
    /// While set, Apply skips SetUpRotation, so the camera keeps its last rotation and only its
    /// position moves.
    /// </summary>
    bool bShake = false;
    float shake;
    float shakeL;
    float shakeR;
    float shakeTime;
    float tempTime;

	/// <summary>
	/// Cleared by SetCamerInArean so that LateUpdate stops moving the camera. Only Init(Role) sets
	/// it back.
	/// </summary>
	bool cameracanmove = true;

    /// <summary>
    /// Turns following back on even on repeat calls. Only the first successful call stores the role
    /// and map yaw, sets the field of view to 40 and points the camera at the object.
    /// </summary>
    public void Init(Role role)
    {
		cameracanmove = true;
		//不重新创建
		if(bInit)
		 	return;
        rotationY = SceneManager.CurMapRotationY;
        mainplayer = role;
        if (Camera.main == null)
        {
            if (LOG.LogError) Debug.LogError("Not found main camer!");
            return;
        }

        cameraTransform = Camera.main.transform;
        Camera.main.fieldOfView = 40;
        
        //使相机镜头看向主对象
        Apply(this.transform);
        cameraTransform.rotation = Quaternion.LookRotation(transform.position - cameraTransform.position);
        
        this.bInit = true;
    }

    /// <summary>
    /// Has no bInit guard and no Camera.main check. It follows a newly created Player and does not
    /// set rotationY or the field of view.
    /// </summary>
    public void Init()
    {
        cameraTransform = Camera.main.transform;
        //使相机镜头看向主对象
        Apply(this.transform);
        mainplayer = new Player();
        mainplayer.SetActive(true);
        cameraTransform.rotation = Quaternion.LookRotation(transform.position - cameraTransform.position);
        this.bInit = true;
    }

    /// <summary>
    /// True when any of the server's distance, height or rotation values is nonzero. When all three
    /// are zero, Apply uses the default follow.
    /// </summary>
    public bool setCamera
    {
        get
        {
            return nDistance != 0 || nRotation != 0 || nHeight != 0;
        }
    }

    /// <summary>
    /// Stores the override and restarts its clock. With all three targets zero it ends any override
    /// at once and gives the map yaw back to the camera and the role.
    /// </summary>
    public void SetCamera(CmdInfo cmd)
    {
        MSGS2C_CHANGE_CAMERA obj = MySerializer.Deserialize<MSGS2C_CHANGE_CAMERA>(cmd.body);
        nMSec = obj.nMSec;
        
        nDistance = obj.dis;
        nHeight = obj.height;
        nRotation = obj.rotation;


        param1 = obj.param1;
        param2 = obj.param2;
        param3 = obj.param3;

        needSet = setCamera;

        cDistance = distance;
        cHeight = height;

        if (!setCamera)
        {
            rotationY = SceneManager.CurMapRotationY;
            if (mainplayer != null)
            {
                mainplayer.offsetRotationY = rotationY;
            }
        }

        startTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Each call lerps from the current values toward the targets, with a fraction equal to elapsed
    /// milliseconds divided by nMSec. For example, nMSec 500 after 250 ms gives 0.5. An nMSec of 0
    /// snaps to the targets at once. When the fraction reaches 1, the final yaw is copied to the
    /// role.
    /// </summary>
    void DoSetCamera(Vector3 target)
    {
        if (needSet)
        {
            if (nMSec == 0)
                time = 1;
            else
                time = (Time.realtimeSinceStartup - startTime) * 1000 / nMSec;

            cDistance = Mathf.Lerp(cDistance, nDistance, time);
            cHeight = Mathf.Lerp(cHeight, nHeight, time);
            rotationY = Mathf.Lerp(rotationY, nRotation, time);

        }
        cameraTransform.position = Vector3.up * cHeight + target;

        cameraTransform.position += Quaternion.Euler(0, rotationY, 0) * Vector3.back * cDistance;
        Vector3 temp = this.transform.position - cameraTransform.position;
        
        // Yaw faces the object's horizontal offset, with param1 as its vertical part. Pitch comes
        // from the distance/height ratio: distance 12 and height 11 tilt the camera down about
        // 42.5 degrees.
        cameraTransform.rotation
            = Quaternion.LookRotation(new Vector3(temp.x, 0 + param1, temp.z))
            * Quaternion.LookRotation(Vector3.forward * cDistance + Vector3.down * cHeight);


        if (time >= 1)
        {
            needSet = false;
            if (mainplayer != null)
            {
                mainplayer.offsetRotationY = rotationY;
            }
        }
    }

    /// <summary>
    /// With no camera yet, it only grabs Camera.main and returns, so positioning starts on the next
    /// call. Default follow example: object at origin, rotationY 0, distance 12, height 11 and
    /// centre offset (0,0,1) place the camera at (0,11,-11) before the shake offset.
    /// </summary>
    void Apply(Transform dummyTarget)
    {
        //如果相机还未设置，就直接返回
        if (cameraTransform == null)
        {
            if (Camera.main != null)
                cameraTransform = Camera.main.transform;
            return;


        }

        //Center Pos in the world 即传进来的参数，世界坐标系下的目标位置
        Vector3 centerPos = this.transform.position + centerOffset;

        // The target head pos in the world  即传进来的参数，世界坐标系下的目标头部位置
        Vector3 targetHeadPos = this.transform.position + headOffset;

        //the following part is camera follow logic

        //1. 世界坐标系下目标对象的欧拉角
        float originalTargetAngle = transform.eulerAngles.y;
        //2. 世界坐标系下摄像机的欧拉角
        float currentAngle = cameraTransform.eulerAngles.y;

        //跟随目标对象的欧拉角，即让镜头的角度旋转，使其跟随主对象欧拉角的旋转
        float finalAngle = originalTargetAngle;

        //让摄影机镜头的欧拉角平滑地阻尼到主体的欧拉角
        currentAngle = Mathf.SmoothDampAngle(currentAngle, finalAngle, ref this.angleVelocity, this.angularSmoothLag, this.angularMaxSpeed);

        currentAngle = this.angleVelocity;

        if (!this.setCamera)
        {
            cameraTransform.position = Vector3.up * height + centerPos;

            cameraTransform.position += Quaternion.Euler(0, rotationY, 0) * Vector3.back * distance;

            cameraTransform.position += new Vector3(offsetX,offsetY,offsetZ);

            if (!bShake)
            {
                SetUpRotation(centerPos, targetHeadPos);
            }
                
        }
        else
        {
            DoSetCamera(centerPos);
        }

    }

    public void ChangeCenterY(float cY)
    {
        centerOffset = new Vector3(0, cY, 0);
    }

    /// <summary>
    /// Each guard returns before Apply, so the camera stays still while a script plays. Shake is
    /// updated after positioning, so its offset shows up on the next frame.
    /// </summary>
    void LateUpdate()
    {
		if (!bInit)
			return;

        if (!mainplayer.IsActive())
            return;
        //使用相机游扬的时候不做移动
        if(!cameracanmove)        
        {
            return;
        }
        //使相机镜头看向主对象
        if (MyScriptController.startScript)
            return;
        Apply(this.transform);
        UpdateShake();
    }

	/// <summary>
	/// Sets a fixed local pose, field of view and clip planes, and stops LateUpdate from following.
	/// </summary>
	public void SetCamerInArean()
	{
		cameracanmove = false;
		cameraTransform = Camera.main.transform;
        cameraTransform.localPosition = new Vector3(25.3f, 24, 8f);
        cameraTransform.localRotation = Quaternion.Euler(18, 0, 0);
        Camera.main.fieldOfView = 26;
		Camera.main.nearClipPlane = 0.3f;
		Camera.main.farClipPlane = 150f;
	}
    //相机始终向主角看，修改它的欧拉角即可，使其满足摄像机镜头从目标位置看向目标头部位置的向量
    void SetUpRotation(Vector3 centerPos, Vector3 headPos)
    {
        // Points the camera horizontally at the object, then tilts it down by the default
        // distance/height ratio, ignoring any override values.
        Vector3 cameraPos = cameraTransform.position;
        Vector3 offsetToCenter = transform.position - cameraPos;

        // Rotate the camera to look at the target
        // 朝向主角对象欧拉角旋转
        Quaternion yRotation = Quaternion.LookRotation(new Vector3(offsetToCenter.x, 0, offsetToCenter.z));

        Vector3 relativeOffset = Vector3.forward * distance + Vector3.down * height;
        cameraTransform.rotation = yRotation * Quaternion.LookRotation(relativeOffset);

    }

    /// <summary>
    /// A delay under 0.0001 seconds starts at once. Otherwise a coroutine waits that many seconds
    /// first.
    /// </summary>
    public void SetShake(float val1, float val2, float time, float delay, EShakeType type)
    {
        if (delay < 0.0001)
        {
            SetShake(val1, val2, time, type);
        }
        else
        {
            StartCoroutine(_SetShake(val1, val2, time, delay, type));
        }

    }

    IEnumerator _SetShake(float val1, float val2, float time, float delay, EShakeType type)
    {
        yield return new WaitForSeconds(delay);
        SetShake(val1, val2, time, type);
    }

    /// <summary>
    /// Splits the total time into three equal phases, with the first phase aimed at val1. A new
    /// call restarts the sequence from phase 0.
    /// </summary>
    private void SetShake(float val1, float val2, float time, EShakeType type)
    {
        shakeL = val1;
        shakeR = val2;
        shakeTime = time / 3;
        tempTime = 0;

        bShake = true;
        shake = val1;
        shakeIndex = 0;
        shakeType = type;
    }

    /// <summary>
    /// Phase 0 ramps toward val1, phase 1 toward val2, and phase 2 toward 0, then it stops and
    /// clears the offsets. Example: val1 0.5, val2 -0.5 and time 0.9 give three 0.3 s phases.
    /// </summary>
    void UpdateShake()
    {
        if (!bShake) return;
        tempTime += Time.deltaTime;
        float sVal = 0;
        // The offset is always lerped from 0, and Mathf.Lerp clamps the fraction, so each phase
        // grows from 0 to its peak and holds there.
        sVal = Mathf.Lerp(sVal, shake, tempTime / shakeTime);

        if (tempTime > shakeTime)
        {
            shakeIndex++;
            switch (shakeIndex)
            {
                case 1:
                    tempTime = 0;
                    shake = shakeR;
                    break;
                case 2:
                    tempTime = 0;
                    shake = 0;
                    break;
                case 3:
                    tempTime = 0;
                    bShake = false;
	                shakeType = EShakeType.NONE; 
	                shakeIndex = 0;
	                break;
				default:
					break;
			}
        }

        // Only the chosen axis is written, and a NONE type zeroes all three offsets.
        switch (shakeType)
        {
            case EShakeType.SHAKE_X:
                offsetX = sVal;
                break;
            case EShakeType.SHAKE_Y:
                offsetY = sVal;
                break;
            case EShakeType.SHAKE_Z:
                offsetZ = sVal;
                break;
            case EShakeType.NONE:
                offsetX = 0;
                offsetY = 0;
                offsetZ = 0;
                break;
        }
    }
}
