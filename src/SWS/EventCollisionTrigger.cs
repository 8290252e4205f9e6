using UnityEngine;

namespace SWS
{
/// <summary>
/// Monobehaviour object for event triggering by other colliders
/// </summary>

[AddComponentMenu("Splines/Event Collision Trigger")]
public class EventCollisionTrigger : MonoBehaviour 
{
	public UnityEngine.Events.UnityEvent myEvent; //call from button component or other scripts
	public bool onTrigger = true; //event on trigger enabled
	public bool onCollision = true; //event on collision enabled

	/// <summary>
	/// Is executed on trigger events
	/// </summary>
	/// <param name="other">Collider entering the trigger </param>
	private void OnTriggerEnter (Collider other)
	{
		if (!onTrigger) {return;}
		
		myEvent.Invoke ();
	}

	/// <summary>
	/// Is executed on collision events
	/// </summary>
	/// <param name="other">Collider for collision </param>
	private void OnCollisionEnter (Collision other)
	{
		if (!onCollision) {return;}
		
		myEvent.Invoke ();
	}

	/// <summary>
	/// Apply a kind of explosion force at position to others with rigidbody component
	/// </summary>
	/// <param name="power">power of explosion </param>
	public void ApplyForce (int power)
	{
		// Everything within 5 units of this object is affected, and the push fades to zero at that
		// radius.
		Vector3 pos = transform.position;
		float distance = 5;

		Collider[] hitColliders = Physics.OverlapSphere (pos, distance);

		foreach (Collider hit in hitColliders) 
		{
			// A navMove walker is stopped and its NavMeshAgent disabled so the agent no longer
			// drives it. Such objects must also carry a NavMeshAgent.
			navMove buggy = hit.GetComponent<navMove> ();
			if (buggy != null) 
			{
				buggy.Stop ();
				hit.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = false;
				// The collider is made solid so the pushed object collides physically.
				hit.isTrigger = false;
			}

			Rigidbody rig = hit.GetComponent<Rigidbody> ();
			if (rig != null) 
			{
				// The upward modifier of 100 lifts objects strongly as well as pushing them
				// outward.
				rig.AddExplosionForce (power, pos, distance, 100f);
			}
		}
	}
}
}
