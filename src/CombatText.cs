/*
 * Keeps a text object that is a child of an Emerald_AI agent turned to face the main camera and
 * scaled by distance. This only happens while the agent detects visually or behaves as a
 * companion.
 */
using UnityEngine;

public class CombatText : MonoBehaviour
{
    Camera m_Camera;
    Vector3 GlobalScale;
    Emerald_AI EmeraldComponent;

    void Start ()
    {
        EmeraldComponent = transform.parent.GetComponent<Emerald_AI>();
        m_Camera = Camera.main;
        GlobalScale = EmeraldComponent.transform.localScale;
    }

    void Update ()
    {
        if (EmeraldComponent.CurrentDetectionRef == Emerald_AI.DetectionType.Visual || EmeraldComponent.BehaviorRef == Emerald_AI.CurrentBehavior.Companion)
        {
            transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward, m_Camera.transform.rotation * Vector3.up);

            float dist = Vector3.Distance(m_Camera.transform.position, transform.position);

            if (dist < 40f && dist > 15f)
            {
                // Dividing by the parent's scale makes the size depend on distance only. At 20
                // units with a parent scale of 1, the local scale is 1.7. Outside the 15–40 range,
                // the last scale stays.
                transform.localScale = new Vector3((dist * 0.085f) / GlobalScale.x, (dist * 0.085f) / GlobalScale.y, (dist * 0.085f) / GlobalScale.z);
            }
        }
    }
}
