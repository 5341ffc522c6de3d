[System.Serializable]
public partial class TimedObjectDestructor1 : UnityEngine.MonoBehaviour
{
    public float timeOut;
    public bool detachChildren;

    public TimedObjectDestructor1()
    {
        timeOut = 1.0f;
    }

    public virtual void Awake()
    {
        // Schedules DestroyNow by name to run timeOut seconds after Awake, one second unless
        // changed.
        Invoke("DestroyNow", timeOut);
    }

    public virtual void DestroyNow()
    {
        // Only when set are the children unparented, so they survive the destruction below.
        if (detachChildren)
        {
            transform.DetachChildren();
        }
        UnityEngine.Object.DestroyObject(gameObject);
    }
    public virtual void Main()
    {
    }
}
