/*
 * Tracks an integer health value that starts at the serialized maximum in Awake, lowers it on each
 * hit and reports every change, then clamps it to zero and raises OnDeath once.
 */
using System;
using UnityEngine;

namespace PinAway.Health
{
    public class HealthController : MonoBehaviour
    {
        [SerializeField] int maxHealth = 100;
        public int CurrentHealth { get; private set; }
        public int MaxHealth => maxHealth;
    
        bool isDead;
        public event Action<int> OnHealthChanged;
        public event Action OnDeath;

        void Awake()
        {
            CurrentHealth = maxHealth;
        }

        public void TakeDamage(int damage)
        {
            CurrentHealth -= damage;
            OnHealthChanged?.Invoke(CurrentHealth);
        
            // OnHealthChanged has already received the unclamped value: with 5 health and 8
            // damage, subscribers get -3 before it is set to 0. After death, later hits return
            // here, so CurrentHealth can go below zero without OnDeath firing again.
            if (CurrentHealth > 0 || isDead == true)
                return;

            CurrentHealth = 0;
            isDead = true;
            OnDeath?.Invoke();
        }
    }
}
