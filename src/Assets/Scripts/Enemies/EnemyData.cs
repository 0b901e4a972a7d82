/*
 * Designer-editable asset holding one enemy kind's settings: a destination pick-up radius and
 * field-of-view parameters, namely angle, ray count, radius, and player and obstacle layer masks,
 * all exposed read-only.
 */
using UnityEngine;

namespace PinAway.Enemies
{
	[CreateAssetMenu(fileName = "Enemy Data")]
	public class EnemyData : ScriptableObject
	{
		[SerializeField] private EnemyType enemyType;
		[SerializeField] private float destinationPickUpRadius;
		
		/// <summary>
		/// The 0 to 360 degree limit applies only in the Inspector; values set from code are not
		/// clamped.
		/// </summary>
		[Header("FOV"), Range(0f, 360f), SerializeField] private float angle;
		[SerializeField] private int rayCount;
		[SerializeField] private float radius;
		[SerializeField] private LayerMask playerLayerMask;	
		[SerializeField] private LayerMask obstacleLayerMask;

		public EnemyType EnemyType => enemyType;
		public float DestinationPickUpRadius => destinationPickUpRadius;

		public float FOVAngle => angle;
		public int FOVRayCount => rayCount;
		public float FOVRadius => radius;
		public LayerMask FOVPlayerLayerMask => playerLayerMask;
		public LayerMask FOVObstacleLayerMask => obstacleLayerMask;
	}
}
