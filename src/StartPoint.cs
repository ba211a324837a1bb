using UnityEngine;

public class StartPoint : MonoBehaviour
{

    void Awake()
    {
        // This is posted in Awake so that listeners registered earlier can take the start point
        // before any Start runs.
        NotificationCenter.DefaultCenter.PostNotification(this, "SetStartPoint");
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
