/*
 * Steps the attached particle system by real frame time while time scale is below 0.01.
 */
using UnityEngine;


    public class UnscaledTimeParticle : MonoBehaviour
    {
        private void Update()
        {
            if (Time.timeScale < 0.01f)
            {
                GetComponent<ParticleSystem>().Simulate(Time.unscaledDeltaTime, true, false);
            }
        }
    }
