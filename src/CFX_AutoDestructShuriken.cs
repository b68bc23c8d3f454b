/*
 * Once enabled, checks the attached particle system every half second. When no particles are left,
 * it either deactivates or destroys the object, depending on OnlyDeactivate, and then stops
 * checking.
 */
using System.Collections;
using UnityEngine;




    [RequireComponent(typeof(ParticleSystem))]
    public class CFX_AutoDestructShuriken : MonoBehaviour
    {
        public bool OnlyDeactivate;

        void OnEnable()
        {
            StartCoroutine("CheckIfAlive");
        }

        IEnumerator CheckIfAlive()
        {
            ParticleSystem ps = GetComponent<ParticleSystem>();

            while (ps != null)
            {
                yield return new WaitForSeconds(0.5f);
                // IsAlive(true) also counts child particle systems, so the object stays until
                // every nested system has finished.
                if (!ps.IsAlive(true))
                {
                    if (OnlyDeactivate)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                        Destroy(gameObject);
                    break;
                }
            }
        }
    }
