/*
 * Track section switch at a numbered point: when the player car first enters its trigger, it
 * enables one track object and disables another, once per enable. On enable, the number parsed
 * from the object's name is checked against the current achievement number; for 16, 20, 24 and 28
 * within the listed achievement ranges, the ground object is shown and this switch is destroyed
 * instead.
 */
#pragma warning disable 108
#pragma warning disable 114
#pragma warning disable 219
#pragma warning disable 162

[System.Serializable]
public class TrackEnabler : UnityEngine.MonoBehaviour
{
    public bool actionDone = default(bool);
    public UnityEngine.GameObject enableTrack = default(UnityEngine.GameObject);
    public UnityEngine.GameObject disableTrack = default(UnityEngine.GameObject);
    public UnityEngine.GameObject ground = default(UnityEngine.GameObject);
    public virtual void Start()
    {
    }
	
    public virtual void OnEnable()
    {
        // Re-enabling the object re-arms the trigger.
        actionDone = false;
        var number = UnityScript.Lang.UnityBuiltins.parseInt(((UnityEngine.Object)((UnityEngine.Component)this).gameObject).name);
        // Example: an object named "20" with achievement 3 meets the second check, so the ground
        // is shown and the switch removed; with achievement 6 it stays.
        if (number == 16 && Constants.currentAcheivementNumber == 1)
        {
            ground.SetActive(true);
            // Destroy takes effect at the end of the frame, so the rest of this method still runs.
            UnityEngine.Object.Destroy(((UnityEngine.Object)((UnityEngine.Component)this).gameObject)); //if the ramp is already occurred then remove the ramp..
        }
        else if (number == 20 && Constants.currentAcheivementNumber <= 5)
        {
            ground.SetActive(true);
            UnityEngine.Object.Destroy(((UnityEngine.Object)((UnityEngine.Component)this).gameObject));
        }
        else if (number == 24 && Constants.currentAcheivementNumber <= 10)
        {
            ground.SetActive(true);
            UnityEngine.Object.Destroy(((UnityEngine.Object)((UnityEngine.Component)this).gameObject));
        }
        else if (number == 28 && Constants.currentAcheivementNumber <= 14)
        {
            ground.SetActive(true);
            UnityEngine.Object.Destroy(((UnityEngine.Object)((UnityEngine.Component)this).gameObject));
        }
        
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (((UnityEngine.Component)other).gameObject.tag == "PlayerCar" && !actionDone)
        {
            actionDone = true;
            // Either track reference may be left unassigned; an empty one is skipped.
            if ((bool)((UnityEngine.Object)enableTrack))
                enableTrack.SetActive(true);
            if ((bool)((UnityEngine.Object)disableTrack))
                disableTrack.SetActive(false);

        }       
    }

}
