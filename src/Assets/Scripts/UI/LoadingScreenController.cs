/*
 * Keeps the loading screen alive across scene loads and spins the assigned ball around the world
 * up axis at rotationSpeed degrees per second.
 */
using UnityEngine;

namespace PinAway.UI
{
    public class LoadingScreenController : MonoBehaviour
    {
        [SerializeField] Transform bowlingBall;
        [SerializeField] float rotationSpeed;

        void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        void Update()
        {
            bowlingBall.Rotate(Vector3.up, rotationSpeed * Time.deltaTime);
        }
    }
}
