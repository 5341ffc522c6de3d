/// <summary>
/// A serializable MonoBehaviour holding nothing but an empty virtual Main method to override.
/// </summary>
[System.Serializable]
public class J_EasyTouchTemplate : UnityEngine.MonoBehaviour
{
    public virtual void Main()
    {
    }
}
