using System;
using UnityEngine;

/// <summary>
/// Trigger volume that tells an AudioHandler whether the player car is inside the cave.
/// </summary>
[Serializable]
public class Cave_ReverbZone : MonoBehaviour
{
    public GameObject source;
    bool inCave;
    float defaultVolume;
    
    // get the current audio sound track volume
    public virtual void Start()
    {
        // source must carry an AudioHandler, and its music volume is captured once here.
        this.defaultVolume = this.source.GetComponent<AudioHandler>().musicVolume;
    }

    // if the car enters the cave, flag it on the audio handler
    public virtual void OnTriggerEnter(Collider collision)
    {
        // Only colliders tagged Player change the flag, and anything else passing through is
        // ignored.
        if (collision.tag == "Player") {
            this.source.GetComponent<AudioHandler>().inCave = true;
        }
    }

    // clear the flag on exit
    public virtual void OnTriggerExit(Collider collision)
    {
        if (collision.tag == "Player") {
            this.source.GetComponent<AudioHandler>().inCave = false;
        }
    }

    public virtual void Main()
    {
    }
}
