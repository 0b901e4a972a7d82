/*
 * Initializes MainApplication on Awake unless it already reports itself initialized.
 */
using UnityEngine;

namespace PinAway
{
    public class Loader : MonoBehaviour
    {
        void Awake()
        {
            if (MainApplication.Initialized == false)
                MainApplication.Initialize();
        }
    }
}
