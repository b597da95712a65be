/*
 * Adds and removes track pieces by waypoint number: a match in addPointIndexes spawns the
 * trackPatches prefab at the same array position, and a match in removePointIndexes destroys the
 * scene object named after that position.
 */
using System;
using UnityEngine;

[Serializable]
public class TrackGenerator : MonoBehaviour
{
    public GameObject[] trackPatches;
    public int[] addPointIndexes;
    public int[] removePointIndexes;

    public virtual void Start ()
    {
    }

    public virtual void Update ()
    {
    }

    public virtual void UpdateTracks (int wayPointNumber)
    {
        // A waypoint in addPointIndexes wins, and the remove list is searched only when no add
        // entry matches; both lookups return the first matching position or -1.
        var addIndex = findAddTrackIndex(wayPointNumber);
        if(addIndex >= 0)
        {
            var currentPatch = (GameObject)Instantiate(trackPatches[addIndex], trackPatches[addIndex].transform.position, Quaternion.identity);
            // Cuts the name at the first '(' so the "(Clone)" suffix Unity appends to instantiated
            // objects is dropped.
            currentPatch.name = currentPatch.name.Split("("[0])[0];
        }
        else
        {
            var removeIndex = findRemoveTrackIndex(wayPointNumber);
            if(removeIndex >= 0)
            {
                Debug.Log(String.Concat("Remove Command Set_0", (removeIndex + 1)));
                // Index 0 looks for "Set_01", index 2 for "Set_03".
                var g = GameObject.Find("Set_0" + (removeIndex + 1));
                if(g)
                {
                    Destroy(g);
                }
            }
        }
    }

    public virtual int findAddTrackIndex (int number)
    {
        for(int i = 0; i < addPointIndexes.Length; ++i)
        {
            if(number == addPointIndexes[i])
            {
                return i;
            }
        }
        return -1;
    }

    public virtual int findRemoveTrackIndex (int number)
    {
        for(int i = 0; i < removePointIndexes.Length; ++i)
        {
            if(number == removePointIndexes[i])
            {
                return i;
            }
        }
        return -1;
    }

    public virtual void Main ()
    {
    }

}
