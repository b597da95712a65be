/*
 * Trigger zone that clears objects passing through: gems and health pickups are deactivated at
 * once with their children, and traffic cars are deactivated two seconds after they enter.
 */
#pragma warning disable 108
#pragma warning disable 114
#pragma warning disable 219
#pragma warning disable 162

[System.Serializable]
public class TrafficDestroyer : UnityEngine.MonoBehaviour
{
    public virtual System.Collections.IEnumerator OnTriggerEnter(UnityEngine.Collider other)
    {
        if (((UnityEngine.Component)other).tag == "Gem" || ((UnityEngine.Component)other).gameObject.tag == "Health")
            ((UnityEngine.Component)other).gameObject.SetActiveRecursively(false);
        else if (((UnityEngine.Component)other).tag == "Traffic")
        {
            // Unity runs an IEnumerator OnTriggerEnter as a coroutine, so this wait does not hold
            // up other triggers.
            yield return new UnityEngine.WaitForSeconds(2f);
            ((UnityEngine.Component)other).gameObject.SetActive(false);
        }
    }
}
