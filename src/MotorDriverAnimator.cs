/*
 * Drives a motorcycle rider's animator and IK from the bike's live state, and mirrors that state
 * onto an optional passenger. Start runs a startup chain: an optional get-on, then delayed calls
 * to StartEngine, the start sound and the loop sound, ending by clearing the bike's
 * controlByOther. Each frame, Update reads speed, steering and local velocity and picks idle,
 * reversing or forward handling. From that it sets animator parameters, the layer 1 weight, hand
 * IK weights, foot IK targets on two triangle splines and the bike's lean limit. The animator bool
 * Idle gates this state machine, the OutSide notification switches to a death state, and driver
 * and passenger share one smoothed steering value.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using DarkTonic.MasterAudio;


public class MotorDriverAnimator : MonoBehaviour
{
    [SerializeField]
    private MotorPassagerAnimator _currentPassager;
    public MotorPassagerAnimator currentPassager
    {
        get { return _currentPassager; }
        set
        {
            // Assigning a passenger clears the previous one's IK setup, copies the driver's
            // passenger IK setup into the new one and resets the shared steering smoother to its
            // centred value, 1.
            if (value != null)
            {
                if (_currentPassager != null)
                {
                    _currentPassager.passagerIkAnimator.iKConfigures.Clear();
                }
                _currentPassager = value;
                tempPassagerCtrlDir = 1;
                _currentPassager.passagerIkAnimator.iKConfigures.Clear();
                _currentPassager.passagerIkAnimator.iKConfigures.AddRange(passagerAnimatorIKControl.iKConfigures);
            }
            else
            {
                if (_currentPassager != null)
                {
                    _currentPassager.passagerIkAnimator.iKConfigures.Clear();
                }
                _currentPassager = value;
                
            }
        }

    }

    public RMCRealisticMotorcycleController targetMotorcycle;//用以实时获取车的状态
    public Animator driver;//司机动画
    public AnimatorIKControl animatorIKControl;//司机动画
    public bool inCheeringFlag;


    public bool moveDriverBodyInHightSpeed = true;//司机身体不控制左右选择，启用高速状态控制表现
    public bool movePassagerBodyInHightSpeed = true;//乘客身体控制左右选择，同驾驶员
    public bool bendDriverBody = true;//尝试高速蜷缩动画
    /// <summary>
    /// Upper bound for the Speed parameter when the matching move-body flag is off: with 38, a
    /// speed of 50 is sent as 38.
    /// </summary>
    public float animatorHighSpeedValue = 38;

    //司机元素 
    public GameObject dollDriver;
    public bool useDollDriver;//启用娃娃骨骼

    //脚IK数据
    public float footIkControlWeightMoveTowardSpeed = 2;//脚Ik控制器向目标移动的速度；
    public float footIkControlPositionLerpSpeed = 30;//脚Ik控制器的自动矫正的速度
    public float footDrivingPositionLerpSpeed = 3;// 脚Ik控制器移动到目标的速度
    /// <summary>
    /// In straight reversing the right foot trails the left by this amount on its spline, wrapped
    /// to [0,1); 0.5 keeps the feet half a lap apart.
    /// </summary>
    public float leftAndRightFootPercentOffset = 0.5f;
    public float footPercentMaxDeltaOffset = 0.2f;
    /// <summary>
    /// Below this bike speed the feet stop cycling and the driver's CtrlDir is pulled to centre.
    /// </summary>
    public float footmoveMinSpeed = 0.1f;
    /// <summary>
    /// A forward local velocity at or under this counts as reversing, so a bike standing still (z =
    /// 0) takes the reversing branch.
    /// </summary>
    public float reversingMinSpeed = 0.01f;
    /// <summary>
    /// These set the shape of each foot spline in Start: a top point footHeight up, plus front and
    /// back points footDistance along local z.
    /// </summary>
    public float footHeight = 0.125f;
    public float footDistance = 0.25f;

    /// <summary>
    /// Holds the last position passed to UpdateFootPosition; reversing steps back from it, and
    /// pedal/centre mode resets it to 0.5.
    /// </summary>
    public float leftFootCurrentTfPosition = 0.5f;
    public Transform leftFootDrivingPosition;
    public float leftFootTargetTfPosition = 0.5f;
    /// <summary>
    /// Index into animatorIKControl.iKConfigures for the left-foot goal; -1 means it has not been
    /// found yet.
    /// </summary>
    public int leftFootIKconfigureIndex = -1;


    public float rightFootCurrentTfPosition = 0f;
    public Transform rightFootDrivingPosition;
    public float rightFootTargetTfPosition = 0.5f;
    public int rightFootIKconfigureIndex = -1;

    /// <summary>
    /// This is multiplied by the frame time, capped at 0.02 s, to get each frame's step along the
    /// foot spline while reversing.
    /// </summary>
    public float footSplineTfMoveSpeed;//脚部轨迹的移动速度
    /// <summary>
    /// Index 0 drives the left foot and index 1 the right; each spline needs at least four control
    /// points, which Start overwrites.
    /// </summary>
    public CurvySpline[] footPositionSpline;

    //转向最大值
    public float maxHorizontalLean;
    /// <summary>
    /// Lean limit written to the bike while reversing; maxHorizontalLean is copied from the bike in
    /// Start and restored when riding forward.
    /// </summary>
    public float minHorizontalLean;

    //extra data
    public Vector3 localSpeed;
    /// <summary>
    /// Derived from localSpeed.z and updated only while Idle is false.
    /// </summary>
    public bool isReveing;
    /// <summary>
    /// Set by OutSide and never cleared here; it makes currentSpeed ease down to 0.
    /// </summary>
    public bool inDeathState;
    public bool inDrivingState;
    public bool inGettingState;
    public float currentSpeed;
    public float ctrl;
    /// <summary>
    /// Copied from the bike in Start; at or above this speed the driver's layer 1 weight eases
    /// toward 0 when bendDriverBody is set.
    /// </summary>
    public float fullStateSpeed;

    //角色获得乘客的IK表现
    public MotorDriverGetOnAnimatorControl driverGetOnControl;
    public Transform driverGetOnEndTargetTransform;
    /// <summary>
    /// Its IK entries are the template copied into each newly assigned passenger's IK animator.
    /// </summary>
    public AnimatorIKControl passagerAnimatorIKControl;
    public Transform passagerTargetTransform;
    public CurvySpline[] passagerGetOnPath;
    public CurvySpline[] passagerGetOffPath;


    public List<RMCWheelSkidmarks> wheelSkids = new List<RMCWheelSkidmarks>();


    //延迟动画参数设置
    public float starEnterDelay = 5;//进入后起步的时间
    /// <summary>
    /// Both sound delays are set to 0 when the mixer volume is at or below 0.1.
    /// </summary>
    public float starEngineSoundDelay = 2;
    public float starEngineLoopSoundDelay = 2;
    /// <summary>
    /// Counts down in Update; once it is below 0, GetDrivingState reports driving whatever the
    /// animator state.
    /// </summary>
    public float startHandWeightDelayTime = 3;

    /// <summary>
    /// One smoothing value shared by the driver's and the passenger's CtrlDir, where 1 is centred.
    /// </summary>
    public float tempPassagerCtrlDir = 1;

    public float driverTurnnActionScale = 1;
    public float rotationCameraDuration = 2f;//旋转相机持续时间


    /// <summary>
    /// Scales the passenger's CtrlDir step per second: with 0.5 it moves at most 0.5 per second.
    /// </summary>
    public float passagerActionSpeedScale = .5f;
    /// <summary>
    /// The passenger's CtrlDir is clamped to 1 ± this value, so 0.5 gives [0.5, 1.5].
    /// </summary>
    public float passagerTurnnActionScale = .5f;

    // Use this for initialization
    void Start()
    {
        // Registers OutSide by method name, so posts named OutSide reach the death handler below.
        NotificationCenter.DefaultCenter.AddObserver(this, "OutSide");
        //骑手高模必须先隐藏
        animatorIKControl.DisableRender();
       if(dollDriver!=null)
        {
            //娃娃动画通过显示角色实例化的  通过表现过渡  没有就不用激活骨架
            if(dollDriver.activeSelf)
            dollDriver.SetActive(false);
            // Without useDollDriver the reference is dropped, so OutSide later does no doll swap
            // and leaves the IK rig visible.
            if(!useDollDriver)
            dollDriver = null;
        }

        //初始化
        targetMotorcycle.UpdateInputs(0, 0, false);
        // Without a get-on controller the chain starts right away; with one, BeginStartGetOnCar is
        // the callback given to BeginGetOn, and starEnterDelay is zeroed so StartEngine follows it
        // without extra delay.
        if (driverGetOnControl == null)
        {
            BeginStartGetOnCar();
        }
        else
        {
            driverGetOnControl.Init();
            starEnterDelay = 0;
            // Passes the camera rotation time plus 0.5, which is 2.5 with the default.
            driverGetOnControl.BeginGetOn(rotationCameraDuration + .5f, driverGetOnEndTargetTransform, BeginStartGetOnCar);
            //延期相机旋转
            NotificationCenter.DefaultCenter.PostNotification(this, "SetRotationCamera");

        }
       
        // Linear interpolation turns each foot spline into a straight-edged path through its
        // control points, which are placed next.
        RefreshSplineArray(footPositionSpline);
        RefreshSplineArray(passagerGetOnPath);
        RefreshSplineArray(passagerGetOffPath);
        for (int i = 0; i < footPositionSpline.Length; i++)
        {
            // With footHeight 0.125 and footDistance 0.25 the points are (0,0.125,0), (0,0,0.25),
            // (0,0,-0.25) and (0,0.125,0), in local space.
            footPositionSpline[i].ControlPoints[0].Transform.localPosition = Vector3.up * footHeight;
            footPositionSpline[i].ControlPoints[1].Transform.localPosition = Vector3.forward * footDistance;
            footPositionSpline[i].ControlPoints[2].Transform.localPosition = -Vector3.forward * footDistance;
            footPositionSpline[i].ControlPoints[3].Transform.localPosition = Vector3.up * footHeight;
        }

        //记录转向最大值
        maxHorizontalLean = targetMotorcycle.chassisHorizontalLeanLerpMax;
        fullStateSpeed = targetMotorcycle.fullStateSpeed;
    }

    /// <summary>
    /// Switches every spline in the array to linear interpolation and rebuilds it at once; an empty
    /// array does nothing.
    /// </summary>
    public static void RefreshSplineArray(CurvySpline[] targetCurvySplineArray)
    {
        for (int i = 0; i < targetCurvySplineArray.Length; i++)
        {
            targetCurvySplineArray[i].Interpolation = CurvyInterpolation.Linear;
            targetCurvySplineArray[i].RefreshImmediately(true, true, false);
        }
    }

    /// <summary>
    /// Starts the chain BeginStartGetOnCar → StartEngine → PlayStartEngineSound → PlayEngineSound,
    /// where each link runs after its own delay.
    /// </summary>
    void BeginStartGetOnCar()
    {
        InitDriverStart();
        if (PersistentAudioSettings.MixerVolume <= 0.1f)
        {
            starEngineSoundDelay = 0;
            starEngineLoopSoundDelay = 0;
        }
        // This delay follows the time scale (ignoreTimeScale false), while the later links pass
        // true and run on unscaled time.
        DOVirtual.DelayedCall(starEnterDelay, StartEngine, false);
    }

    void InitDriverStart()
    {
        // A LeftFoot IK entry must exist, because the index found here is used directly on the
        // next line.
        CheckRootIkconfigureIndex();
        animatorIKControl.iKConfigures[leftFootIKconfigureIndex].weight = 1;
        // Hands snap to weight 0 at start; Update then eases them up to 1 once the rider is
        // driving or entering.
        UpdateHandWeight(0, true);
        if (driverGetOnControl != null)
        {
            // With a get-on controller the rider is held in Idle until StartEngine clears it.
            driver.SetBool("Idle", true);
        }
        if (bendDriverBody)
        {
            driver.SetLayerWeight(1, 1);
        }

    }

    // Update is called once per frame
    void Update()
    {
        // While the get-on is running nothing here updates, not even the hand-weight countdown.
        if (driverGetOnControl != null)
        {
            if (driverGetOnControl.isGettingOn && !driverGetOnControl.hasGetOn)
            {
                return;
            }
        }
        //出生时无论是怎么样的行为，都执行
        if (startHandWeightDelayTime > 0)
        {
            // Decremented only while positive, so a value set to 0 never goes negative and
            // GetDrivingState then depends on the animator alone.
            startHandWeightDelayTime -= Time.deltaTime;
        }

        #region 基础状态


        inDrivingState = GetDrivingState();
        inGettingState = GetGettingIn();


        //方向获取
        ctrl = targetMotorcycle.GetSteerInput;

        //速度方向获取
        if (inDeathState)
        {
            // After death the speed decays at 20 units per second, so from 40 it reaches 0 in 2
            // seconds.
            currentSpeed = Mathf.MoveTowards(currentSpeed, 0, 20 * Time.deltaTime);
        }
        else
        {
            currentSpeed = targetMotorcycle.Speed;
        }


        #endregion 基础状态
        #region 状态机



        // StartEngine clears Idle and StopEngine sets it; it chooses between the riding branch and
        // the rest branch below.
        if (!driver.GetBool("Idle"))
        {

            // Velocity expressed in the bike's own axes, so z is the forward speed whatever the
            // bike's heading.
            localSpeed = targetMotorcycle.transform.InverseTransformDirection(targetMotorcycle.GetRigid.velocity);
            //倒车判断
            if (localSpeed.z <= reversingMinSpeed)
            {
                isReveing = true;
            }
            else
            {
                isReveing = false;
            }

            if (inDrivingState || inGettingState)
            {
                UpdateHandWeight(1);
            }
            // Standing or rolling back slowly, the driver's CtrlDir is pulled to centre (1);
            // otherwise it goes to the steer input plus 1. SmoothCtrl clamps it to 1 ±
            // driverTurnnActionScale, which is [0, 2] with the default 1.
            if (targetMotorcycle.Speed < footmoveMinSpeed && localSpeed.z <= reversingMinSpeed)
            {
                driver.SetFloat("CtrlDir", SmoothCtrl(driver, 1, footIkControlWeightMoveTowardSpeed * Time.deltaTime, driverTurnnActionScale));
            }
            else
            {
                driver.SetFloat("CtrlDir", SmoothCtrl(driver, targetMotorcycle.GetSteerInput + 1, footIkControlWeightMoveTowardSpeed * Time.deltaTime, driverTurnnActionScale));
            }
            driver.SetBool("Reversing", isReveing);
            driver.SetBool("Driving", !isReveing);

            if (isReveing)
            {
                driver.SetFloat("Speed", -currentSpeed);
                //倒车时脚反向移动
                float reverseMoveDeltaPercent = footSplineTfMoveSpeed * Mathf.Min(Time.deltaTime, 0.02f);
                //左右脚位置移动根据方向逻辑处理
                if (targetMotorcycle.Speed > footmoveMinSpeed)
                {
                    // Steering while reversing moves one foot only: the left foot for input below
                    // -0.1, the right above 0.1, and both feet near centre.
                    float targetCtrl = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
                    if (targetCtrl < -.1)
                    {
                        // Repeat wraps the value into [0,1): from 0.02 with a step of 0.05 the
                        // target becomes 0.97.
                        leftFootTargetTfPosition = Mathf.Repeat(leftFootCurrentTfPosition - reverseMoveDeltaPercent, 1);
                    }
                    else if (targetCtrl > .1)
                    {
                        rightFootTargetTfPosition = Mathf.Repeat(rightFootCurrentTfPosition - reverseMoveDeltaPercent, 1);
                    }
                    else
                    {
                        leftFootTargetTfPosition = Mathf.Repeat(leftFootCurrentTfPosition - reverseMoveDeltaPercent, 1);
                        // The right foot trails the left by the offset, so 0.97 with an offset of
                        // 0.5 gives 0.47.
                        rightFootTargetTfPosition = Mathf.Repeat(leftFootTargetTfPosition - leftAndRightFootPercentOffset, 1);
                    }
                    UpdateFootPosition(leftFootTargetTfPosition, rightFootTargetTfPosition);
                }
                else
                {
                    // Rolling back slower than footmoveMinSpeed parks both feet at 0.5 on their
                    // splines.
                    UpdateFootPosition(.5f, .5f);
                }
                //倒车时减小可侧滑角度，保证平衡
                targetMotorcycle.chassisHorizontalLeanLerpMax = minHorizontalLean;



                //特殊动作表现  弯腰
                driver.SetLayerWeight(1, Mathf.MoveTowards(driver.GetLayerWeight(1), 1, footIkControlWeightMoveTowardSpeed * Time.deltaTime));
                //倒车时乘客直立
                SetPassagerDrivingIn(false);

            }
            else
            {

                // Riding forward restores the lean limit captured in Start.
                targetMotorcycle.chassisHorizontalLeanLerpMax = maxHorizontalLean;

                if (moveDriverBodyInHightSpeed)
                {
                    driver.SetFloat("Speed", currentSpeed);


                }
                else
                {
                    driver.SetFloat("Speed", Mathf.Clamp(currentSpeed, 0, animatorHighSpeedValue));
                }
                // Values of magnitude 4 or more switch UpdateFootPosition from spline following to
                // pedal/centre mode.
                UpdateFootPosition(-10, -10);
                // Above fullStateSpeed the layer 1 weight eases toward 0, and the passenger
                // switches to following the driver only once that weight is below 0.5.
                if (targetMotorcycle.Speed >= fullStateSpeed && bendDriverBody)
                {
                    driver.SetLayerWeight(1, Mathf.MoveTowards(driver.GetLayerWeight(1), 0, footIkControlWeightMoveTowardSpeed * Time.deltaTime));
                    if (driver.GetLayerWeight(1) < .5f)
                    {
                        SetPassagerDrivingIn(true);
                    }
                    else
                    {
                        SetPassagerDrivingIn(false);
                    }
                }
                else
                {
                    //恢复直立状态
                    driver.SetLayerWeight(1, Mathf.MoveTowards(driver.GetLayerWeight(1), 1, footIkControlWeightMoveTowardSpeed * Time.deltaTime));

                    //乘客同理
                    SetPassagerDrivingIn(false);
                }

            }



        }
        else
        {
            //未驾驶时回归直立
            driver.SetLayerWeight(1, Mathf.MoveTowards(driver.GetLayerWeight(1), 0, footIkControlWeightMoveTowardSpeed * Time.deltaTime));
            // The rest branch keeps the hands on while entering or driving and releases them
            // otherwise; the feet go to pedal/centre mode.
            if (inDrivingState || inGettingState)
            {
                UpdateHandWeight(1);
            }
            else
            {
                UpdateHandWeight(0);
            }
            UpdateFootPosition(-10, -10);


        }
        #endregion 状态机

    }

    /// <summary>
    /// Clearing Idle enables the riding branch in Update; the start sound follows
    /// starEngineSoundDelay seconds later on unscaled time.
    /// </summary>
    public void StartEngine()
    {
        driver.SetBool("Idle", false);
        DOVirtual.DelayedCall(starEngineSoundDelay, PlayStartEngineSound, true);
    }

    public void PlayStartEngineSound()
    {
        targetMotorcycle.PlayEngineSound(true);
        DOVirtual.DelayedCall(starEngineLoopSoundDelay, PlayEngineSound, true);
    }

    public void PlayEngineSound()
    {
        targetMotorcycle.PlayEngineSound(false);
        // Final link of the startup chain, and the only place here that clears the bike's
        // controlByOther.
        targetMotorcycle.controlByOther = false;
    }

    /// <summary>
    /// Setting Idle moves Update to the rest branch; sounds are not touched.
    /// </summary>
    public void StopEngine()
    {
        driver.SetBool("Idle", true);
    }
    //控制司机脚部模型运行表现

    #region Footsplinemode
    public void UpdateFootPosition(float leftFootPercent, float rightFootPercent)
    {
        // Each foot has two modes. A value under 4 in magnitude is a spline distance that the IK
        // target chases. Any other value (callers pass -10) sends the target to the pedal
        // transform, or to the spline midpoint with the weight fading to 0 when no pedal transform
        // is set.
        CheckRootIkconfigureIndex();

        if (leftFootIKconfigureIndex != -1)
        {
            if (Mathf.Abs(leftFootPercent) < 4)
            {
                //脚普通状态移动
                Vector3 leftfootpos = animatorIKControl.iKConfigures[leftFootIKconfigureIndex].targetTransform.position;
                // The Lerp factor is footIkControlPositionLerpSpeed × frame time, about 30 × 0.016
                // ≈ 0.48 per frame; frames longer than 1/30 s snap straight to the spline point
                // because Lerp clamps at 1.
                leftfootpos = Vector3.Lerp(leftfootpos, footPositionSpline[0].InterpolateByDistance(leftFootPercent), footIkControlPositionLerpSpeed * Time.deltaTime);
                animatorIKControl.iKConfigures[leftFootIKconfigureIndex].targetTransform.position = leftfootpos;
                //转向一致
                animatorIKControl.iKConfigures[leftFootIKconfigureIndex].targetTransform.rotation = Quaternion.Lerp(animatorIKControl.iKConfigures[leftFootIKconfigureIndex].targetTransform.rotation, transform.rotation, footDrivingPositionLerpSpeed * Time.deltaTime);
                // The weight rises only in driving state; otherwise it keeps its current value.
                if (inDrivingState)
                {
                    animatorIKControl.iKConfigures[leftFootIKconfigureIndex].weight = Mathf.MoveTowards(animatorIKControl.iKConfigures[leftFootIKconfigureIndex].weight, 1, footIkControlWeightMoveTowardSpeed * Time.deltaTime);

                }
            }
            else
            {
                // Stored as 0.5 at the end, so a later reverse starts from mid-spline.
                leftFootPercent = .5f;
                //如果目标为null,脚部移动会居中，激活状态时会移动到脚踏板
                if (leftFootDrivingPosition == null)
                {
                    animatorIKControl.iKConfigures[leftFootIKconfigureIndex].targetTransform.position = footPositionSpline[0].InterpolateByDistance(.5f);
                    animatorIKControl.iKConfigures[leftFootIKconfigureIndex].weight = Mathf.MoveTowards(animatorIKControl.iKConfigures[leftFootIKconfigureIndex].weight, 0, footIkControlWeightMoveTowardSpeed * Time.deltaTime);
                }
                else
                {
                    animatorIKControl.iKConfigures[leftFootIKconfigureIndex].targetTransform.position = Vector3.Lerp(animatorIKControl.iKConfigures[leftFootIKconfigureIndex].targetTransform.position, leftFootDrivingPosition.position, footDrivingPositionLerpSpeed * Time.deltaTime);
                    animatorIKControl.iKConfigures[leftFootIKconfigureIndex].targetTransform.rotation = Quaternion.Lerp(animatorIKControl.iKConfigures[leftFootIKconfigureIndex].targetTransform.rotation, leftFootDrivingPosition.rotation, footDrivingPositionLerpSpeed * Time.deltaTime);
                    animatorIKControl.iKConfigures[leftFootIKconfigureIndex].weight = Mathf.MoveTowards(animatorIKControl.iKConfigures[leftFootIKconfigureIndex].weight, 1, footIkControlWeightMoveTowardSpeed * Time.deltaTime);
                }

            }
        }
        // Mirrors the left-foot logic using footPositionSpline[1] and the right-foot fields.
        if (rightFootIKconfigureIndex != -1)
        {
            if (Mathf.Abs(rightFootPercent) < 4)
            {
                //脚普通状态移动
                Vector3 rightfootpos = animatorIKControl.iKConfigures[rightFootIKconfigureIndex].targetTransform.position;
                rightfootpos = Vector3.Lerp(rightfootpos, footPositionSpline[1].InterpolateByDistance(rightFootPercent), footIkControlPositionLerpSpeed * Time.deltaTime);
                animatorIKControl.iKConfigures[rightFootIKconfigureIndex].targetTransform.position = rightfootpos;
                //转向一致
                animatorIKControl.iKConfigures[rightFootIKconfigureIndex].targetTransform.rotation = Quaternion.Lerp(animatorIKControl.iKConfigures[rightFootIKconfigureIndex].targetTransform.rotation, transform.rotation, footDrivingPositionLerpSpeed * Time.deltaTime);
                if (inDrivingState)
                {
                    animatorIKControl.iKConfigures[rightFootIKconfigureIndex].weight = Mathf.MoveTowards(animatorIKControl.iKConfigures[rightFootIKconfigureIndex].weight, 1, footIkControlWeightMoveTowardSpeed * Time.deltaTime);

                }
            }
            else
            {
                rightFootPercent = .5f;
                if (rightFootDrivingPosition == null)
                {
                    animatorIKControl.iKConfigures[rightFootIKconfigureIndex].targetTransform.position = footPositionSpline[1].InterpolateByDistance(.5f);
                    animatorIKControl.iKConfigures[rightFootIKconfigureIndex].weight = Mathf.MoveTowards(animatorIKControl.iKConfigures[rightFootIKconfigureIndex].weight, 0, footIkControlWeightMoveTowardSpeed * Time.deltaTime);
                }
                else
                {
                    animatorIKControl.iKConfigures[rightFootIKconfigureIndex].targetTransform.position = Vector3.Lerp(animatorIKControl.iKConfigures[rightFootIKconfigureIndex].targetTransform.position, rightFootDrivingPosition.position, footDrivingPositionLerpSpeed * Time.deltaTime);
                    animatorIKControl.iKConfigures[rightFootIKconfigureIndex].targetTransform.rotation = Quaternion.Lerp(animatorIKControl.iKConfigures[rightFootIKconfigureIndex].targetTransform.rotation, rightFootDrivingPosition.rotation, footDrivingPositionLerpSpeed * Time.deltaTime);
                    animatorIKControl.iKConfigures[rightFootIKconfigureIndex].weight = Mathf.MoveTowards(animatorIKControl.iKConfigures[rightFootIKconfigureIndex].weight, 1, footIkControlWeightMoveTowardSpeed * Time.deltaTime);
                }

            }
        }
        // Saved for the next frame's reversing step, which builds on these values.
        leftFootCurrentTfPosition = leftFootPercent;
        rightFootCurrentTfPosition = rightFootPercent;

    }

    void CheckRootIkconfigureIndex()
    {
        //初始化时找出脚部IK的下标
        if (leftFootIKconfigureIndex == -1 || rightFootIKconfigureIndex == -1)
        {
            // Scans only while either index is -1. If a goal appears more than once, the last
            // match wins. A missing goal leaves -1, so the scan repeats on every call.
            for (int i = 0; i < animatorIKControl.iKConfigures.Count; i++)
            {

                if (animatorIKControl.iKConfigures[i].targetIk == AvatarIKGoal.LeftFoot)
                {
                    leftFootIKconfigureIndex = i;
                }
                if (animatorIKControl.iKConfigures[i].targetIk == AvatarIKGoal.RightFoot)
                {
                    rightFootIKconfigureIndex = i;
                }

            }
        }
    }

    /// <summary>
    /// Treats iKConfigures entries 0 and 1 as the hand goals, and leaves entry 0 alone while
    /// inCheeringFlag is set. Weights ease at footIkControlWeightMoveTowardSpeed per second (2 by
    /// default, so 0 to 1 in 0.5 s) unless immediatly snaps them.
    /// </summary>
    public void UpdateHandWeight(float targetHandWeight, bool immediatly = false)
    {

        if (!immediatly)
        {
            if (!inCheeringFlag)
            {
                animatorIKControl.iKConfigures[0].weight = Mathf.MoveTowards(animatorIKControl.iKConfigures[0].weight, targetHandWeight, footIkControlWeightMoveTowardSpeed * Time.deltaTime);
            }
            animatorIKControl.iKConfigures[1].weight = Mathf.MoveTowards(animatorIKControl.iKConfigures[1].weight, targetHandWeight, footIkControlWeightMoveTowardSpeed * Time.deltaTime);
        }
        else
        {
            if (!inCheeringFlag)
            {
                animatorIKControl.iKConfigures[0].weight = targetHandWeight;
            }
            animatorIKControl.iKConfigures[1].weight = targetHandWeight;
        }

    }
    #endregion Footsplinemode

    //驾驶状态判断
    public bool GetDrivingState()
    {
        AnimatorStateInfo currentStateInfo = driver.GetCurrentAnimatorStateInfo(0);
        AnimatorStateInfo nextStateInfo = driver.GetNextAnimatorStateInfo(0);

        // Checks both the current state and the state being transitioned to on layer 0, so a blend
        // into a riding state already counts; the countdown test makes this true for good once
        // startHandWeightDelayTime is negative.
        if (currentStateInfo.IsName("MotorBikeStand") || currentStateInfo.IsName("Reversing") || currentStateInfo.IsName("Driving")
            ||
            nextStateInfo.IsName("MotorBikeStand") || nextStateInfo.IsName("Reversing") || nextStateInfo.IsName("Driving") ||
            startHandWeightDelayTime < 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //乘车判断
    public bool GetGettingIn()
    {
        AnimatorStateInfo currentStateInfo = driver.GetCurrentAnimatorStateInfo(0);
        AnimatorStateInfo nextStateInfo = driver.GetNextAnimatorStateInfo(0);

        // True during the enter animation or during a transition into it.
        if (currentStateInfo.IsName("MotorbikeEnterFromLeft") || nextStateInfo.IsName("MotorbikeEnterFromLeft"))
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    /// NotificationCenter calls this for OutSide. When a doll is kept, it swaps the IK rig for the
    /// doll moved to the scene root. It also flags death so that currentSpeed decays in Update.
    /// </summary>
    void OutSide(NotificationCenter.Notification note)
    {
        if (dollDriver != null)
        {
            dollDriver.transform.parent = null;
            dollDriver.SetActive(true);
            animatorIKControl.gameObject.SetActive(false);
        }
        inDeathState = true;

    }

    /// <summary>
    /// Forwards to the passenger-template IK control, not to the current passenger.
    /// </summary>
    public void SetPassagerIkControlWeight(float targetHeigh)
    {
        passagerAnimatorIKControl.SetIkControlWeight(targetHeigh);
    }

    //平滑速度方向
    public float SmoothCtrl(Animator currentAnimator, float target, float maxDelta, float maxOffset)
    {
        // Moves the shared value at most maxDelta toward target, then clamps it to 1 ± maxOffset:
        // from 1 toward 2 with maxDelta 0.032 it becomes 1.032. Driver and passenger calls in the
        // same frame each continue from the other's result.
        tempPassagerCtrlDir = Mathf.Clamp(Mathf.MoveTowards(tempPassagerCtrlDir, target, maxDelta), 1 - maxOffset, 1 + maxOffset);
        return tempPassagerCtrlDir;
    }

    //乘客驾驶控制
    void SetPassagerDrivingIn(bool drivingForwardFlag)
    {
        // Has no effect unless a passenger is assigned and isGetOn is set.
        if (_currentPassager != null && _currentPassager.isGetOn)
        {
            //不前进时  维持
            if (!drivingForwardFlag)
            {
                // Hold mode: Speed gets the negated speed as in the driver's reversing, CtrlDir
                // eases to centre, and layer 1 copies the driver's weight.
                _currentPassager.passagerIkAnimator.animator.SetFloat("Speed", -currentSpeed);
                _currentPassager.passagerIkAnimator.animator.SetFloat("CtrlDir", SmoothCtrl(_currentPassager.passagerIkAnimator.animator, 1, passagerActionSpeedScale * Time.deltaTime, passagerTurnnActionScale));

                _currentPassager.passagerIkAnimator.animator.SetLayerWeight(1, driver.GetLayerWeight(1));
            }
            //否则就让他与司机动作一致
            else
            {
                // Follow mode applies the same Speed cap rule as the driver, but uses the
                // passenger's own flag.
                if (movePassagerBodyInHightSpeed)
                {
                    _currentPassager.passagerIkAnimator.animator.SetFloat("Speed", currentSpeed);
                }
                else
                {
                    _currentPassager.passagerIkAnimator.animator.SetFloat("Speed", Mathf.Clamp(currentSpeed, 0, animatorHighSpeedValue));
                }
                // Uses the ctrl value read at the start of this frame's Update.
                _currentPassager.passagerIkAnimator.animator.SetFloat("CtrlDir", SmoothCtrl(_currentPassager.passagerIkAnimator.animator, ctrl + 1, passagerActionSpeedScale * Time.deltaTime, passagerTurnnActionScale));
                _currentPassager.passagerIkAnimator.animator.SetLayerWeight(1, driver.GetLayerWeight(1));
            }
        }
    }


    [ContextMenu("GetWheelSkids")]
    public void GetWheelSkids()
    {
        // Context-menu action that replaces the list with every RMCWheelSkidmarks found under this
        // object.
        wheelSkids.Clear();
        wheelSkids.AddRange(gameObject.GetComponentsInChildren<RMCWheelSkidmarks>());
    }

    public void ToggleWheelSkidAnyway(bool flag)
    {
        // Only forwards the flag to the bike.
        targetMotorcycle.skidAnyWay = flag;
    }
}
