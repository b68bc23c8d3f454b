// Stand-in for Emerald AI: the two states CombatText reads, and the object pool that takes
// despawned objects back (inactive).
using UnityEngine;

public class Emerald_AI : MonoBehaviour
{
    public enum DetectionType { Trigger, Visual }
    public enum CurrentBehavior { Passive, Companion }

    public DetectionType CurrentDetectionRef;
    public CurrentBehavior BehaviorRef;
}

public static class EmeraldObjectPool
{
    public static void Despawn(GameObject obj) => obj.SetActive(false);
}
