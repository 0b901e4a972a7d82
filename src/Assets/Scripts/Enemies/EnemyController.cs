/*
 * Base enemy behaviour: the enemy wanders between random NavMesh points, pauses between them, and
 * chases the player while a fan of raycasts can see them. Initialize must run first. It fetches
 * the per-type data and builds a field-of-view mesh that is not parented to the enemy. Each Update
 * waits until MainApplication is initialized, then rebuilds that mesh. The rebuild also sets or
 * clears seesPlayer and raises the detection events. Update then plays sounds and either chases
 * the player or handles arriving and relaxing. Subclasses only choose the EnemyType.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

namespace PinAway.Enemies
{
	public abstract class EnemyController : MonoBehaviour
	{
		[SerializeField] private NavMeshAgent agent;
		[SerializeField] private Animator animator;
		[SerializeField] private float relaxTime = 1f;
		[SerializeField] private AudioSource walkingSound;
		[SerializeField] private AudioSource hit;
		private bool isMoving;
		/// <summary>
		/// once and hitOnce make each sound start once when its condition turns on, rather than
		/// every frame, and reset when it turns off.
		/// </summary>
		private bool once;
		private bool hitOnce;
		
		[Header("FOV")]
		[SerializeField] private GameObject fovMeshObject;
		
		private IGameContext gameContext;
		private EnemyData enemyData;

		private MeshFilter fovMeshFilter;
		private MeshRenderer fovMeshRenderer;
		private Mesh fovMesh;
		
		private float startedRelaxingTime;
		private bool isWalking;
		
		private bool seesPlayer;
		
		static readonly int SeesPlayer = Shader.PropertyToID("_SeesPlayer");
		
		protected abstract EnemyType EnemyType { get; }

		public event Action OnPlayerDetected;
		public event Action OnPlayerLost;
		
		public void Initialize(IGameContext gameContext)
		{
			this.gameContext = gameContext;
			enemyData = ApplicationContext.GameData.EnemiesData[EnemyType];
			
			CreateFOVMesh();
			SetRandomDestination();
		}

		private void Update()
		{
			if (!MainApplication.Initialized)
			{
				return;
			}

			UpdateFOVMesh();

			// hasChanged is cleared after reading, so next frame it reports only changes made
			// since now.
			if (transform.hasChanged)
			{
				isMoving = true;
				transform.hasChanged = false;
			}
			else 
				isMoving = false;
			PlaySounds();
			
			if (seesPlayer)
			{
				isWalking = true;
				agent.SetDestination(gameContext.PlayerController.transform.position);
				return;
			}
			
			// The agent is still travelling to its destination, so the arrival and relax logic
			// waits.
			if (agent.remainingDistance > agent.stoppingDistance) return;

			// Runs only on the first frame after arrival: it stamps when relaxing began and stops
			// the walk animation.
			if (isWalking)
			{
				isWalking = false;
				startedRelaxingTime = Time.time;
				
				animator.SetFloat(AnimationConstants.Enemy.Speed, 0f);
			}

			// With relaxTime 1 and arrival at time 10.0, a new destination is picked on the first
			// frame after 11.0.
			if (Time.time - startedRelaxingTime > relaxTime)
			{
				SetRandomDestination(); 
			}
		}

		private void PlaySounds()
		{
			if (isMoving)
			{
				if (!once)
				{
					walkingSound.Play();
					once = true;
				}
			}
			else
			{
				walkingSound.Stop();
				once = false;
			}

			if (isWalking)
			{
				if (!hitOnce)
				{
					hit.Play();
					hitOnce = true; 
				}
			}
			else
            {
                hit.Stop();
                hitOnce = false; 
            }
		}

		#region FOV

		private void CreateFOVMesh()
		{
			// Instantiate FOV mesh without parenting it to the enemy
			var fovMeshGameObject = Instantiate(fovMeshObject, transform.position, Quaternion.identity);
			
			fovMeshFilter = fovMeshGameObject.GetComponent<MeshFilter>();
			fovMeshRenderer = fovMeshGameObject.GetComponent<MeshRenderer>();
			fovMesh = new Mesh();
			fovMeshFilter.mesh = fovMesh;
		}

		private void UpdateFOVMesh()
		{
			Vector3 GetVectorFromAngle(float angle)
			{
				float angleRad = angle * (Mathf.PI / 180f);
				return new Vector3(Mathf.Cos(angleRad), 0, Mathf.Sin(angleRad));
			}

			float GetAngleFromVector(Vector3 vector)
			{
				vector = vector.normalized;
				float n = Mathf.Atan2(vector.z, vector.x) * Mathf.Rad2Deg;
				if (n < 0) n += 360;
				return n;
			}
			
			// One origin vertex plus one per ray. There are FOVRayCount+1 rays and FOVRayCount
			// triangles, so 4 rays' worth of count gives 6 vertices and 12 indices.
			var vertices = new Vector3[enemyData.FOVRayCount + 2];
			var uv = new Vector2[vertices.Length];
			var triangles = new int[enemyData.FOVRayCount * 3];

			var position = transform.position;
			// The mesh object is not a child of the enemy, so it is moved here each frame and its
			// vertices stay relative to a zero origin.
			fovMeshFilter.transform.position = position;
			var origin = Vector3.zero;

			vertices[0] = origin;

			// If -transform.right points at 180°, with FOVAngle 90 and FOVRayCount 3, the rays go
			// to 135°, 105°, 75° and 45°.
			var currentAngle = GetAngleFromVector(-transform.right) - enemyData.FOVAngle / 2f;
			var angleIncrease = enemyData.FOVAngle / enemyData.FOVRayCount;

			var hitPlayer = false;
			var vertexIndex = 1;
			var triangleIndex = 0;
			
			for (var i = 0; i <= enemyData.FOVRayCount; i++)
			{
				var vertex = origin + GetVectorFromAngle(currentAngle) * enemyData.FOVRadius;

				if (Physics.Raycast(position, GetVectorFromAngle(currentAngle), out var hit,
					enemyData.FOVRadius, enemyData.FOVObstacleLayerMask | enemyData.FOVPlayerLayerMask))
				{
					// A ray hitting the player keeps its full-radius vertex; only other hits
					// shorten the vertex to the hit distance.
					if (hit.collider.CompareTag(Tags.Player))
					{
						hitPlayer = true;

						// FollowPlayer is called only on the transition, so OnPlayerDetected fires
						// once per sighting.
						if (!seesPlayer)
						{
							FollowPlayer();
						}
					}
					else
					{
						vertex = origin + GetVectorFromAngle(currentAngle) * hit.distance;
					}
				}

				vertices[vertexIndex] = vertex;

				// The first ray only places a vertex; each later ray closes a triangle with the
				// origin and the previous vertex.
				if (i > 0)
				{
					triangles[triangleIndex    ] = 0;
					triangles[triangleIndex + 1] = vertexIndex - 1;
					triangles[triangleIndex + 2] = vertexIndex;

					triangleIndex += 3;
				}

				vertexIndex++;
				currentAngle -= angleIncrease;
			}

			fovMeshRenderer.material.SetInt(SeesPlayer, Convert.ToInt32(hitPlayer));

			// The player is lost only when no ray this frame hit them.
			if (seesPlayer && !hitPlayer)
			{
				StopFollowingPlayer();
			}
			
			// Vertices are set before triangles so the indices refer to existing vertices; the uv
			// array stays all zeros.
			fovMesh.vertices = vertices;
			fovMesh.uv = uv;
			fovMesh.triangles = triangles;
		}

		#endregion

		private void SetRandomDestination()
		{
			var randomDestination = GetRandomPointInRange(transform.position, enemyData.DestinationPickUpRadius);
			agent.SetDestination(randomDestination);
			
			animator.SetFloat(AnimationConstants.Enemy.Speed, agent.speed);
			
			isWalking = true;
		}

		protected void FollowPlayer()
		{
			seesPlayer = true;
			
			animator.SetFloat(AnimationConstants.Enemy.Speed, agent.speed);
			
			OnPlayerDetected?.Invoke();
		}
		
		protected void StopFollowingPlayer()
		{
			seesPlayer = false;
			
			// Stamping here starts the relax timer from the moment the player was lost.
			startedRelaxingTime = Time.time;
			
			animator.SetFloat(AnimationConstants.Enemy.Speed, 0f);

			OnPlayerLost?.Invoke();
		}
		
		private Vector3 GetRandomPointInRange(Vector3 origin, float radius)
		{
			var randomPoint = origin + (UnityEngine.Random.insideUnitSphere * radius);
			// The random point is snapped to the nearest NavMesh position within the same radius.
			NavMesh.SamplePosition(randomPoint, out var hit, radius, NavMesh.AllAreas);
			return hit.position;
		}
		
		private void OnDrawGizmosSelected()
		{
			// enemyData is only set by Initialize, so no gizmo is drawn before then.
			if (!enemyData)
			{
				return;
			}
			
			Gizmos.color = Color.green;
			Gizmos.DrawWireSphere(transform.position, enemyData.FOVRadius);
		}
	}
}
