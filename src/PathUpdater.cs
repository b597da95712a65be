#pragma warning disable 108
#pragma warning disable 114
#pragma warning disable 219
#pragma warning disable 162

/// <summary>
/// Destination route point switching collider.
/// Left route cars and right route cars travel the points in opposite order,
/// so the next point is counted down on the left route and up on the right route.
/// </summary>
[System.Serializable]
public class PathUpdater : UnityEngine.MonoBehaviour
{
    public bool isLeft = default(bool);
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
    /// <summary>
    /// The name of this GameObject must parse as an integer waypoint number. Points run 1 to 82,
    /// and the numbering wraps at both ends.
    /// </summary>
    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (((UnityEngine.Component)other).tag == "Traffic")
        {
            var next = 0;
            if (isLeft)
            {
                // On the left route, point 1 gives 0, which wraps to 82. Any other name N gives
                // N-1.
                next = UnityScript.Lang.UnityBuiltins.parseInt(((UnityEngine.Object)((UnityEngine.Component)this).gameObject).name) - 1;
                if (next == 0)
                    next = 82;
                UnityEngine.Debug.Log(((object)Boo.Lang.Runtime.RuntimeServices.op_Addition("Set", (object)next)));
            }
            else
            {
                // On the right route, point 82 gives 83, which wraps to 1. Any other name N gives
                // N+1.
                next = UnityScript.Lang.UnityBuiltins.parseInt(((UnityEngine.Object)((UnityEngine.Component)this).gameObject).name) + 1;
                if (next == 83)
                    next = 1;
            }
            ((UnityEngine.Component)other).SendMessage("SetTarget", (object)next);
        }
    }
}
