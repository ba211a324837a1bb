// Stand-in for the Realistic Motorcycle Controller (not the real library): a plain bike that drives its Rigidbody straight ahead from the inputs.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class RMCRealisticMotorcycleController : MonoBehaviour
{
    /// <summary>While set, only UpdateInputs drives the bike; the rider clears it once the engine runs.</summary>
    public bool controlByOther = true;
    /// <summary>Top speed in world units per second, reached at full throttle.</summary>
    public float maxSpeed = 30f;
    public float chassisHorizontalLeanLerpMax = 30f;
    public float fullStateSpeed = 60f;
    public bool skidAnyWay;

    public float throttleInput;
    public float steerInput;
    public bool brakeInput;
    /// <summary>Set by PlayEngineSound: the start sound played, the running loop playing.</summary>
    public bool engineStartSoundPlayed;
    public bool engineSoundPlaying;

    Rigidbody rigid;

    public void UpdateInputs(float throttle, float steer, bool brake)
    {
        throttleInput = throttle;
        steerInput = steer;
        brakeInput = brake;
    }

    public float GetSteerInput
    {
        get { return steerInput; }
    }

    public Rigidbody GetRigid
    {
        get
        {
            if (rigid == null) rigid = GetComponent<Rigidbody>();
            return rigid;
        }
    }

    /// <summary>Speed in km/h.</summary>
    public float Speed
    {
        get { return GetRigid != null ? GetRigid.velocity.magnitude * 3.6f : 0f; }
    }

    /// <summary>true: the one-off start sound; false: the running engine loop.</summary>
    public void PlayEngineSound(bool startSound)
    {
        Debug.Log(startSound ? "RMC: engine start sound" : "RMC: engine loop sound");
        if (startSound) engineStartSoundPlayed = true;
        else engineSoundPlaying = true;
    }

    void Update()
    {
        if (!controlByOther)
        {
            UpdateInputs(CrossPlatformInputManager.GetAxis("Vertical"), CrossPlatformInputManager.GetAxis("Horizontal"), false);
        }
        if (GetRigid != null)
        {
            GetRigid.velocity = transform.forward * (brakeInput ? 0f : throttleInput * maxSpeed);
        }
    }
}

/// <summary>Skid marks of one wheel; nothing is drawn here.</summary>
public class RMCWheelSkidmarks : MonoBehaviour
{
}
