// Stand-in for the Malbers Animations horse controller: the horse (Animal) only keeps the gait the
// scripts choose, and the horse-and-cart rig (PullingHorses) is a plain component.
using UnityEngine;

namespace MalbersAnimations
{
    public class Animal : MonoBehaviour
    {
        bool walk, run;

        /// <summary>Walking; setting it selects this gait and clears the other.</summary>
        public bool Speed2
        {
            get => walk;
            set { walk = value; if (value) { run = false; print(name + " walks"); } }
        }

        /// <summary>Running; setting it selects this gait and clears the other.</summary>
        public bool Speed3
        {
            get => run;
            set { run = value; if (value) { walk = false; print(name + " runs"); } }
        }
    }
}

namespace MalbersAnimations.HAP
{
    public class PullingHorses : MonoBehaviour { }
}
