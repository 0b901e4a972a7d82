/*
 * When a collider tagged as the player enters this trigger, sets the public isWinning flag and
 * shows the assigned win panel.
 */
using UnityEngine;

namespace PinAway
{
    public class DetectWin : MonoBehaviour
    {
        public bool isWinning = false;

        [SerializeField] private GameObject winPanel;

        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.CompareTag(Tags.Player))
            {
                isWinning = true;
                winPanel.SetActive(true);
            }
        }
    }
}
