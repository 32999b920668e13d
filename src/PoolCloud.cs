using System.Collections.Generic;
using SkyGameKit;
using UnityEngine;

/// <summary>
/// The background clouds, drifting down at speed units per second until onStop.
/// </summary>
public class PoolCloud : SgkSingleton<PoolCloud>
{
    public bool onStop;
    public float speed = 1f;
    public List<GameObject> clouds = new List<GameObject>();

    void Update()
    {
        if (!onStop)
        {
            foreach (GameObject cloud in clouds)
            {
                cloud.transform.Translate(new Vector3(0, -speed * Time.deltaTime));
            }
        }
    }
}
