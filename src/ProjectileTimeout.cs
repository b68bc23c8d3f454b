/*
 * Counts time while enabled and passes the object to EmeraldObjectPool.Despawn once TimeoutSeconds
 * have passed. Disabling resets the count.
 */
using UnityEngine;

public class ProjectileTimeout : MonoBehaviour
{
    public float TimeoutSeconds = 3f;
    float Timer;

    void Update ()
    {
        Timer += Time.deltaTime;
        if (Timer >= TimeoutSeconds)
        {
            EmeraldObjectPool.Despawn(gameObject);
        }
    }

    void OnDisable ()
    {
        Timer = 0f;
    }
}
