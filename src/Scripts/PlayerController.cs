/*
 * Moves the player's rigidbody from the input direction using velocity-change forces. It plays a
 * rolling sound while the transform keeps changing and drains health while the enemies report the
 * player as detected. Initialize must be called with the game context to subscribe to input and
 * enemy events; until then moveDirection stays zero and no damage is taken.
 */
using DG.Tweening;
using PinAway.Health;
using PinAway.Input;
using UnityEngine;

namespace PinAway.Pin
{
    public class PlayerController : MonoBehaviour
    {
        [SerializeField] Rigidbody rigidbody;
        [SerializeField] HealthController healthController;
        public HealthController HealthController => healthController;
    
        [SerializeField] float moveSpeed;

        [SerializeField]
        AudioSource rolling;
    
        const float TakingDamageInterval = 0.1f;

        IGameContext gameContext;
    
        Vector3 moveDirection;

        Sequence losingHealthSequence;
    
        void Start()
        {
            // Replaces any serialized rigidbody reference with the Rigidbody on this GameObject.
            rigidbody = GetComponent<Rigidbody>();
        }

        public void Initialize(IGameContext gameContext)
        {
            this.gameContext = gameContext;
            gameContext.InputListener.OnMove += InputListener_OnMove;
            gameContext.EnemiesManager.OnPlayerDetected += EnemiesManager_OnPlayerDetected;
            gameContext.EnemiesManager.OnPlayerLost += EnemiesManager_OnPlayerLost;
        }

        void FixedUpdate()
        {
            // hasChanged is reset on every physics step, so isMoving means the transform changed
            // since the previous FixedUpdate.
            if (transform.hasChanged)
            {
                isMoving = true;
                transform.hasChanged = false;
            }
            else
            {
                isMoving = false;
            }
            
            Move();
        }
        bool once = false;
        bool isMoving = false;
        void Move()
        {
            // Force is only added while speed is below moveSpeed. This early return also skips the
            // rolling-sound update for that step.
            if (rigidbody.velocity.magnitude >= moveSpeed)
                return;

            // Input x maps to world X and input y to world Z. For example, a move of (1, 0.5) with
            // moveSpeed 10 and a 0.02 s step adds a velocity change of (0.2, 0, 0.1).
            var moveForce = Vector3.forward * moveDirection.z + Vector3.right * moveDirection.x;
            rigidbody.AddForce(moveForce * moveSpeed * Time.deltaTime, ForceMode.VelocityChange);

            if (isMoving)
            {
                // once keeps Play from restarting the clip on every step while moving; it is
                // cleared when movement stops.
                if (once == false)
                {
                    rolling.Play();
                    once = true;
                }
            }
            else
            {
                rolling.Stop();
                once = false;
            }
        }

        void InputListener_OnMove(Vector2 move)
        {
            moveDirection = new Vector3(move.x, 0, move.y);
        }

        void EnemiesManager_OnPlayerDetected()
        {
            // Starts an endlessly looping sequence that calls TakeDamage(1), delayed by
            // TakingDamageInterval. It keeps running until OnPlayerLost kills the stored sequence.
            losingHealthSequence = DOTween.Sequence()
                .AppendCallback(() => healthController.TakeDamage(1))
                .SetDelay(TakingDamageInterval)
                .SetLoops(-1);
        }
    
        void EnemiesManager_OnPlayerLost()
        {
            losingHealthSequence?.Kill();
        }
    }
}
